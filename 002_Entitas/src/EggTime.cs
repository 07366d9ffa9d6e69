using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Defines the amount of time till an egg opens depending on the selection screen
/// </summary>
/// 
[Serializable]
public class EggTime : BaseDAO
{
    public int toysUnlockedAmount;
    public string rarity;
    public int coinsSpeedUpCost;
    public string machineId;

    public int timeMin;
    public int timeMax;

    private static List<int> unlockedAmount = new List<int>();

    // time is generated upon cooking an egg
    private int _time = -1;

    public EggTime()
    {
    }

    //Copy Constructor
    public EggTime(EggTime copy)
    {
        if (copy == null) { return; }

        toysUnlockedAmount = copy.toysUnlockedAmount;
        rarity = copy.rarity;
        coinsSpeedUpCost = copy.coinsSpeedUpCost;
        machineId = copy.machineId;
        timeMin = copy.timeMin;
        timeMax = copy.timeMax;
    }

    private static List<EggTime> eggTimes = new List<EggTime>();

    public int time
    {
        get
        {
            // if the time was not yet rolled
            if (_time == -1)
            {
                // get actual time from range
                _time = GetTimeInRange();
                // adjust the speedup cost relative to the starting time
                _SetSpeedUpCoinCostByStartingTime(_time);
            }

            // return current time
            return _time;
        }
    }

    private int GetTimeInRange()
    {
        var rand = new System.Random();

        return rand.Next(timeMin, timeMax);
    }

    private void _SetSpeedUpCoinCostByStartingTime(int randomStartingTime)
    {
        // absolute range of the current minimum and maximum time
        var abs = Mathf.Abs(timeMax - timeMin);

        // middle of the range
        float rangeMiddle = timeMin + abs / 2f;

        // if middle is zero, break out to prevent division by zero
        if (rangeMiddle == 0) { return; }

        // calculate how far from the middle is this time
        var percent = randomStartingTime / rangeMiddle;

        // adjust the speedup cost accordingly
        coinsSpeedUpCost = (int)(coinsSpeedUpCost * percent);
    }

    public static List<int> GetUnlockedAmountList(string machineId)
    {
        var machineEggTimes = eggTimes.Where(x => x.machineId == machineId).ToList();

        unlockedAmount.Clear();
        foreach (var eggTime in machineEggTimes)
        {
            var unlockedInfo = eggTime.toysUnlockedAmount;
            if (unlockedAmount.IndexOf(unlockedInfo) == -1) unlockedAmount.Add(unlockedInfo);

        }
        unlockedAmount.Sort();

        return unlockedAmount;
    }


    public static Dictionary<string, Dictionary<string, Dictionary<string, EggTime>>> GetEggTimesByUnlockedAmountAndRarity()
    {
        if (eggTimesByAmountAndRarity.Count == 0)
        {
            var eggTimes = DAO.Instance.data.Items.EggTime;
            foreach (EggTime et in eggTimes)
            {
                if (!eggTimesByAmountAndRarity.ContainsKey(et.machineId))
                {
                    eggTimesByAmountAndRarity.Add(et.machineId, new Dictionary<string, Dictionary<string, EggTime>>());
                }

                if (!eggTimesByAmountAndRarity[et.machineId].ContainsKey(et.toysUnlockedAmount.ToString()))
                {
                    eggTimesByAmountAndRarity[et.machineId].Add(et.toysUnlockedAmount.ToString(), new Dictionary<string, EggTime>());
                }
                eggTimesByAmountAndRarity[et.machineId][et.toysUnlockedAmount.ToString()].Add(et.rarity.ToString(), et);
            }
        }


        return eggTimesByAmountAndRarity;
    }

    private static int GetUnlockedAmount(int amount, string machineId)
    {
        var toysAmount = GetUnlockedAmountList(machineId).ToArray(); // for testing, also might be turned into a permanent sorted list if it is really needed
        var previousIteration = 0;
        for (int i = 0; i < toysAmount.Length; i++)
        {
            if (toysAmount[i] > amount)
            {
                return previousIteration;
            }
            previousIteration = toysAmount[i];
        }

        return previousIteration;
    }


    private static Dictionary<string, Dictionary<string, Dictionary<string, EggTime>>> eggTimesByAmountAndRarity = new Dictionary<string, Dictionary<string, Dictionary<string, EggTime>>>();

    //*********************************************************************
    // Returns the Data for extracting timer splits for an egg of a certain rarity depending on the amount of toys are already unlockewd in that machin.
    public static EggTime GetEggTimeByAmountAndRarity(int amount, string eggRarity, string machineId = null)
    {
        if (string.IsNullOrEmpty(machineId)) machineId = PlayerManager.Instance.GetCurrentMachine();
        var roundedUpAmount = GetUnlockedAmount(amount, machineId);
        return new EggTime(GetEggTimesByUnlockedAmountAndRarity()[machineId][roundedUpAmount.ToString()][eggRarity]);

    }
    //*********************************************************************
    // Returns the amount of coins needed to speed up a certain egg relating to its current time
    //*********************************************************************
    public static int GetCoinCost(int amount, string eggRarity, float timeLeftPercentage, string machineId = null)
    {
        var eggTime = GetEggTimeByAmountAndRarity(amount, eggRarity, machineId);

        float total = Mathf.Ceil((Math.Max(Mathf.Ceil(timeLeftPercentage * eggTime.coinsSpeedUpCost), 10)) / 10) * 10;

        return Mathf.RoundToInt(total);
    }

    //*********************************************************************
    // DAO PREFETCHER
    //*********************************************************************
    private static void FetchEggTimes()
    {
        eggTimes = DAO.Instance.data.Items.EggTime;
    }

    public static void Prefetch()
    {
        FetchEggTimes();
        GetEggTimesByUnlockedAmountAndRarity();
    }
}
