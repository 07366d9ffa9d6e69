/*
 * Unity asset that groups all game data into ten containers, each a serializable class holding
 * lists of record types. Record classes reach their lists through DAO.Instance.data with these
 * same names, for example data.Items.Egg, data.Minigame.Boost and data.Areas.ResetContentTime.
 * Unity serializes these fields by name, so renaming a container or list drops its stored data
 * from existing assets and breaks those lookups.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Datamodel : ScriptableObject
{
    public Items Items;
    public Rewards Rewards;
    public Parameters Parameters;
    public Areas Areas;
    public Store Store;
    public MainScene MainScene;
    public Internationalization Internationalization;
    public Puzzles Puzzles;
    public Tasks Tasks;
    public Minigame Minigame;
}

[System.Serializable]
public class Items
{
    /// <summary>
    /// Egg.Prefetch reads this list, and EggContent matches each egg to its content rows through
    /// the egg's contentId.
    /// </summary>
    public List<Egg> Egg;
    public List<EggRewardOnDuplicate> EggRewardOnDuplicate;
    public List<Gem> Gem;
    public List<Pinata> Pinata;
    public List<PuzzleItem> PuzzleItem;
    public List<Coin> Coin;
    public List<EggTime> EggTime;
    public List<EggContent> EggContent;
    /// <summary>
    /// Toy groups this list by machineId, so a toy whose machineId names no machine ends up in no
    /// per-machine list.
    /// </summary>
    public List<Toy> Toy;
    public List<Hat> Hat;
    public List<EggDescription> EggDescription;
}

[System.Serializable]
public class Rewards
{
    public List<Reward> Reward;
    public List<DailySpin> DailySpin;
}

[System.Serializable]
public class Parameters
{
    public List<Notification> Notification;
    public List<Languages> Languages;
    public List<Route> Route;
    public List<Config> Config;
    public List<Achievement> Achievement;
    public List<Passcode> Passcode;
    public List<AdCoinsPerToys> AdCoinsPerToys;
}
[System.Serializable]
public class Areas
{
    public List<Machine> Machine;
    public List<MachineUnlockToast> MachineUnlockToast;
    public List<ContentData> ContentData;
    public List<ResetContentTime> ResetContentTime;
}

[System.Serializable]
public class Store
{
    public List<IAP> IAP;
}

[System.Serializable]
public class MainScene
{
    public List<IndicatorIcons> IndicatorIcons;
}

[System.Serializable]
public class Internationalization
{
    public List<Localization> Localization;
}

[System.Serializable]
public class Puzzles
{
    public List<PuzzleConfig> PuzzleConfig;
    public List<CompletedPuzzleForMachine> CompletedPuzzleForMachine;
}

[System.Serializable]
public class Tasks
{
    public List<Task> Task;
    public List<TaskTypeConfig> TaskTypeConfig;
}

[System.Serializable]
public class Minigame
{
    public List<Boost> Boost;
    public List<Conversion> Conversion;
    public List<Currency> Currency;
}
