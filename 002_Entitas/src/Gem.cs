/*
 * Serializable gem item record with an id, asset paths and a gem amount; the copy constructor
 * copies every field and keeps defaults on a null source.
 */
using UnityEngine;

[System.Serializable]
public class Gem : BaseDAO
{
    public string id;
    public string assetPath;
    public string minigameAsset;
    public int gemsAmount;

    public Gem()
    {
    }

    //Copy Constructor
    public Gem(Gem copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        gemsAmount = copy.gemsAmount;
    }
}
