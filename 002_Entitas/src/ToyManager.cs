/*
 * Loads all toys once initialization is ready and answers per-machine toy queries. Most queries
 * call RefreshCaches, which rebuilds the per-machine lists only when the machine id differs from
 * the last one, so alternating between machines rebuilds every time. Checklist ids are also kept
 * per machine in a dictionary that is filled the first time each machine is refreshed. GetToy and
 * the count methods call Init themselves if it hasn't run yet.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;

public class ToyManager : Singleton<ToyManager>
{
    List<Toy> allToys = new List<Toy>();

    private bool ready = false;
    /// <summary>
    /// A deferred Where query over the per-machine list, evaluated again each time it is
    /// enumerated.
    /// </summary>
    IEnumerable<Toy> GetAllChecklistToysCached;
    /// <summary>
    /// The machine whose lists are currently cached; empty until the first refresh.
    /// </summary>
    string machineIdCached = string.Empty;
    List<Toy> GetAllToysPerMachineCached = new List<Toy>();
    List<Toy> GetAllToysThatAppearInMachineCached = new List<Toy>();
    List<string> GetAllChecklistToysCachedString = new List<string>();
    Dictionary<string, List<string>> allChecklistToysCachedStringByMachine = new Dictionary<string, List<string>>();

    System.Random rnd = new System.Random();
	IEnumerator Start()
    {
		while (!InitializationManager.Instance.IsReady()){
            yield return null;
		}
        Init();
	}	
    private void Init()
    {
        allToys = Toy.GetAllToys();
        ready = true;
    }
    public bool IsReady()
    {
        return ready;
    }

    /// <summary>
    /// Return all toys from the machine
    /// </summary>
    /// <param name="machineId"></param>
    /// <returns></returns>
    public List<Toy> GetAllChecklistToys(string machineId = null)
    {
        if (machineId == null)
        {
            machineId = PlayerManager.Instance.GetCurrentMachine();
        }
        RefreshCaches(machineId);
        // ToList gives the caller a new list on each call.
        return GetAllChecklistToysCached.ToList();
    }

    /// <summary>
    /// Return all toys from the machine
    /// </summary>
    /// <param name="machineId"></param>
    /// <returns></returns>
    public List<Toy> GetAllToys(string machineId = null)
    {
        if (machineId == null)
        {
            machineId = PlayerManager.Instance.GetCurrentMachine();
        }
        RefreshCaches(machineId);
        // Returns the cached list itself, so a caller's changes affect later results until the
        // machine changes.
        return GetAllToysPerMachineCached;
    }

    /// <summary>
    /// Return toy by id
    /// </summary>
    /// <returns></returns>
    public Toy GetToy(string id)
    {
        if (!ready) Init();

        // Linear scan; returns null for an unknown id.
        for (int i = 0, size = allToys.Count; i < size; i++)
        {
            var toy = allToys[i];
            if (toy.id == id)
                return toy;
        }
        return null;
    }

    //do we have Checklist Toys owned based on the machine?
    public int GetOwnedToysByMachineCount(string machineId = null)
    {
        if (!IsReady()) Init();
        
        if (string.IsNullOrEmpty(machineId))
            machineId = PlayerManager.Instance.GetCurrentMachine();

        // Uses the dictionary entry if this machine was refreshed before, and otherwise the
        // checklist ids of whichever machine was refreshed last; RefreshCaches is not called here.
        var toysToCheck = allChecklistToysCachedStringByMachine.ContainsKey(machineId) ? allChecklistToysCachedStringByMachine[machineId] : GetAllChecklistToysCachedString;

        // Counts distinct collected ids that are not checklist ids, since Except drops both
        // duplicates and the excluded ids. Example: collected A, A, B, C with checklist B gives 2.
        return PlayerManager.Instance.GetcollectedToys(machineId).Except(toysToCheck).Count();
    }

    //This is used to count toys to check if machine is complete on shop or should display the new machine indicator
    public int GetOwnedToysThatAppearInTheMachine(string machineId = null)
    {
        if (!IsReady()) Init();
        
        if (string.IsNullOrEmpty(machineId))
            machineId = PlayerManager.Instance.GetCurrentMachine();

        RefreshCaches(machineId);

        // 3 toys only, that can be toys from other machines without the toy id check.
        int count = 0;
        List<string> playerToys = PlayerManager.Instance.GetcollectedToys(machineId);
        for (int i = 0, size = playerToys.Count; i < size; i++)
        {
            string id = playerToys[i];
            // Ids with no matching toy are skipped; each entry is counted as it appears, so
            // duplicates in the collected list count more than once.
            Toy toy = GetToy(id);

            // For optimizations reasons, spawn toys only come from GetAllToysThatAppearInMachine function
            if (toy != null && GetAllToysThatAppearInMachineCached.Contains(toy))
            {
                count++;
            }
        }

        return count;
    }

    public string GetNotOwnedToyId(string machineId, List<string> notConsider = null)
    {
        RefreshCaches(machineId);

        IEnumerable<string> query_player =
            new List<string>().
            Concat(GetAllChecklistToysCachedString).
            Concat(PlayerManager.Instance.GetcollectedToys(machineId));

        if (notConsider != null)
            query_player = query_player.Concat(notConsider);

        var allToys = GetAllToysPerMachineCached.Select(x => x.id);
        // Candidates are the machine's toys minus checklist ids, collected ids and notConsider.
        IEnumerable<string> query = allToys.Except(query_player);

        // Picks uniformly among the remaining ids and returns null when none remain.
        if(query.Any())
            return query.ElementAt(rnd.Next(query.Count()));

        return null;
    }

    public int GetOwnedChecklistToysThatAppearInTheMachine(string machineId = null)
    {
        if (!IsReady()) Init();

        if (string.IsNullOrEmpty(machineId))
            machineId = PlayerManager.Instance.GetCurrentMachine();

        RefreshCaches(machineId);

        // the number of toys that display inside the machine, checking if the machine is already completed
        var allToys = GetAllChecklistToys(machineId);
        List<string> playerToys = PlayerManager.Instance.GetcollectedToys(machineId);
        int count = 0;
        for (int i = 0, size = playerToys.Count; i < size; i++)
        {
            string id = playerToys[i];
            Toy toy = GetToy(id);

            if (toy != null && allToys.Contains(toy))
            {
                count++;
            }
        }
        return count;
    }

    public void RefreshCaches(string machineId)
    {
        if (machineId != machineIdCached)
        {
            GetAllToysPerMachineCached = Toy.GetAllToysPerMachine(machineId);
            GetAllChecklistToysCached = GetAllToysPerMachineCached.Where(x => x.checklist == 1);
            GetAllChecklistToysCachedString = GetAllChecklistToysCached.Select(x => x.id).ToList();

            // The first list built for a machine is kept; later refreshes of that machine replace
            // only the current-machine fields.
            if (!allChecklistToysCachedStringByMachine.ContainsKey(machineId))
                allChecklistToysCachedStringByMachine.Add(machineId, GetAllChecklistToysCachedString);

            GetAllToysThatAppearInMachineCached = Toy.GetAllToysThatAppearInMachine(machineId);

            // Set last, so if rebuilding throws, the next call retries.
            machineIdCached = machineId;
        }
    }
}
