/*
 * Serializable egg content row plus static lookups that tie eggs to their rows by matching
 * Egg.contentId against eggContentId. Prefetch fills a per-egg dictionary and then a
 * per-content-id grouping. GetContentOfAllEgg reuses its dictionary once it is filled, while
 * GetContetnOfEgg, GetAmountOfAllEggs and GetListOfEggcontent rescan the data lists on every call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[System.Serializable]
public class EggContent : BaseDAO
{
    //General Information
    public string eggContentId;
    public int amountOfToys; //index
    public int probability; // chance

    private static Dictionary<string, List<EggContent>> EggContentById = new Dictionary<string, List<EggContent>>();
    private static Dictionary<string, List<EggContent>> EggContentByEgg = new Dictionary<string, List<EggContent>>();

    public EggContent()
    {
    }

    //Copy Constructor
    public EggContent(EggContent copy)
    {
        if (copy == null) { return; }

        eggContentId = copy.eggContentId;
        amountOfToys = copy.amountOfToys;
        probability = copy.probability;

    }

    public static void Prefetch()
    {
        Init();
    }

    private static void Init()
    {
        GetContentOfAllEgg();

        GetAllEggContent();
    }
    public static void GetAllEggContent()
    {
        // Appends to the existing groups instead of rebuilding them, so each call after the first
        // adds every row again.
        foreach (var eggContent in DAO.Instance.data.Items.EggContent)
        {
            if (!EggContentById.ContainsKey(eggContent.eggContentId))
            {
                EggContentById.Add(eggContent.eggContentId, new List<EggContent>());
            }

            EggContentById[eggContent.eggContentId].Add(eggContent);
        }
    }

    public static List<EggContent> GetContetnOfEgg(string eggId)
    {
        // An unknown eggId leaves egg null, so the filter throws as soon as it reads egg.contentId
        // for any content row.
        Egg egg = DAO.Instance.data.Items.Egg.FirstOrDefault(x => x.id == eggId);
        List<EggContent> filteredEgg = DAO.Instance.data.Items.EggContent.Where(x => x.eggContentId == egg.contentId).ToList();

        return filteredEgg;
    }


    public static int GetAmountOfContentForEgg(string eggId)
    {
        return GetContetnOfEgg(eggId).Count();
    }

    public static Dictionary<string, List<EggContent>> GetContentOfAllEgg()
    {
        // Only a non-empty result is reused; with no eggs, the data is scanned again on every
        // call.
        if (EggContentByEgg.Count > 0)
        {
            return EggContentByEgg;
        }

        var eggContents = new Dictionary<string, List<EggContent>>();
        foreach (Egg egg in DAO.Instance.data.Items.Egg)
        {
            // Add throws if two eggs share an id.
            eggContents.Add(egg.id, GetContetnOfEgg(egg.id));
        }

        EggContentByEgg = eggContents;
        return eggContents;
    }

    public static Dictionary<string, int> GetAmountOfAllEggs()
    {
        var amounts = new Dictionary<string, int>();
        foreach(var egg in DAO.Instance.data.Items.Egg)
        {
            amounts.Add(egg.id, GetAmountOfContentForEgg(egg.id));
        }

        return amounts;
    }

    public static List<EggContent> GetListOfEggcontent(Egg egg)
    {
        // Same filter as GetContetnOfEgg, but it takes the egg itself and so skips the lookup by
        // id.
        var filteredEgg = DAO.Instance.data.Items.EggContent.Where(x => x.eggContentId == egg.contentId).ToList();

        return filteredEgg;
    }
}
