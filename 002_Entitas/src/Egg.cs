/*
 * Serializable egg record plus a static cache filled by Prefetch: a dictionary of eggs keyed by id
 * and a list of duplicate-reward rows. GetEgg and GetContentIdForListOfEggs read the dictionary,
 * so Prefetch has to run first, and an unknown id throws KeyNotFoundException.
 * GetEggRewardOnDuplicate picks at random among the reward rows for a given id that the player's
 * toy count already reaches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
///General Data structure for any kind of the egg.
/// After that you are able to configure eggs for each machine
/// </summary>

[System.Serializable]
public class Egg : BaseDAO
{
    //General Information
    public string id;
    public string rarity;
    public string assetPath;
    public string minigameAsset;
    public int timer;
    public int contentAmount;
    public string contentId;
    public int coinCost;
    public string eggDescription;

   

    //How it will benefit the player when there is a duplication?
    public string eggRewardOnDuplicateId;

    public int guaranteeToyOnDuplicateChance;

    private static Dictionary<string, Egg> Eggs = new Dictionary<string, Egg>();
    private static List<EggRewardOnDuplicate> allEggRewardsOnDuplicate = new List<EggRewardOnDuplicate>();

    public Egg()
    {
    }

    //Copy Constructor
    public Egg (Egg copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        rarity = copy.rarity;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        timer = copy.timer;
        contentAmount = copy.contentAmount;
        contentId = copy.contentId;
        coinCost = copy.coinCost;
        eggDescription = copy.eggDescription;

        eggRewardOnDuplicateId = copy.eggRewardOnDuplicateId;
        guaranteeToyOnDuplicateChance = copy.guaranteeToyOnDuplicateChance;
    }

    public static void Prefetch()
    {
        // Dictionary.Add throws on a repeated egg id, so egg ids must be unique and Prefetch can
        // run only once.
        foreach (var egg in DAO.Instance.data.Items.Egg )
        {
            Eggs.Add(egg.id, egg);
        }

        // Rows are appended rather than replaced, so a second run would add every row again.
        foreach (var eggReward in DAO.Instance.data.Items.EggRewardOnDuplicate)
        {
            allEggRewardsOnDuplicate.Add(eggReward);
        }
    }
    public static List<string> GetContentIdForListOfEggs(List<string> eggs)
    {
        List<string> ids = new List<string>();

        foreach (var eggId in eggs)
        {
            ids.Add(Eggs[eggId].contentId);
        }

        return ids;
    }

    public static EggRewardOnDuplicate GetEggRewardOnDuplicate(string eggRewardOnDuplicateId, int toysOwned = -1)
    {
        if (string.IsNullOrEmpty(eggRewardOnDuplicateId))
        {
            return null;
        }

        // The default of -1 means the count is read from ToyManager.GetOwnedToysByMachineCount.
        if (toysOwned == -1)
        {
            toysOwned = ToyManager.Instance.GetOwnedToysByMachineCount();
        }

        var bestMatch = 0;
        // prefetch list and linq search is to slow 
        EggRewardOnDuplicate eggRewardOnDuplicate = null;
        var filteredReward = new List<EggRewardOnDuplicate>();

        // filter to D amounts of toys needed and correct egg reward id
        for ( int i = 0; i < allEggRewardsOnDuplicate.Count; i++ )
        {
            // bestMatch is still 0 here, so a row qualifies when its id matches and its
            // amountOfToys lies between 0 and toysOwned inclusive.
            if ( allEggRewardsOnDuplicate[i].id == eggRewardOnDuplicateId &&
                allEggRewardsOnDuplicate[i].amountOfToys <= toysOwned &&
                allEggRewardsOnDuplicate[i].amountOfToys >= bestMatch )
            {
                filteredReward.Add(allEggRewardsOnDuplicate[i]);
            }
        }

        if (filteredReward.Count == 0)
        {
            return eggRewardOnDuplicate;
        }

        // Unity's integer Random.Range excludes the upper bound, so each candidate is equally
        // likely; e.g. rows at 0, 5 and 10 toys with 7 owned leave two candidates, index 0 or 1.
        var randomChoice = UnityEngine.Random.Range(0, filteredReward.Count);

        Debug.Log("HEY: " + filteredReward[randomChoice].amountOfToys + "<=" + toysOwned + " ___ " + bestMatch + " && " + filteredReward[randomChoice].id + " == " + eggRewardOnDuplicateId);
        bestMatch = filteredReward[randomChoice].amountOfToys;
        return filteredReward[randomChoice];
    }

    public static Egg GetEgg(string eggId)
    {
        return Eggs[eggId];
    }
}
