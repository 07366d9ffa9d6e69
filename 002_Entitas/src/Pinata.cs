/*
 * Serializable pinata record with asset paths, a time value, a tap limit, a reward id and two
 * effect names. The copy constructor copies each field, so a new field needs a matching line
 * there, and it returns with defaults on a null source.
 */
using System;
using UnityEngine;

/// <summary>
/// Defines a pinata being shown inbetween waitng time for egg
/// </summary>
[Serializable]
public class Pinata : BaseDAO
{
    public string id;
    public string assetPath;
    public string minigameAsset;
    public int time;
    public int maxTaps;
    public string rewardId;
    public string onUseVfx;
    public string OnDestroyVfx;

    public Pinata()
    {
    }

    //Copy Constructor
    public Pinata(Pinata copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        assetPath = copy.assetPath;
        minigameAsset = copy.minigameAsset;
        time = copy.time;
        maxTaps = copy.maxTaps;
        rewardId = copy.rewardId;

        onUseVfx = copy.onUseVfx;
        OnDestroyVfx = copy.OnDestroyVfx;
    }
}
