/*
 * Holds the player's whole state as one serializable object: currencies, tutorial progress,
 * machine slots and items, collections, daily tasks and spins, timers, hats, puzzles and flags.
 * Field initializers give a new player's starting values, and data per machine or per puzzle sits
 * in dictionaries keyed by string id. PlayerSlotContains describes one slot entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

[Serializable]
public class PlayerData
{
	/// <summary>
	/// Starts as an empty string rather than null.
	/// </summary>
	public string id = string.Empty;
	/// <summary>
	/// A new player starts with 10 coins.
	/// </summary>
	public int coins = 10;
	public int premiumCurrency;
	public bool tutorialDone;
	public int tutorialStep;
    public bool ratedUs;

	/// <summary>
	/// Only to be used to check if is first launch nothing else
	/// </summary>
	public DateTime StartedPlaying = System.DateTime.Now;

    public bool IsCheating = false;
    public bool limitedOfferExpired;

    /// <summary>
    /// New players start with 3 slots, with freeSlotsAmount starting at 1.
    /// </summary>
    public int slotsAmount = 3;
	public int freeSlotsAmount = 1;
    public string currentMachine = "MACHINE_0001";
    /// <summary>
    /// Each entry is a PlayerSlotContains with its time, element, boosts and slot index.
    /// </summary>
    public List<PlayerSlotContains> elementsInSlot = new List<PlayerSlotContains>();
	public Dictionary<string, List<string>> collection = new Dictionary<string, List<string>>();
    public List<string> blacklistedEggs = new List<string>();
	public List<string> collectedToys = new List<string>();
	public Dictionary<string, System.DateTime> timeToGetCoinsPerToy = new Dictionary<string, System.DateTime>();
	/// <summary>
	/// Used for saving and loading the items in the machine.
	/// </summary>
    public List<ItemPlayerData> itemsInTheMachine = new List<ItemPlayerData>();
    /// <summary>
    /// Per-machine counterpart of itemsInTheMachine, keyed by machine id string.
    /// </summary>
    public Dictionary<string, List<ItemPlayerData>> itemsInTheMachineByMachine = new Dictionary<string, List<ItemPlayerData>>();
    public int spawnedAdsAmount;
    public int currentMachineResets;
    public Dictionary<string, int> currentMachineResetsByMachine = new Dictionary<string, int>();
	/// <summary>
	/// DateTime.MinValue is earlier than any real time, so comparing it with the current time
	/// always finds it in the past.
	/// </summary>
	public System.DateTime timeOfLastReset = DateTime.MinValue;
	public Dictionary<string, System.DateTime> timeOfLastResetByMachine = new Dictionary<string, System.DateTime>();
    public Dictionary<string, DateTime> timeOfMachineReset = new Dictionary<string, System.DateTime>();
	/// <summary>
	/// DateTime.MaxValue is later than any real time, so no moment compares as having reached it
	/// until a real value is stored.
	/// </summary>
	public System.DateTime nextItemGrantingCoins = DateTime.MaxValue;
	/// <summary>
	/// Lifetime counters, both starting at 0.
	/// </summary>
	public int eggsOpenedAllTime = 0;
	public int grabAttemptsAllTime = 0;

	// passwords
	public bool freeResetRedeemed;
	public int freeResetsEarned;
	public List<string> passcodesEarned = new List<string>();

	public double playTimeInSeconds = 0;

    //-----GOOGLE PLAY CONNECT-----
    public bool isLinkedToGooglePlay;
    //-----GOOGLE PLAY CONNECT-----

    public Dictionary<string, int> dailyTasks = new Dictionary<string, int>
    {
        { "OPEN_EGGS", 0 },
        { "UNLOCK_TOYS", 0 },
        { "CLEAR_MACHINE", 0 },

        { "SPEEDUP_EGG", 0 },
        { "GRAB_EGG", 0},
        { "GRAB_COINS", 0},
        { "GRAB_GEMS", 0},

        { "COMPLETED_TASK", 0},
        { "RESET_MACHINE", 0}
    };

    /// <summary>
    /// Starts at DateTime.MinValue, earlier than any real time.
    /// </summary>
    public DateTime timeToResetDailyTasks = DateTime.MinValue;
    /// <summary>
    /// Task here is the game's own Task data class, not System.Threading.Tasks.Task, since that
    /// namespace is not imported.
    /// </summary>
    public Dictionary<string, Task> dailyTasksAssigned = new Dictionary<string, Task>();
    public Dictionary<string, bool> dailyTaskDone = new Dictionary<string, bool>();

    /// <summary>
    /// The default hat id is set here, yet ownedHats starts empty, so the two are tracked
    /// separately.
    /// </summary>
    public string currentHat = "HAT_000";
    public List<string> ownedHats = new List<string>();

    public DateTime LastSavedTime = DateTime.MinValue;

	public bool didBuyOrMissLimitedOffer;

    //Notifications
    public List<string> machineUnlockedSeenNotifications = new List<string>();

    //Locked machines
    public List<string> machineUnlockedPrizeRedeemed = new List<string>();

    //Migration
    public int migrationVersion = 1;

	//Google
	public int GooglePlayStatus = -1; 

	//Other Informations
	public int painPoint = -1;
	public int eggsOpened;
	public int funNumber = -1;

	public List<string> machinesUnlocked = new List<string>();

    public Dictionary<string, DateTime> machinesAdCooldown = new Dictionary<string, DateTime>();

    /// <summary>
    /// Field initializers run on every construction, so this takes the time the object is created;
    /// a deserializer that sets the field afterwards replaces it.
    /// </summary>
    public DateTime limitedOfferTime = System.DateTime.Now;
    public bool buyLimitedOffer = false;

    /// <summary>
    /// Amounts per currency id string; starts empty.
    /// </summary>
    public Dictionary<string, int> inGameCurrency = new Dictionary<string, int>();

    public List<string> hatsSeen = new List<string>();

    /// <summary>
    /// Maps a string key to a list of boosts, each carrying its own availableUntil time.
    /// </summary>
    public Dictionary<string, List<BoostDefinition>> activeBoost = new Dictionary<string, List<BoostDefinition>>();

	public DateTime timeOfLastFlyingAdSeen = DateTime.MinValue;

	public bool hasReceivedAnyAchievement = false;

	//New Reward System Spinner
	public DateTime timeToResetDailySpin = System.DateTime.MinValue;
	/// <summary>
	/// Spins counted for the current day beside a lifetime total; both start at 0.
	/// </summary>
	public int dailySpinsDoneToday = 0;
	public int dailySpinsDoneInALifetime = 0;

	public List<string> unlockables = new List<string>();

	/// <summary>
	/// Both chest timers start at DateTime.MinValue, earlier than any real time.
	/// </summary>
	public DateTime premiumChestTimer = DateTime.MinValue;
	public DateTime chestTimer = DateTime.MinValue;

	/// <summary>
	/// Null until a puzzle id is assigned.
	/// </summary>
	public string currentPuzzle;
	/// <summary>
	/// Per puzzle id, lists of integer piece indexes; the next dictionary keeps the indexes not yet
	/// seen.
	/// </summary>
	public Dictionary<string, List<int>> piecesIndexesPerPuzzle = new Dictionary<string, List<int>>();
	public Dictionary<string, List<int>> unseenPiecesIndexesPerPuzzle = new Dictionary<string, List<int>>();
}

/// <summary>
/// One slot entry: a time, the element string it holds, the ids of boosts applied to it and its
/// index.
/// </summary>
public class PlayerSlotContains
{
    public DateTime time;
	public string element;
	public List<string> appliedBoosts = new List<string>();
	public int index;
}
