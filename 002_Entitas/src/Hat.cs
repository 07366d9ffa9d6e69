/*
 * Serializable hat record with a static list that GetAllHats fills once from the data, keeping
 * only hats not tied to a locked machine and sorting them by sortOrder. Prefetch only triggers
 * that first fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Hat : BaseDAO
{
    public string id;
    public string collectionAsset;
    public string uiAsset;
    public string minigameAsset;
    public string name;
    public string description;
    public string howToUnlock;
    public string iap;
    public int buyPrice;
    public string buyCurrency;
    public int sortOrder;
    public string rarity;
    public string machineId;

    //Hats own CostonOpening which is used when a Hat should be Bought
    public string rewardOnDuplicateId;

    #region Methods

    private static List<Hat> hats = new List<Hat>(); // used in GetHat list and Get
    public Hat()
    {
    }

    //Copy Constructor
    public Hat(Hat copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        collectionAsset = copy.collectionAsset;
        uiAsset = copy.uiAsset;
        minigameAsset = copy.minigameAsset;
        name = copy.name;
        description = copy.description;
        howToUnlock = copy.howToUnlock;
        iap = copy.iap;
        buyPrice = copy.buyPrice;
        buyCurrency = copy.buyCurrency;
        sortOrder = copy.sortOrder;
        rarity = copy.rarity;
        machineId = copy.machineId;

        rewardOnDuplicateId = copy.rewardOnDuplicateId;
    }

    public static List<Hat> GetAllHats()
    {
        // A filled list is returned as it is, so the lock filter reflects the machines that were
        // locked on the first call that produced hats.
        if ( hats.Count > 0 ) { return hats; }

        foreach ( var hat in DAO.Instance.data.Items.Hat )
        {
            hats.Add(hat);
        }

        // Hats whose machineId matches no locked machine, including null or empty ids, are kept; a
        // hat on a locked machine is dropped.
        var machineBlacklisted = MachineManager.Instance.GetAllMachines(true).Where(x => x.IsLocked).Select(x => x.id).ToList();

        // If filtering leaves nothing, the empty list is stored and the next call rebuilds it from
        // the data.
        hats = hats.Where(x => machineBlacklisted.IndexOf(x.machineId) == -1).OrderBy(x => x.sortOrder).ToList();

        return hats;
    }

    public static void Prefetch()
    {
        GetAllHats();
    }
    #endregion
}
