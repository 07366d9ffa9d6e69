/*
 * Supplies coin rewards for watching ads, read from the DAO parameters once InitializationManager
 * is ready. The per-toy reward is the tier reached by the number of toys the player has collected,
 * and the flying-ad reward is one config value. Init returns early when ready is set, so the tier
 * list is copied only once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdCoinsManager : Singleton<AdCoinsManager>
{
    public bool ready = false;
    List<AdCoinsPerToys> adCoins = new List<AdCoinsPerToys>();

    /// <summary>
    /// -1 means not read yet; the property below reads it lazily, so GetCoinsForFlyingAd also works
    /// before Init runs.
    /// </summary>
    int _coinsForFlyingAd = -1;

    private int coinsForFlyingAd
    {
        get
        {
            if (_coinsForFlyingAd == -1)
            {
                _coinsForFlyingAd = int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "coins_per_ad").value);
            }
            return _coinsForFlyingAd;
        }
    }

    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        if (!ready)
        {
            Init();
        }
    }

    private void Init()
    {
        if (ready)
        {
            return;
        }

        foreach (AdCoinsPerToys acpt in Singleton<DAO>.Instance.data.Parameters.AdCoinsPerToys)
        {
            adCoins.Add(acpt);
        }

        _coinsForFlyingAd = int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "coins_per_ad").value);

        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }

    public int GetCoinsAmountPerToysOwned()
    {
        int toysOwned = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        int coins = 0;

        // Relies on adCoins being ordered by ascending amountOfToys: the loop keeps the reward of
        // the last tier reached and stops at the first one not reached. E.g. tiers 0→10, 5→20,
        // 10→50 with 7 toys give 20; an empty list (before Init) gives 0.
        foreach (AdCoinsPerToys a in adCoins)
        {
            if (toysOwned >= a.amountOfToys)
            {
                coins = a.coinsReward;
            }
            else
            {
                break;
            }
        }

        return coins;
    }

    public int GetCoinsForFlyingAd()
    {
        return coinsForFlyingAd;
    }
}
