/*
 * Serializable puzzle item record with an id, asset paths and an amount; the copy constructor
 * copies each field and keeps defaults when given null.
 */
using System;
using UnityEngine;

[Serializable]
public class PuzzleItem : BaseDAO
{
    public string id;
    public string assetPath;
    public string minigameAsset;
    public int amount;

    public PuzzleItem()
    {
    }

    //Copy Constructor
    public PuzzleItem(PuzzleItem copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        amount = copy.amount;
    }
}
