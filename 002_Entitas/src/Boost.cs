/*
 * Serializable boost record with static helpers that cache the Minigame.Boost list from the shared
 * data and choose boosts by toy counts. Prefetch or GetAllBoosts has to run first, because the
 * other static methods read only the cached list, which starts empty. GetBoostForAmountOfToys
 * filters by the player's collected toys and unlock state, and GetBoostPerAmountOfToys picks one
 * entry per id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[Serializable]
public class Boost : BaseDAO
{
    public string id;
    public string name;
    public string title_key;
    public string description_key;
    public string iap;

    public int currentMachineUnlockedToys; // if the the internal variable value is unlocked by less the amount of toys unlocked, the boost will not appear in shop
    public float reduce_time;
    public int amount_of_rewards;
    public int guaranteedToy;
    public int activeTime;
    public int gemCost;

    public string currencyName;
    public int currencyCost;
    public int freeAmount;

    /// <summary>
    /// Once loaded, this holds the same list object as the data model, so sorting it reorders the
    /// source list as well.
    /// </summary>
    private static List<Boost> allBoosts = new List<Boost>();

    public int toyUnlockedAmount;

    public Boost()
    {
    }

    //Copy Constructor
    public Boost(Boost copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        name = copy.name;
        title_key = copy.title_key;
        description_key = copy.description_key;
        iap = copy.iap;
        currentMachineUnlockedToys = copy.currentMachineUnlockedToys;
        reduce_time = copy.reduce_time;
        amount_of_rewards = copy.amount_of_rewards;
        guaranteedToy = copy.guaranteedToy;
        activeTime = copy.activeTime; 
        gemCost = copy.gemCost;



        currencyName = copy.currencyName;
        currencyCost = copy.currencyCost;
        freeAmount = copy.freeAmount;
        toyUnlockedAmount = copy.toyUnlockedAmount;
    }

    public static void Prefetch()
    {
        GetAllBoosts();
    }

    public static List<Boost> GetAllBoosts()
    {
        if ( allBoosts.Count > 0 ) { return allBoosts; }

        allBoosts = DAO.Instance.data.Minigame.Boost;
        return allBoosts;
    }

    public static int maxUnlockedAmountOfToys()
    {
        // Max throws InvalidOperationException when the cache is empty, for example before
        // Prefetch has run.
        return allBoosts.Max(x => x.toyUnlockedAmount);
    }

    public static List<Boost> GetBoostForAmountOfToys()
    {
        var MachineOpenToysAmount = PlayerManager.Instance.GetcollectedToys().Count;
        List<Boost> boosts = new List<Boost>();
        // Sorts the cached list in place, ascending by toyUnlockedAmount, so the result keeps that
        // order; e.g. with 5 toys collected and thresholds 0, 3 and 8, only the first two qualify,
        // minus any the player already unlocked.
        allBoosts.Sort((x, y) => x.toyUnlockedAmount.CompareTo(y.toyUnlockedAmount));
        foreach ( var boost in allBoosts )
        {
            if ( boost.toyUnlockedAmount <= MachineOpenToysAmount && !PlayerManager.Instance.IsUnlocked(boost.id) )
            {
                boosts.Add(boost);
            }
        }

        return boosts;
    }

    public static Boost GetBoostPerAmountOfToys(string boostName, int toysAmount)
    {
        // Among entries with this id and a threshold at or under toysAmount, the highest threshold
        // wins; e.g. thresholds 0, 10 and 20 with 15 toys give the 10 entry, and no match gives
        // null.
        return allBoosts.OrderByDescending(x => x.currentMachineUnlockedToys).Where(x => x.id == boostName && x.currentMachineUnlockedToys <= toysAmount).FirstOrDefault();
    }
}
