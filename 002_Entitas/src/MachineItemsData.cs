/*
 * Groups a machine's eggs, coins, gems and pinatas into four lists that start empty rather than
 * null.
 */
using System.Collections.Generic;

public class MachineItemsData
{
    public List<Egg> eggs = new List<Egg>();
    public List<Coin> coins = new List<Coin>();
    public List<Gem> gems = new List<Gem>();
    public List<Pinata> pinatas = new List<Pinata>();

    public MachineItemsData()
    {
        
    }
}
