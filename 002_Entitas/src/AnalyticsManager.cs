/*
 * Reports game events as Unity Analytics custom events, one public method per event. Each method
 * builds a fresh parameter dictionary, often holding only gemscost. The event name is either fixed
 * or built from an id or a count, so every distinct id or count becomes its own event name.
 * PreparePlayer supplies a snapshot of player progress from PlayerManager for the events that need
 * it.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

using Facebook.Unity;

using UnityEngine.Analytics;
using SimpleDiskUtils;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
    public AnalyticsManager()
    {
    }

    Dictionary<string, object> PreparePlayer()
    {
        // Progress is read from PlayerManager at call time. totalToysUnlocked is sent as a string,
        // while the other values keep their own types.
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("slotsUnlocked", Singleton<PlayerManager>.Instance.GetFreeSlotsAmount());
        m_analyticsData.Add("machineResets", Singleton<PlayerManager>.Instance.GetCurrentMachineResets());
        m_analyticsData.Add("totalToysUnlocked", Singleton<PlayerManager>.Instance.GetcollectedToys().Count.ToString());
        m_analyticsData.Add("totalCoins", Singleton<PlayerManager>.Instance.GetCoins());
        return m_analyticsData;
    }

    /// <summary>
    /// Reports when a user purchases a boost, sends what boost the user bought (Boost name) and for how much, in gems.
    /// </summary>
    /// <param name="cost">Cost of the boost, in Gems.</param>
    public void BoostPurchased(int cost, string id)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        // The id becomes part of the event name: cost 50 and id SPEEDUP send
        // BOOST_SPEEDUP_PURCHASED with gemscost 50.
        Analytics.CustomEvent("BOOST_" + id + "_PURCHASED", m_analyticsData);
    }

    /// <summary>
    /// Reports when a user purchases a set of coins, sends what how much and for how much.
    /// </summary>
    /// <param name="cost">Cost of the pack, in Gems.</param>
    public void CoinsPackPurchased(int cost, string id)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        // Follows the same pattern as boosts, so each pack id yields its own event, and the call
        // is also written to the Unity console.
        Analytics.CustomEvent("COINSPACK_" + id + "_PURCHASED", m_analyticsData);

        Debug.Log("COINS PURCHASE: " + cost + "   " + id);
    }

    /// <summary>
    /// Reports when a user resets the machine, sends how much the user spent on this reset (in Gems)
    /// </summary>
    /// <param name="cost">Cost of the reset, in Gems.</param>
    public void MachineResetedWithGems(int cost)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        Analytics.CustomEvent("MACHINE_RESETED_GEMS", m_analyticsData);
    }

    public void DailyRewardUsed()
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        
        // Sends the event with an empty parameter set; the ad variant below differs only in name.
        Analytics.CustomEvent("DAILY_REWARD_NORMAL", m_analyticsData);

    }

    public void DailyRewardUsedWithAd()
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();

        Analytics.CustomEvent("DAILY_REWARD_AD", m_analyticsData);
    }

    public void MachineResetedWithAd()
    {
        // The ad-based reset sends its fixed name with no parameters, while the gem reset adds
        // gemscost.
        Analytics.CustomEvent("MACHINE_RESETED_AD", new Dictionary<string, object>());
    }

    /// <summary>
    /// Reports if a user tried to get a hat using gacha 
    /// </summary>
    public void HatGachaPurchased(int cost)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        Analytics.CustomEvent("HAT_GACHA_PURCHASED", m_analyticsData);
    }

    /// <summary>
    /// Reports if a user bought succesfully a hat with gems 
    /// </summary>
    public void HatPurchasedWithGems(int cost, string hatId)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        // The hat id goes in as a parameter beside the cost.
        m_analyticsData.Add("hat", hatId);
        Analytics.CustomEvent("HAT_PURCHASED_GEMS", m_analyticsData);
    }
    /// <summary>
    /// Reports if a user buy the slot two, sends how many gems he paid for this slot 
    /// </summary>
    public void Slot02Purchased(int cost)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        // Slot events use fixed names, and slots two and three each have their own method.
        Analytics.CustomEvent("SLOT_02_PURCHASED", m_analyticsData);
    }
    /// <summary>
    /// Reports if a user buy the slot three, sends how many gems he paid for this slot 
    /// </summary>
    public void Slot03Purchased(int cost)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        m_analyticsData.Add("gemscost", cost);
        Analytics.CustomEvent("SLOT_03_PURCHASED", m_analyticsData);
    }
    /// <summary>
    /// Reports that a toy was unlocked, numbering the event by the amount of collected toys
    /// </summary>
    public void ToyUnlockled(string eggId, string toyId)
    {
        // The number is the stored toy count plus one: with 4 toys already stored this sends
        // TOY_5_UNLOCKED, so calling it after the new toy is stored would number it one higher.
        // The egg and toy ids are not sent.
        Analytics.CustomEvent("TOY_" + (Singleton<PlayerManager>.Instance.GetcollectedToys().Count + 1) + "_UNLOCKED", new Dictionary<string,object>());
        
    }

    public void TutorialSteps(string stepName)
    {
        // stepName is used as the whole event name, so callers choose the name directly.
        Analytics.CustomEvent(stepName, new Dictionary<string, object>());

    }

    public void PasscodeEntered(string passcode)
    {
        // Only the event name is sent; the passcode argument is not included in the parameters.
        Analytics.CustomEvent("PASSCODE_ENTER", new Dictionary<string, object>());
    }

    public void CheatingPlayer()
    {
        // Starts from the PreparePlayer snapshot so the event carries the player's progress.
        Dictionary<string, object> m_analyticsData = PreparePlayer();
        Analytics.CustomEvent("CHEATING_PLAYER", m_analyticsData);
    }

    public void HatDuplicatedNoReward(string hatId)
    {
        Dictionary<string, object> m_analyticsData = PreparePlayer();
        // Adds the hat id on top of the progress snapshot.
        m_analyticsData.Add("hatId", hatId);

        Analytics.CustomEvent("HAT_DUPLICATED_NO_REWARD", m_analyticsData);
    }

    public void ReportDirectories(string internalPath, string externalPath , string persistentPath)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();

        // The values come from PlayerManager and Application, not from the three parameters.
        m_analyticsData.Add("internalPath", Singleton<PlayerManager>.Instance.GetInternalPath());
        m_analyticsData.Add("externalPath", Singleton<PlayerManager>.Instance.GetExternalPath());
        m_analyticsData.Add("persistentPath", Application.persistentDataPath);
        // True when the persistent data path equals either the internal or the external path
        // reported by PlayerManager.
        m_analyticsData.Add("isPersistentPathExternalOrInternal", Application.persistentDataPath == Singleton<PlayerManager>.Instance.GetInternalPath() || Application.persistentDataPath == Singleton<PlayerManager>.Instance.GetExternalPath());

        Analytics.CustomEvent("PERSISTENT_PATH_DIRECTORIES", m_analyticsData);
    }

    public void ReportNewPlayerProfile(string errorMessage)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();

        m_analyticsData.Add("model", SystemInfo.deviceModel);
        m_analyticsData.Add("type", SystemInfo.deviceType);
        m_analyticsData.Add("operatingSystem", SystemInfo.operatingSystem);
        // DiskUtils.CheckAvailableSpace supplies the remaining disk space, which is sent with the
        // device details, the error message and the three paths.
        m_analyticsData.Add("diskSizeLeft", DiskUtils.CheckAvailableSpace(true));
        m_analyticsData.Add("errorMsg", errorMessage);
        m_analyticsData.Add("internalPath", Singleton<PlayerManager>.Instance.GetInternalPath());
        m_analyticsData.Add("externalPath", Singleton<PlayerManager>.Instance.GetExternalPath());
        m_analyticsData.Add("persistentPath", Application.persistentDataPath);

        Analytics.CustomEvent("FORCED_NEW_PLAYER_PROFILE", m_analyticsData);
    }

    void SendFirebaseAnalytic(Dictionary<string, object> analytic)
    {
        
    }

    public void ReportFlyingAdWatched()
    {
        // Sends the event name exactly as written, with no parameters.
        AnalyticsResult analyticsResult = Analytics.CustomEvent("FLYNG_AD_WATCHED", new Dictionary<string, object>());
    }

    public void ReportWorldUnlockedWithGems(string machineId, int cost)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        // The machine id goes in as a parameter rather than into the event name, so all world
        // unlocks share one event.
        m_analyticsData.Add("machineId", machineId);
        m_analyticsData.Add("gemscost", cost);
        Analytics.CustomEvent("WORLD_UNLOCKED_WITH_GEMS", m_analyticsData);
    }

    public void ReportNewPuzzlePiece()
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        int piecesUnlockedAmount = Singleton<PlayerManager>.Instance.GetAllPuzzlePiecesUnlockedAmount();
        int toysUnlocked = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        m_analyticsData.Add("puzzlesPieces", piecesUnlockedAmount);
        m_analyticsData.Add("toysAmount", toysUnlocked);

        // The event name carries the total piece count: 3 unlocked pieces send PUZZLE_3_UNLOCKED
        // with puzzlesPieces 3 and the collected toy count.
        AnalyticsResult analyticsResult = Analytics.CustomEvent("PUZZLE_" + piecesUnlockedAmount + "_UNLOCKED", m_analyticsData);
    }

    public void ErrorOnEggContontent(string egg,string eggContent)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        int piecesUnlockedAmount = Singleton<PlayerManager>.Instance.GetAllPuzzlePiecesUnlockedAmount();
        int toysUnlocked = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        // Only the egg and its content id are sent.
        m_analyticsData.Add("egg", egg);
        m_analyticsData.Add("eggContent", eggContent);

        AnalyticsResult analyticsResult = Analytics.CustomEvent("ERROR_ON_EGG_CONTENT", m_analyticsData);
    }

    internal void ErrorOnEggNotFound(string egg)
    {
        Dictionary<string, object> m_analyticsData = new Dictionary<string, object>();
        int piecesUnlockedAmount = Singleton<PlayerManager>.Instance.GetAllPuzzlePiecesUnlockedAmount();
        int toysUnlocked = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        // Only the egg id is sent.
        m_analyticsData.Add("egg", egg);

        AnalyticsResult analyticsResult = Analytics.CustomEvent("ERROR_ON_EGG_NOT_FOUND", m_analyticsData);
    }
}
