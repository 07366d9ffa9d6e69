/*
 * Static lookup from the currency keys COIN, GEM and PREMIUM to the display names shown for them.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public static class CurrenciesDicticionary {
    
    public static Dictionary<string, string> dict = new Dictionary<string, string>(){
        {"COIN", "Coins"},
        {"GEM", "Gems"},
        {"PREMIUM", "Real money"}
    };
}
