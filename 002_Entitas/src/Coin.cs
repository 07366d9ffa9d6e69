/*
 * Serializable coin item record holding its id, asset paths and coin amount, with copy
 * constructors that leave every field at its default when given null.
 */
using UnityEngine;
using System;

//*****************************************************************
//Item Data

[System.Serializable]
public class Coin : BaseDAO
{
    public string id;
    public string assetPath;
    public string minigameAsset;
    public int coinsAmount;

    public Coin()
    {
    }

    //Copy Constructor
    public Coin(Coin copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        coinsAmount = copy.coinsAmount;
       
    }

    //Copy Constructor
    public Coin(Coin copy, int amount)
    {
        if (copy == null) { return; }

        id = copy.id;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        coinsAmount = amount;

    }
}
