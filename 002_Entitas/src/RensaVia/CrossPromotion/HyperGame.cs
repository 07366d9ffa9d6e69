/*
 * Serializable record for one game entry. JsonUtility fills it by matching field names to JSON
 * keys, and the colour methods turn its stored colour strings into Unity colours.
 */
using System;
using UnityEngine;

namespace RensaVia.CrossPromotion {
    [Serializable]
    public class HyperGame {
        public int pk;
        public int order;
        /// <summary>
        /// Priority read by the interstitial: 2 or more is top priority, and any value above 0
        /// makes the game eligible.
        /// </summary>
        public int cross_promotion;
        
        public string name;
        public string slug;
        public string colorBG;
        public string colorFG;
        public string logo;
        public string storeIcon;
        public string socialImage;
        public string crossPromo;
        public string intersitial;
        public string description;
        public string androidLink;
        public string iOSLink;

        public Color ColorFG () // ColorUtility Implementation
        {
            // colorFG is HTML-style colour text, for example "#FF8800", parsed by ColorUtility.
            Color converCol = Color.black;
            ColorUtility.TryParseHtmlString ( colorFG, out converCol );
            return converCol;
        }

        public Color ColorBG () // ColorUtility Implementation
        {
            Color converCol = Color.black;
            ColorUtility.TryParseHtmlString ( colorBG, out converCol );
            return converCol;
        }
    }
}
