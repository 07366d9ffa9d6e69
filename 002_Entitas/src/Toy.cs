/*
 * Serializable toy record with static lookups that group the data's toys by machine.
 * FetchToysPerMachine builds one list per machine from Machine.GetAll. GetAllToysPerMachine and
 * GetAllToysThatAppearInMachine run that fetch lazily while the grouping is still empty.
 * GetAllToys instead copies the whole toy list and sorts it on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[Serializable]
public class Toy : BaseDAO
{
    public string id;
    public string machineId;
    public string asset;
    public string name;
    public string description;
    public int freeCoins;
    public int timeToGetFreeCoins;
    public string rarity;
    public int checklist;
    public int sortOrder;
    public string minigameAsset;
    public string rewardOnDuplicateId;

    /// <summary>
    /// Per-machine lists keyed by machine id; a toy whose machineId matches no machine from
    /// Machine.GetAll appears in none of them.
    /// </summary>
    private static Dictionary<string, List<Toy>> toysPerMachine = new Dictionary<string, List<Toy>>();
    private static Dictionary < string, List<string>> cacheToysPerMachine = new Dictionary<string, List<string>>();

    public Toy()
    {
    }

    //Copy Constructor
    public Toy (Toy copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        machineId = copy.machineId;
        asset = copy.asset;
        name = copy.name;
        description = copy.description;
        freeCoins = copy.freeCoins;
        timeToGetFreeCoins = copy.timeToGetFreeCoins;
        rarity = copy.rarity;
        checklist = copy.checklist;
        sortOrder = copy.sortOrder;
        minigameAsset = copy.minigameAsset;

        rewardOnDuplicateId = copy.rewardOnDuplicateId;
    }

    public static void PreFetch()
    {
        FetchToysPerMachine();
    }

    public static List<Toy> GetAllToysPerMachine( string machineId )
    {
        if ( toysPerMachine.Count == 0 )
        {
            FetchToysPerMachine();
        }

        if ( toysPerMachine.ContainsKey( machineId ) )
        {
            // Returns the cached list itself, so a caller that changes it changes what later
            // callers see.
            return toysPerMachine[ machineId ];
        }

        // return dummy value (usually because a new participant wants to see what next machine will look like)
        else
        {
            // An unknown machine id gets a fresh empty list, so callers need no null check.
            return new List<Toy>();
        }
    }

    private static void FetchToysPerMachine()
    {
        var machines = Machine.GetAll();
        for(int i=0,c=machines.Count;i<c;i++)
        {
            var machine = machines[i];
        
            // Machines already grouped are skipped, so a repeat call only adds machines that were
            // missing.
            if (!toysPerMachine.ContainsKey(machine.id))
            {

                toysPerMachine.Add(machine.id, DAO.Instance.data.Items.Toy.Where(x => x.machineId == machine.id).ToList());

                cacheToysPerMachine.Add(machine.id, toysPerMachine[ machine.id ].Select(x => x.id).ToList());
            }
        }
    }
    public static List<Toy> GetAllToys()
    {
        List<Toy> all = new List<Toy>();

        for (int i = 0, c = DAO.Instance.data.Items.Toy.Count; i < c; i++)
        {
            var toy = DAO.Instance.data.Items.Toy[i];
            all.Add(toy);
        }

        // OrderBy is stable, so toys with equal sortOrder keep the order they have in the data.
        return all.OrderBy(x => x.sortOrder).ToList();
    }

    public static List<Toy> GetAllToysThatAppearInMachine( string machineId = null)
    {
        if (string.IsNullOrEmpty(machineId))
        {
            machineId = PlayerManager.Instance.GetCurrentMachine();
        }

        if ( toysPerMachine.Count == 0 )
        {
            FetchToysPerMachine();
        }

        // Returns a new list holding only toys whose checklist is 0; e.g. a machine with toys at
        // checklist 0, 0 and 1 yields two.
        return GetAllToysPerMachine( machineId ).Where( x => x.checklist == 0 ).ToList();
    }

}
