/*
 * Keeps the player's whole profile as one in-memory PlayerData object, and loads, migrates,
 * changes and saves it for the rest of the game. A save turns the profile into JSON with
 * Newtonsoft, encrypts it with AES and a fixed password, writes it to a file under
 * persistentDataPath and hands the same ciphertext to CloudSavedGameManager. The last encrypted
 * profile that decrypted without error is also kept in PlayerPrefs, and decryption falls back to
 * that copy when it fails. Awake resolves the file path and, when the file is missing, tries to
 * recover older profile files. Start loads the profile from the cloud copy or the local file, and
 * InitializePlayer then runs migrations, daily resets and default filling before setting ready.
 * Many mutators end with SavePlayer, which prepares the JSON on the Unity thread and writes it on
 * a background task; events tell listeners about currency, puzzle, toy and daily-task changes.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.IO;
using Random = System.Random;
using Common.Cryptography;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using CielaSpike;
using Jalvinix.Common;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Purchasing;

/// <summary>
/// Reached through Singleton&lt;PlayerManager&gt;.Instance; `player` stays null until Start has
/// loaded it, so the accessors below must not run earlier, and `ready` marks the point where the
/// profile is usable.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    /// <summary>
    /// Full path of the profile file, set in Awake. The file normally holds AES ciphertext, but a
    /// legacy plain-JSON file starting with "{" is accepted and re-encrypted on load.
    /// </summary>
    public string pathToPlayerJSON;
    private string fileName = String.Empty;

    /// <summary>
    /// Ciphertext produced by the most recent SavePlayer(string); the same text goes to disk and to
    /// the cloud save.
    /// </summary>
    private String saveEncryptedString;
    public PlayerData player;
    /// <summary>
    /// The same password both encrypts and decrypts every save, so changing it would leave existing
    /// files and the PlayerPrefs backup undecryptable.
    /// </summary>
    private string aesPass = "SAVE_ENCRYPTION_PASSWORD_PLACEHOLDER";
    /// <summary>
    /// PlayerPrefs key under which DecryptString stores the last encrypted profile that decrypted
    /// successfully; its catch block reads it back as the recovery copy.
    /// </summary>
    private string playerPrefKey = "srmcgdmclhecr";
    /// <summary>
    /// Set to true at the end of InitializePlayer, after migrations, daily resets and default
    /// filling have run.
    /// </summary>
    public bool ready = false;
    /// <summary>
    /// When true, PreparePlayerToSave also snapshots the items in the current machine through
    /// SetItemsInTheMachine; it stays false until AllowToSave or SaveAllowed turns it on.
    /// </summary>
    [SerializeField] bool SaveEntitasThings = false;
    public bool SaveAllowed { get => SaveEntitasThings; set => SaveEntitasThings = value; }

    /// <summary>
    /// isGranting is passed as amount &gt; 0 by GrantCoins, so spending raises the event with
    /// false.
    /// </summary>
    public delegate void ChangeCoins(int newTotalAmount, int oldAmount, bool isGranting = true, bool enableSound = true);
    public event ChangeCoins OnChangeCoins;

    public delegate void ChangePremiumCurrency(int newAmount, int oldAmount, bool enableSound = true);
    public event ChangePremiumCurrency OnChangePremiumCurrency;

    public delegate void TutorialDoneEvent();
    public event TutorialDoneEvent OnTutorialDone;

    public delegate void CompletedDailyTask(string dailyTasksCompleted);
    public event CompletedDailyTask OnCompletedDailyTask;

    public delegate void DailyTaskIncreased(string taskId);
    public event DailyTaskIncreased OnDailyTaskIncreased;

    /// <summary>
    /// GiveInGameCurrency raises this with the balance before and after the change, in that order
    /// after the currency name.
    /// </summary>
    public delegate void ChangeInGameCurrency(string currencyName, int oldamount, int newAmount);
    public event ChangeInGameCurrency OnChangeInGameCurrency;

    public delegate void ResetDailyTasksEvent();
    public event ResetDailyTasksEvent OnResetDailyTasks;

    public delegate void NewPuzzlePieceGranted(string puzzleId, int index);
    public event NewPuzzlePieceGranted OnNewPuzzlePieceGranted;

    public delegate void UnseenPuzzlePieceDiscovered(string puzzleId, int index);
    public event UnseenPuzzlePieceDiscovered OnPuzzlePieceMarkedAsSeen;

    public delegate void NewToyUnlockedInMachine(string machineId);
    public event NewToyUnlockedInMachine OnNewToyUnlockedInMachine;

    /// <summary>
    /// Bounds for the random pain point, read from config in Start; EnsurePainPoint draws from
    /// minimumPainPoint up to, but not including, maximumPainPoint.
    /// </summary>
    private int minimumPainPoint;
    private int maximumPainPoint;

    /// <summary>
    /// The path must be set here, before Start loads the profile. When the file is absent, profile
    /// files from the Android internal and external directories are first copied in, and then a
    /// copied file with a finished tutorial is renamed to the expected name.
    /// </summary>
    private void Awake()
    {
        fileName = "heolcr.srm";
        pathToPlayerJSON = Path.Combine(Application.persistentDataPath, fileName);
        if(!File.Exists(pathToPlayerJSON))
        {
            CheckAndFixTheFuckedUpPath();
            ChangeNameToTheProfile();
        }
    }

    public void AllowToSave()
    {
        SaveEntitasThings = true;
    }

    /// <summary>
    /// Pain-point bounds are read before InitializePlayer because EnsurePainPoint uses them.
    /// int.Parse throws if a config value is not an integer.
    /// </summary>
    private void Start()
    {
        minimumPainPoint = int.Parse(Config.GetConfig("minimum_pain_point").value);
        maximumPainPoint = int.Parse(Config.GetConfig("maximum_pain_point").value);

        player = TryToDeserializePlayer();
        InitializePlayer();
    }

    DateTime? debugTime = null;
    /// <summary>
    /// Rebuilds the current unbiased time from its parts, which drops fractions of a second, and
    /// then adds the given seconds.
    /// </summary>
    public void DebugAddSecondsToDebugTime(int seconds)
    {
        debugTime = new DateTime(UnbiasedTime.Instance.Now().Year, UnbiasedTime.Instance.Now().Month, UnbiasedTime.Instance.Now().Day, UnbiasedTime.Instance.Now().Hour, UnbiasedTime.Instance.Now().Minute, UnbiasedTime.Instance.Now().Second).AddSeconds(seconds);
    }

    public void DeletePlayerData()
    {
    }

    /// <summary>
    /// The RessetingGame flag is written after DeleteAll so that it survives the wipe. On the next
    /// launch InitializePlayer sees it, replaces whatever profile was loaded (for example one from
    /// the cloud copy, since the file is gone) with a new PlayerData, and deletes the flag.
    /// </summary>
    public void DeleteDataAndQuit()
    {
        File.Delete(pathToPlayerJSON);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("RessetingGame", 1);
        Application.Quit();
    }

    /// <summary>
    /// Migrations run before the tutorial check, so the check reads migrated fields. A profile
    /// whose tutorial is unfinished, or any profile loaded right after DeleteDataAndQuit, is
    /// discarded for a default one. A finished profile has its step forced to FINISH.
    /// </summary>
    public void InitializePlayer()
    {
        if (player == null)
        {
            return;
        }

        player = MigrationManager.RunMigrations(player);

        if (!IsTutorialDone() || PlayerPrefs.GetInt("RessetingGame") == 1)
        {
            PlayerPrefs.DeleteKey("RessetingGame");
            player = new PlayerData();
        }
        else
        {
            player.tutorialStep = (int)GameTutorial.FINISH;
        }

        // These run on whichever profile survived the check above: a daily-task refresh when its
        // timer has passed, a first daily-spin timer, a newly rolled pain point and a fallback
        // from an expired or unknown machine.
        EnsureDailyTasks();
        EnsureDailySpins();
        EnsurePainPoint();
        EnsureTimeLimitedMachine();

        // An empty slot list is padded to three null entries, because slot code indexes
        // elementsInSlot directly.
        if (player.elementsInSlot.Count == 0)
        {
            player.elementsInSlot = new List<PlayerSlotContains> { null, null, null };
        }

        // A profile with no owned hats gets its current hat as the first owned one, so
        // HasHat(currentHat) holds.
        if (player.ownedHats.Count == 0)
        {
            player.ownedHats.Add(player.currentHat);
        }

        ready = true;
    }

    public PlayerData GetPlayer()
    {
        return player;
    }

    /// <summary>
    /// Writes synchronously on the caller's thread and skips PreparePlayerToSave, so LastSavedTime,
    /// play time and the machine snapshot are saved exactly as they are in pd. The callback runs
    /// after the file and cloud writes.
    /// </summary>
    public void SetPlayer(PlayerData pd, Action callback = null)
    {
        player = pd;
        this.callback = callback;
        SavePlayer(JsonConvert.SerializeObject(pd));
    }

    /// <summary>
    /// The background save task currently in flight; _SavePlayer cancels it when a newer save
    /// starts, and SavePlayer(string) clears it when the write finishes.
    /// </summary>
    private CielaSpike.Task task;
    /// <summary>
    /// A single pending callback. A second SavePlayer(Action) before the first write finishes
    /// replaces the first callback, and the slot is cleared after it is invoked.
    /// </summary>
    private Action callback;
    /// <summary>
    /// Returns as soon as the coroutine starts; the file is written later on a background task.
    /// </summary>
    public void SavePlayer()
    {
        StartCoroutine(_SavePlayer());
    }
    public void SavePlayer(Action callback)
    {
        this.callback = callback;
        SavePlayer();
    }


    /// <summary>
    /// Cancelling the previous task means rapid consecutive saves collapse toward the latest one.
    /// The new task is stored before waiting so that a later call can cancel it.
    /// </summary>
    IEnumerator _SavePlayer()
    {
        if (task != null)
        {
            task.Cancel();
            task = null;
        }

        CielaSpike.Task own;
        this.StartCoroutineAsync(__SavePlayer(), out own);
        task = own;
        yield return StartCoroutine(own.Wait());
    }


    /// <summary>
    /// The coroutine starts off the main thread. It jumps to the Unity thread for
    /// PreparePlayerToSave, which reads the active scene, ItemsHelper and other singletons, then
    /// jumps back for encryption and file I/O, and returns to the Unity thread at the end.
    /// </summary>
    IEnumerator __SavePlayer()
    {
        yield return Ninja.JumpToUnity;

        PreparePlayerToSave();
        
        yield return Ninja.JumpBack;

        SavePlayer(json);
        
        yield return Ninja.JumpToUnity;
    }

    /// <summary>
    /// Detects a clock moved backwards: if the last save was at 12:00 and the unbiased clock now
    /// reads 11:30, the difference is negative and the profile is flagged and reported once,
    /// because IsCheating then short-circuits the check.
    /// </summary>
    private void PreparePlayerToSave()
    {
        if ((UnbiasedTime.Instance.Now() - player.LastSavedTime).TotalSeconds < 0 && !player.IsCheating)
        {
            Singleton<AnalyticsManager>.Instance.CheatingPlayer();
            player.IsCheating = true;
        }

        player.LastSavedTime = UnbiasedTime.Instance.Now();
        // Play time reported by InitializationManager is added on every save, before the profile
        // is serialized.
        player.playTimeInSeconds += Singleton<InitializationManager>.Instance.GetTimePlayed();
        if(SaveEntitasThings)
        {
            SetItemsInTheMachine();
        }
        // The result goes into the shared json field, which SavePlayer(string) and
        // GetByteArrayProgress read.
        json = JsonConvert.SerializeObject(player);
    }

    /// <summary>
    /// Holds the latest JSON, whether it came from a save or from DecryptString, so it can describe
    /// a profile that was just loaded rather than the one in memory.
    /// </summary>
    string json;
    /// <summary>
    /// Runs fully on the calling thread: it encrypts, overwrites the file, sends the same
    /// ciphertext to the cloud manager, clears the task reference and fires any pending callback
    /// once.
    /// </summary>
    public void SavePlayer(string json)
    {
        this.json = json;
        saveEncryptedString = Common.Cryptography.AES.Encrypt(json, aesPass);

        File.WriteAllText(pathToPlayerJSON, saveEncryptedString);

        Singleton<CloudSavedGameManager>.Instance.Save(saveEncryptedString);
        
        task = null;

        if(callback != null)
        {
            callback();
            callback = null;
        }
    }

    /// <summary>
    /// Both steps run synchronously on the calling thread, with no coroutine, so the profile is on
    /// disk by the time this returns.
    /// </summary>
    public void SavePlayerOnExit()
    {
        PreparePlayerToSave();

        SavePlayer(json);
    }

    public PlayerData TryToDeserializePlayer()
    {
        return GetDataFromJsonFile();
    }

    /// <summary>
    /// Starts from a default profile and reads storage only when the local file exists. Without a
    /// local file the cloud copy is not consulted here, and the default profile is initialized.
    /// </summary>
    public void LoadFallback()
    {
        player = new PlayerData();
        if (File.Exists(pathToPlayerJSON))
        {
            player = GetDataFromJsonFile();
        }

        InitializePlayer();
    }

    /// <summary>
    /// The cloud copy is decrypted first, but when a local file exists it wins as long as its
    /// LastSavedTime is set, whichever copy is newer. For example, a cloud save from yesterday is
    /// kept only when the local file decrypts to a profile with LastSavedTime equal to MinValue.
    /// </summary>
    private PlayerData GetDataFromJsonFile()
    {
        PlayerData player = new PlayerData();

        string cloudsave = Singleton<CloudSavedGameManager>.Instance.Load();
        if (!string.IsNullOrEmpty(cloudsave))
        {
            player = DecryptString(cloudsave);
        }

        if (File.Exists(pathToPlayerJSON))
        {
            string json = File.ReadAllText(pathToPlayerJSON);

            // A legacy file holding plain JSON is re-saved encrypted through SavePlayer(string),
            // so the read on the next step gets ciphertext.
            if(json.StartsWith("{"))
            {
                SavePlayer(json);
            }

            PlayerData localPlayer = DecryptString(File.ReadAllText(pathToPlayerJSON));

            if (localPlayer.LastSavedTime != DateTime.MinValue)
            {
                player = localPlayer;
            }
        }
        else if(!string.IsNullOrEmpty(cloudsave))
        {
            player = DecryptString(cloudsave);
        }
        else
        {
            // Neither copy exists, so this is a brand-new profile: it is stamped with the current
            // migration version so no migrations run on it, and it gets a funNumber from 0 to 99.
            player.migrationVersion = MigrationManager.migrationVersion;
            Random funNumberGenerator = new Random();
            player.funNumber = funNumberGenerator.Next(0, 100);
        }
        
        return player;
    }

    /// <summary>
    /// On success the JSON also lands in the shared json field, and the ciphertext becomes the
    /// PlayerPrefs backup. Any exception switches to that backup, and only when no backup exists is
    /// a default profile returned. Both failure paths report to analytics.
    /// </summary>
    public PlayerData DecryptString(string encryptedProfile)
    {
        PlayerData player = new PlayerData();
        try
        {
            json = Common.Cryptography.AES.Decrypt(encryptedProfile, aesPass);
            player = GetPlayerData(json);
            PlayerPrefs.SetString(playerPrefKey, encryptedProfile);
            
            return player;
        }
        catch (Exception ex)
        {
            string backupProfile = PlayerPrefs.GetString(playerPrefKey, String.Empty);
            if(!String.IsNullOrEmpty(backupProfile))
            {
                Singleton<AnalyticsManager>.Instance.ReportNewPlayerProfile("Recovered player prefs");
                json = Common.Cryptography.AES.Decrypt(backupProfile, aesPass);
                return GetPlayerData(json);
            }

            Singleton<AnalyticsManager>.Instance.ReportNewPlayerProfile(ex.Message);
            return new PlayerData();
        }
    }

    /// <summary>
    /// The deserializer returns null for input such as "null", so that case yields a default
    /// profile instead of null.
    /// </summary>
    private PlayerData GetPlayerData(string json)
    {
        PlayerData player = new PlayerData();
        JsonSerializer serializer = new JsonSerializer();

        JsonTextReader reader = new JsonTextReader(new StringReader(json));
        PlayerData p = serializer.Deserialize<PlayerData>(reader);
        if (p != null)
        {
            player = p;
        }
        return player;
    }

    /// <summary>
    /// Online profile JSON held while the conflict popup is open; ReplacePlayerDataByUser reads it
    /// when the user chooses.
    /// </summary>
    private string dataRetained;
    /// <summary>
    /// An empty string means no online data, so the local profile is reloaded. Otherwise the online
    /// profile is compared with the local file: if the local LastSavedTime is later (local 10:00,
    /// online 09:00), the choice is deferred to the popup and nothing is saved or initialized.
    /// Equal times keep the online profile.
    /// </summary>
    public void ReplacePlayerData(string OnlineDataString)
    {
        JsonSerializer serializer = new JsonSerializer();

        if (OnlineDataString == String.Empty)
        {
            player = new PlayerData();
            if (File.Exists(pathToPlayerJSON))
            {
                player = GetDataFromJsonFile();
            }
        }
        else
        {
            JsonTextReader reader = new JsonTextReader(new StringReader(OnlineDataString));
            PlayerData p = serializer.Deserialize<PlayerData>(reader);

            player = p;

            if (File.Exists(pathToPlayerJSON))
            {
                PlayerData localPlayerData = GetDataFromJsonFile();

                if (localPlayerData.LastSavedTime > player.LastSavedTime)
                {
                    dataRetained = OnlineDataString;
                    PopupConflictingDataController.Show();
                    return;
                }
            }
            else
            {
                // With no local file there is nothing to compare against, so the online profile is
                // stamped with the current time before being saved.
                player.LastSavedTime = UnbiasedTime.Instance.Now();
            }
        }

        SavePlayer();
        InitializePlayer();
    }

    public void DELETE_RestartPlayer()
    {
    }

    /// <summary>
    /// replaceLocal false keeps the local profile as loaded. True deletes the local file and adopts
    /// the retained online JSON, stamped with the current time so it counts as the newest copy.
    /// Either way the result is saved and initialized.
    /// </summary>
    public void ReplacePlayerDataByUser(bool replaceLocal)
    {
        player = GetDataFromJsonFile();

        if(replaceLocal)
        {
            File.Delete(pathToPlayerJSON);

            JsonSerializer serializer = new JsonSerializer();

            JsonTextReader reader = new JsonTextReader(new StringReader(dataRetained));
            PlayerData p = serializer.Deserialize<PlayerData>(reader);

            player = p;
            player.LastSavedTime = UnbiasedTime.Instance.Now();
        }

        SavePlayer();
        InitializePlayer();
    }

    /// <summary>
    /// Only the unlocked slots (freeSlotsAmount) are scanned, and the name is 1-based: with two
    /// unlocked slots, slot 0 filled and slot 1 empty, this returns "Slot2". Null means every
    /// unlocked slot is occupied.
    /// </summary>
    public string GetFreeSlot()
    {
        for (int i = 0; i < GetFreeSlotsAmount(); i++)
        {
            if (player.elementsInSlot[i] == null)
                return "Slot" + (i + 1);
        }

        return null;
    }

    public int GetPlayerSlots()
    {
        return player.slotsAmount;
    }

    public int GetFreeSlotsAmount()
    {
        return player.freeSlotsAmount;
    }

    /// <summary>
    /// freeSlotsAmount counts the unlocked slots and is capped at slotsAmount; the change is not
    /// saved here.
    /// </summary>
    public bool UnlockSlot()
    {
        if (player.freeSlotsAmount >= player.slotsAmount)
            return false;

        player.freeSlotsAmount++;

        return true;
    }

    public void GrantEgg(string elementId, int index, int time)
    {
        // its possible to player to have a boost in that slot but no egg.
        List<string> boosts = new List<string>();
        // The existing boost list is reused for the new slot object, so boosts bought before the
        // egg arrived stay applied.
        if (player.elementsInSlot[index] != null)
            boosts = player.elementsInSlot[index].appliedBoosts;

        PlayerSlotContains slot = new PlayerSlotContains();
        slot.element = elementId;
        slot.index = index;
        
        player.elementsInSlot[index] = slot;
        player.elementsInSlot[index].appliedBoosts = boosts;

        SavePlayer();
    }

    /// <summary>
    /// An empty slot is ignored and nothing is saved.
    /// </summary>
    public void SetTimerForEggAtIndex(int index, DateTime time, bool saving = true)
    {
        if (player.elementsInSlot[index] != null)
        {
            player.elementsInSlot[index].time = time;

            SavePlayer();
        }
    }

    public List<string> GetOwnedHats()
    {
        return player.ownedHats;
    }

    public bool HasHat(string hatId)
    {
        return player.ownedHats.IndexOf(hatId) != -1;
    }

    public void GrantHat(string hatId, bool grantHat = true)
    {
        // grantHat false makes the call a no-op, and an already owned hat is not added twice.
        if (!grantHat) return;

        if (HasHat(hatId))
            return;

        player.ownedHats.Add(hatId);

        SavePlayer();
    }

    public bool HasItem(string itemId)
    {
        return player.collectedToys.IndexOf(itemId) != -1;
    }

    /// <summary>
    /// An owned item changes nothing and raises no event. With grantToy false the item is not
    /// stored, but the unlock event and achievement check still run when informToy is true. The
    /// profile is not saved here.
    /// </summary>
    public void GrantItem(string itemId, bool grantToy = true, bool informToy = true)
    {
        if (HasItem(itemId))
            return;

        if (grantToy)
        {
            player.collectedToys.Add(itemId);
        }

        if (OnNewToyUnlockedInMachine != null && informToy)
        {
            OnNewToyUnlockedInMachine(GetCurrentMachine());
            // The achievement is checked against the total number of collected toys across all
            // machines.
            Singleton<AchievementsManager>.Instance.TryToGrantAchievement(AchievementType.TOY_COLLECTED, player.collectedToys.Count);
        }
    }

    public void DEBUG_ResetAllPuzzles()
    {
        player.piecesIndexesPerPuzzle.Clear();
        player.unseenPiecesIndexesPerPuzzle.Clear();
    }

    /// <summary>
    /// When the machine has no puzzle left, its completion reward from the DAO is paid on every
    /// call that reaches this point, and false is returned. Otherwise that puzzle becomes the
    /// current one before a piece is added.
    /// </summary>
    public bool GrantNewPuzzlePiece(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        PuzzleConfig config = GetProperPuzzleForPlayerProgress(machineId);

        if (config == null)
        {
            CompletedPuzzleForMachine completedPuzzle = Singleton<DAO>.Instance.data.Puzzles.CompletedPuzzleForMachine.FirstOrDefault(x => x.machineId == machineId);
            if (completedPuzzle == null)
            {
                return false;
            }

            Singleton<RewardManager>.Instance.RewardPlayer(completedPuzzle.reward);

            return false;
        }

        SetCurrentPuzzleId(config.id);

        bool isNewPieceAwarded = AddPuzzlePieceToPuzzle(config.id);
        if (isNewPieceAwarded)
        {
            Singleton<AnalyticsManager>.Instance.ReportNewPuzzlePiece();
        }

        return isNewPieceAwarded;
    }

    /// <summary>
    /// A puzzle with no pieces yet counts as not completed, because
    /// IsAbleToReceivePuzzlePieceInPuzzle returns true for it.
    /// </summary>
    public bool IsPuzzleCompleted(string puzzleId)
    {
        return !IsAbleToReceivePuzzlePieceInPuzzle(puzzleId);
    }

    public int GetCompletedPuzzlesAmount(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        List<PuzzleConfig> puzzles = PuzzleConfig.GetPuzzlesPerMachine(machineId);

        int completedPuzzlesAmount = 0;

        if (puzzles != null)
        {
            foreach (var puzzle in puzzles)
            {
                if (IsPuzzleCompleted(puzzle.id))
                {
                    completedPuzzlesAmount++;
                }
            }
        }

        return completedPuzzlesAmount;
    }

    /// <summary>
    /// The first piece creates both the owned list and the unseen list for the puzzle. Later pieces
    /// are drawn evenly from the indexes not yet owned: with 4 pieces and {0, 2} owned, the
    /// remaining list is {1, 3} and Range(0, 2) picks one of them. Unknown or full puzzles return
    /// false without saving.
    /// </summary>
    public bool AddPuzzlePieceToPuzzle(string puzzleId)
    {
        PuzzleConfig config = PuzzleConfig.GetPuzzleById(puzzleId);
        if (config == null)
            return false;

        if (!player.piecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            int randomIndex = UnityEngine.Random.Range(0, config.amountOfPieces - 1);
            player.piecesIndexesPerPuzzle.Add(puzzleId, new List<int>() { randomIndex });
            AddPuzzlePieceToPuzzleAsUnseen(puzzleId, randomIndex);
            if (OnNewPuzzlePieceGranted != null) { OnNewPuzzlePieceGranted(puzzleId, randomIndex); }
        }
        else
        {
            if (!IsAbleToReceivePuzzlePieceInPuzzle(puzzleId))
            {
                return false;
            }

            // Get all remaining indexes.
            List<int> allRemainingIndexes = new List<int>();
            List<int> currentIndexes = player.piecesIndexesPerPuzzle[puzzleId];
            for (int i = 0; i < config.amountOfPieces; i++)
            {
                if (!currentIndexes.Contains(i))
                {
                    allRemainingIndexes.Add(i);
                }
            }

            // Pick a random remaining index.
            int random = UnityEngine.Random.Range(0, allRemainingIndexes.Count);

            int newRandomIndex = allRemainingIndexes[random];

            player.piecesIndexesPerPuzzle[puzzleId].Add(newRandomIndex);
            AddPuzzlePieceToPuzzleAsUnseen(puzzleId, newRandomIndex);

            if (OnNewPuzzlePieceGranted != null) { OnNewPuzzlePieceGranted(puzzleId, newRandomIndex); }
        }

        SavePlayer();

        return true;
    }

    /// <summary>
    /// Creates the unseen list on first use so that callers can simply append to it.
    /// </summary>
    private void AddPuzzlePieceToPuzzleAsUnseen(string puzzleId, int newIndex)
    {
        if (!player.unseenPiecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            player.unseenPiecesIndexesPerPuzzle.Add(puzzleId, new List<int>() { newIndex });
        }
        else
        {
            player.unseenPiecesIndexesPerPuzzle[puzzleId].Add(newIndex);
        }
    }


    /// <summary>
    /// Acts only when the piece is unseen, so repeat calls neither save again nor raise the event
    /// again.
    /// </summary>
    public void MarkPuzzlePieceAsSeen(string puzzleId, int index)
    {
        if (IsPuzzlePieceUnseen(puzzleId, index))
        {
            player.unseenPiecesIndexesPerPuzzle[puzzleId].Remove(index);

            SavePlayer();

            if (OnPuzzlePieceMarkedAsSeen != null)
            { OnPuzzlePieceMarkedAsSeen(puzzleId, index); }
        }
    }

    public bool IsPuzzlePieceUnseen(string puzzleId, int index)
    {
        if(!player.unseenPiecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return false;
        }

        return player.unseenPiecesIndexesPerPuzzle[puzzleId].Contains(index);
    }

    /// <summary>
    /// Returns the live list, so callers that change it change the profile; null means the puzzle
    /// has no unseen entry.
    /// </summary>
    public List<int> GetUnseenPuzzlePiecesIndexes(string puzzleId)
    {
        if (!player.unseenPiecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return null;
        }

        return player.unseenPiecesIndexesPerPuzzle[puzzleId];
    } 

    public bool IsPuzzlePieceAlreadyDiscovered(string puzzleId, int index)
    {
        if (!player.piecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return false;
        }

        return player.piecesIndexesPerPuzzle[puzzleId].Contains(index);
    }

    public bool AreAnyUnseenPuzzlePieceInPuzzle(string puzzleId)
    {
        return GetPuzzleUnseenPiecesAmount(puzzleId) > 0;
    }

    public bool AreAnyUnseenPuzzlePieceInMachine(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        var puzzles = PuzzleConfig.GetPuzzlesPerMachine(machineId);

        if(puzzles != null)
        {
            foreach(var puzzle in puzzles)
            {
                if (AreAnyUnseenPuzzlePieceInPuzzle(puzzle.id))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public string GetCurrentPuzzleId()
    {
        if (string.IsNullOrEmpty(player.currentPuzzle))
        {
            PuzzleConfig defaultConfig = GetProperPuzzleForPlayerProgress(null);
            if (defaultConfig != null)
            {
                player.currentPuzzle = defaultConfig.id;
            }
        }

        return player.currentPuzzle;
    }

    public void SetCurrentPuzzleId(string puzzleId)
    {
        player.currentPuzzle = puzzleId;
    }

    public bool HasPuzzle(string puzzleId)
    {
        return player.piecesIndexesPerPuzzle.ContainsKey(puzzleId);
    }

    public PuzzleConfig GetProperPuzzleForPlayerProgress(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        PuzzleConfig puzzleConfig = PuzzleConfig.GetNextPuzzleConfig(machineId);

        return puzzleConfig;
    }

    public bool IsAnyPuzzlePieceUnlocked()
    {
        return player.piecesIndexesPerPuzzle.Count > 0;
    }

    public int GetPuzzleUnlockedPiecesAmount(string puzzleId)
    {
        if (!player.piecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return 0;
        }

        return player.piecesIndexesPerPuzzle[puzzleId].Count;
    }

    public int GetAllPuzzlePiecesUnlockedAmount()
    {
        int count = 0;

        foreach (var puzzleId in player.piecesIndexesPerPuzzle.Keys)
        {
            count += GetPuzzleUnlockedPiecesAmount(puzzleId);
        }

        return count;
    }

    public int GetPuzzleUnseenPiecesAmount(string puzzleId)
    {
        if (!player.unseenPiecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return 0;
        }

        return player.unseenPiecesIndexesPerPuzzle[puzzleId].Count;
    }

    /// <summary>
    /// Pieces owned and already shown to the player: 5 unlocked with 2 unseen gives 3.
    /// </summary>
    public int GetPuzzleDiscoveredPiecesAmount(string puzzleId)
    {
        int unlocked = GetPuzzleUnlockedPiecesAmount(puzzleId);
        int unseen = GetPuzzleUnseenPiecesAmount(puzzleId);

        return unlocked - unseen;
    }

    /// <summary>
    /// An unstarted puzzle can always receive a piece. A started one needs its config to exist, and
    /// is full once it owns amountOfPieces indexes.
    /// </summary>
    public bool IsAbleToReceivePuzzlePieceInPuzzle(string puzzleId)
    {
        if (!player.piecesIndexesPerPuzzle.ContainsKey(puzzleId))
        {
            return true;
        }

        PuzzleConfig config = PuzzleConfig.GetPuzzleById(puzzleId);

        return player.piecesIndexesPerPuzzle[puzzleId].Count < config.amountOfPieces;
    }

    public bool IsAbleToReceivePuzzlePieceInTheMachine(string machineId = null)
    {
        return GetProperPuzzleForPlayerProgress(machineId) != null;
    }

    /// <summary>
    /// An empty puzzle list leaves the result true.
    /// </summary>
    public bool AreAllPuzzleCompletedForMachine(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        bool areAllCompleted = true;

        foreach (PuzzleConfig puzzle in PuzzleConfig.GetPuzzlesPerMachine(machineId))
        {
            areAllCompleted = areAllCompleted && IsPuzzleCompleted(puzzle.id);
        }

        return areAllCompleted;
    }

    public bool HasReceivedAnyAchievement()
    {
        return player.hasReceivedAnyAchievement;
    }

    public void SetAchievementReceivedFlag(bool received = true)
    {
        player.hasReceivedAnyAchievement = received;
    }

    public void SetMachineUnlockedNotificationSeen(String machineId)
    {
        if (!IsMachineUnlockedNotificationSeen(machineId))
        {
            player.machineUnlockedSeenNotifications.Add(machineId);
        }
    }

    /// <summary>
    /// When the list is empty it is first seeded with MACHINE_0001, so the starting machine always
    /// counts as seen. This getter mutates the profile but does not save it.
    /// </summary>
    public bool IsMachineUnlockedNotificationSeen(String machineId)
    {
        if(player.machineUnlockedSeenNotifications.Count == 0)
        {
            String initialMachine = "MACHINE_0001";
            if (!player.machineUnlockedSeenNotifications.Contains(initialMachine))
            {
                player.machineUnlockedSeenNotifications.Add(initialMachine);
            }
        }

        return player.machineUnlockedSeenNotifications.IndexOf(machineId) != -1;
    }
    public void SetMachineUnlockedPrizeRedeemed(String machineId)
    {
        if (!IsMachineUnlockedPrizeRedeemed(machineId))
        {
            player.machineUnlockedPrizeRedeemed.Add(machineId);
        }
    }

    /// <summary>
    /// Same seeding as the notification list: MACHINE_0001 counts as redeemed once the list is
    /// first read while empty.
    /// </summary>
    public bool IsMachineUnlockedPrizeRedeemed(String machineId)
    {
        if (player.machineUnlockedPrizeRedeemed.Count == 0)
        {
            String initialMachine = "MACHINE_0001";
            if (!player.machineUnlockedPrizeRedeemed.Contains(initialMachine))
            {
                player.machineUnlockedPrizeRedeemed.Add(initialMachine);
            }
        }

        return player.machineUnlockedPrizeRedeemed.IndexOf(machineId) != -1;
    }

    /// <summary>
    /// Coins are granted and saved through GrantCoins, and then the toy's next free-coin time is
    /// set to now plus toy.timeToGetFreeCoins.
    /// </summary>
    public void GrantFreeCoinsPerToy(Toy toy)
    {
        GrantCoins(toy.freeCoins);

        player.timeToGetCoinsPerToy[toy.id] = UnbiasedTime.Instance.Now().AddSeconds(toy.timeToGetFreeCoins);
    }

    /// <summary>
    /// Picks the soonest timer still in the future. Timers with A due in 30 s, B in 10 s and C 5 s
    /// ago return B's time, and DateTime.MaxValue means no timer is pending.
    /// </summary>
    public DateTime GetNextTimerWihtFreeCoins()
    {
        DateTime now = UnbiasedTime.Instance.Now();
        double smallerTime = double.MaxValue;
        string timeKey = string.Empty;

        foreach (KeyValuePair<string, DateTime> item in player.timeToGetCoinsPerToy)
        {
            DateTime timeToGrantCoins = item.Value;
            double differenceInSeconds = (timeToGrantCoins - now).TotalSeconds;

            if (differenceInSeconds > 0 && differenceInSeconds < smallerTime)
            {
                smallerTime = differenceInSeconds;
                timeKey = item.Key;
            }
        }

        if (timeKey == string.Empty)
            return DateTime.MaxValue;

        return player.timeToGetCoinsPerToy[timeKey];
    }

    /// <summary>
    /// A toy qualifies only when it has positive freeCoins and a recorded timer that has elapsed; a
    /// toy with no timer entry never qualifies.
    /// </summary>
    public bool ToyHasFreeCoins(Toy toy)
    {
        if (toy.freeCoins <= 0)
            return false;
        
        if (player.timeToGetCoinsPerToy.ContainsKey(toy.id))
        {
            return (player.timeToGetCoinsPerToy[toy.id] - UnbiasedTime.Instance.Now()).TotalSeconds <= 0;
        }

        return false;
    }
    
    /// <summary>
    /// Out-of-range indexes return null instead of throwing, the same result as an empty slot.
    /// </summary>
    public PlayerSlotContains GetSlotContent(int index)
    {
        if (player.elementsInSlot.Count > index)
        {
            return player.elementsInSlot[index] != null ? player.elementsInSlot[index] : null;
        }
        return null;
    }

    /// <summary>
    /// List.GetRange throws unless elementsInSlot holds at least SlotIndex.MAX entries.
    /// </summary>
    public List<PlayerSlotContains> GetAllSlots()
    {
        return player.elementsInSlot.GetRange(0, (int)SlotIndex.MAX);
    }

    /// <summary>
    /// Not persisted; it is filled lazily from the player's current machine, so browsing another
    /// machine does not move the player.
    /// </summary>
    String currentMachineToDisplay = null;
    public String GetCurrentMachineToDisplay()
    {
        //`currentMachineToDisplay` var is used to store the current machine we're shopping because we dont want to change
        //  current machine of a player when visiting an other machine in the shop.
        if (String.IsNullOrEmpty(currentMachineToDisplay))
        {
            currentMachineToDisplay = GetCurrentMachine();
        }

        return currentMachineToDisplay;
    }

    public void SetCurrentMachineToDisplay(String machineId)
    {
        currentMachineToDisplay = machineId;
    }

    public String GetCurrentMachine()
    {
        return player.currentMachine;
    }

    /// <summary>
    /// The first visit to a machine, one with no recorded last reset, schedules its reset timer and
    /// saves before the current machine changes.
    /// </summary>
    public void SetCurrentMachine(String machineId)
    {
        if(!HasTimeOfLastReset(machineId))
        {
            AddMachineResets(true, machineId);
        }

        player.currentMachine = machineId;
    }

    public string GetCurrentHatId()
    {
        return player.currentHat;
    }

    public Hat GetCurrentHatDefinition()
    {
        return Singleton<HatManager>.Instance.GetHat(player.currentHat);
    }

    public bool SetCurrentHat(string hatId)
    {
        if (player.currentHat == hatId)
            return false;

        player.currentHat = hatId;
        SavePlayer();

        return true;
    }

    /// <summary>
    /// Three cases. After the tutorial, a machine with no saved content gets an empty list plus a
    /// new entity flagged IsSpawnContent, and the method returns null, so callers must handle null.
    /// During the tutorial the legacy itemsInTheMachine list seeds the entry. Otherwise the stored
    /// floats are rebuilt into positions and rotations.
    /// </summary>
    public List<ItemData> GetItemsInTheMachine()
    {
        if (IsTutorialDone() && !player.itemsInTheMachineByMachine.ContainsKey(player.currentMachine))
        {
            player.itemsInTheMachineByMachine.Add(player.currentMachine, new List<ItemPlayerData>());
            Entitas.Contexts.sharedInstance.game.CreateEntity().IsSpawnContent(true);
            return null;
        }

        if (!IsTutorialDone() && !player.itemsInTheMachineByMachine.ContainsKey(player.currentMachine))
        {
            player.itemsInTheMachineByMachine.Add(player.currentMachine, player.itemsInTheMachine);
        }

        List < ItemPlayerData > itemsInTheMachine = player.itemsInTheMachineByMachine[player.currentMachine];
        List<ItemData> result = new List<ItemData>();

        foreach (var item in itemsInTheMachine)
        {
            ItemData itemData = new ItemData();
            itemData.dataId = item.dataId;
            itemData.itemType = item.itemType;
            itemData.position = new Vector3();
            itemData.rotation = new Quaternion();

            itemData.position.x = item.positionX;
            itemData.position.y = item.positionY;
            itemData.position.z = item.positionZ;

            itemData.rotation.w = item.quaternionW;
            itemData.rotation.x = item.quaternionX;
            itemData.rotation.y = item.quaternionY;
            itemData.rotation.z = item.quaternionZ;

            result.Add(itemData);
        }

        return result;
    }

    /// <summary>
    /// Runs only in MainScene. It snapshots the items from ItemsHelper into flat floats and
    /// replaces the current machine's entry. PreparePlayerToSave calls it when SaveEntitasThings is
    /// true.
    /// </summary>
    public void SetItemsInTheMachine()
    {
        String sceneName = SceneManager.GetActiveScene().name;
        if (sceneName != "MainScene")
        {
            return;
        }

        List<ItemPlayerData> items = new List<ItemPlayerData>();

        foreach (var itemData in ItemsHelper.GetItems())
        {
            ItemPlayerData itemPlayerData = new ItemPlayerData();

            itemPlayerData.dataId = itemData.dataId;
            itemPlayerData.itemType = itemData.itemType;
            itemPlayerData.positionX = itemData.position.x;
            itemPlayerData.positionY = itemData.position.y;
            itemPlayerData.positionZ = itemData.position.z;
            itemPlayerData.quaternionW = itemData.rotation.w;
            itemPlayerData.quaternionX = itemData.rotation.x;
            itemPlayerData.quaternionY = itemData.rotation.y;
            itemPlayerData.quaternionZ = itemData.rotation.z;

            items.Add(itemPlayerData);
        }

        if (player.itemsInTheMachineByMachine == null || player.itemsInTheMachineByMachine.Count == 0 || !player.itemsInTheMachineByMachine.ContainsKey(player.currentMachine))
        {
            player.itemsInTheMachineByMachine.Add(player.currentMachine, items);
        }
        else
        {
            player.itemsInTheMachineByMachine[player.currentMachine] = items;
        }
    }

    /// <summary>
    /// Setting the slot to null also drops any boosts that were applied to it.
    /// </summary>
    public void FreeSlot(int index)
    {
        player.elementsInSlot[index] = null;
        SavePlayer();
    }

    public List<string> GetcollectedToys()
    {
        return player.collectedToys;
    }

    /// <summary>
    /// Keeps only the collected toys that belong to the machine, in the order of the machine's toy
    /// list.
    /// </summary>
    public List<string> GetcollectedToys(string machine)
    {
        List<Toy> toys = Toy.GetAllToysPerMachine(machine);

        List<string> toysCollectedsPerMachine = new List<string>();

        for (int i = 0, size = toys.Count; i < size; ++i)
        {
            Toy toy = toys[i];

            if (player.collectedToys.IndexOf(toy.id) != -1)
            {
                toysCollectedsPerMachine.Add(toy.id);
            }
        }

        return toysCollectedsPerMachine;
    }

    /// <summary>
    /// Fraction of the timer still left: with time 600 and a finish 150 s from now this gives 0.25,
    /// and it goes negative once the finish has passed. Because the division is done in float, a
    /// time of 0 gives infinity or NaN instead of throwing. An empty slot returns -1.
    /// </summary>
    public float PercentageTimeLeft(int index, int time)
    {
        if (player.elementsInSlot[index] == null)
            return -1;

        var timeLeft = (float)(player.elementsInSlot[index].time - UnbiasedTime.Instance.Now()).TotalSeconds / time;

        return timeLeft;
    }

    /// <summary>
    /// A negative amount spends coins. With grantCoinsToPlayer false the balance is left unchanged
    /// and the event reports old = current − amount: coins 100 and amount 20 raise (100, 80, true),
    /// so listeners show a gain already counted. The profile is saved even when nothing changed.
    /// </summary>
    private void GrantCoins(int amount, bool grantCoinsToPlayer = true, bool informCoins = true, bool enableSound = true)
    {
        int oldAmount = player.coins;
        if (grantCoinsToPlayer)
        {
            player.coins += amount;
        }
        else
        { 
            oldAmount -= amount; // Just to show in event.
        }

        if (OnChangeCoins != null && informCoins)
        {
            OnChangeCoins(player.coins, oldAmount, amount > 0, enableSound);
        }

        SavePlayer();
    }

    /// <summary>
    /// Mirrors GrantCoins for premium currency, including the adjusted old amount when nothing is
    /// granted.
    /// </summary>
    private void GrantGems(int amount, bool grantGemsToPlayer = true, bool informGems = true, bool enableSound = true)
    {
        int oldAmount = player.premiumCurrency;
        
        if (grantGemsToPlayer)
        {
            player.premiumCurrency += amount;
        }
        else
        { 
            oldAmount -= amount; // Just to show it in the event.
        }

        if (OnChangePremiumCurrency != null && informGems)
        {
            OnChangePremiumCurrency(player.premiumCurrency, oldAmount, enableSound);
        }

        SavePlayer();
    }

    /// <summary>
    /// Requires a positive amount the balance covers: 50 coins can spend 50 but not 51, and 0 or
    /// negative amounts are rejected.
    /// </summary>
    public bool SpendCoins(int amount)
    {
        if (player.coins >= amount && amount > 0)
        {
            GrantCoins(-amount);

            return true;
        }

        return false;
    }

    public bool SpendGems(int amount)
    {
        if (player.premiumCurrency >= amount && amount > 0)
        {
            GrantGems(-amount);

            return true;
        }

        return false;
    }

    /// <summary>
    /// An unknown currency fails. There is no positivity check, so 0 succeeds. controlEventOutside
    /// skips the event so the caller can raise it later through TriggerOnChangeInGameCurrency.
    /// </summary>
    public bool SpendInGameCurrency(string currency, int amount, bool controlEventOutside = false)
    {
        if (!player.inGameCurrency.ContainsKey(currency))
        {
            return false;
        }

        int oldamount = GetInGameCurrencyAmount(currency);

        if (oldamount >= amount)
        {
            player.inGameCurrency[currency] -= amount;

            if (!controlEventOutside)
            {
                TriggerOnChangeInGameCurrency(currency);
            }

            SavePlayer();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Both amount arguments are filled with the current balance.
    /// </summary>
    public void TriggerOnChangeInGameCurrency(string currency)
    {
        if (OnChangeInGameCurrency != null)
        {
            var coins = GetInGameCurrencyAmount(currency);
            var premiumCoins = player.inGameCurrency[currency];

            OnChangeInGameCurrency(currency, coins, premiumCoins);
        }
    }

    public int GetInGameCurrencyAmount(string currency)
    {
        if (!player.inGameCurrency.ContainsKey(currency))
        {
            return 0;
        }

        return player.inGameCurrency[currency];
    }

    /// <summary>
    /// Grants of the three boost currencies set a PlayerPrefs flag per currency. The maximum
    /// argument is replaced by the configured maximum, which caps the total only when above zero:
    /// old 8 plus 5 with a maximum of 10 stores 10 and raises (currency, 8, 10).
    /// </summary>
    public void GiveInGameCurrency(string currency, int amount, int maximum = 0)
    {
        Debug.Log("HERE: " + currency);
        if(currency == "boost_speedup" ||
            currency == "boost_doublereward" ||
            currency == "boost_guaranteedtoy")
        {
            PlayerPrefs.SetInt("TutorialArrow_" + currency, 1);
        }

        if (!player.inGameCurrency.ContainsKey(currency))
        {
            player.inGameCurrency.Add(currency, 0);
        }

        int oldAmount = player.inGameCurrency[currency];

        player.inGameCurrency[currency] += amount;

        maximum = Currency.GetCurrencyMaximum(currency);
        if (maximum > 0 && oldAmount + amount > maximum)
        {
            player.inGameCurrency[currency] = maximum;
        }

        if (OnChangeInGameCurrency != null)
        {
            OnChangeInGameCurrency(currency, oldAmount, player.inGameCurrency[currency]);
        }

        SavePlayer();
    }

    public int GetCoins()
    {
        return player.coins;
    }

    public int GetPremiumCurrency()
    {
        return player.premiumCurrency;
    }


    /// <summary>
    /// Unknown product ids are ignored. The given type is checked in order as coins, gems, an
    /// in-game currency, and otherwise a reward id for RewardManager; REWARD_LIMITED_SALE also
    /// records that the limited offer was bought.
    /// </summary>
    public void GiveStoreItemToPlayer(string productId)
    {
        IAP iap = Singleton<DAO>.Instance.data.Store.IAP.FirstOrDefault(x => x.id == productId);

        if(iap == null)
        {
            return;
        }

        if (iap.givenType == Currencies.COIN.ToString())
        {
            GrantCoins(iap.givenAmount);
        }
        else if (iap.givenType == Currencies.GEM.ToString())
        {
            GrantGems(iap.givenAmount);
        }
        else if (Currency.GetAllInGameCurrencies().Contains(iap.givenType))
        {
            GiveInGameCurrency(iap.givenType, iap.givenAmount);
        }
        else
        {
            Singleton<RewardManager>.Instance.RewardPlayer(iap.givenType);

            if (iap.givenType == "REWARD_LIMITED_SALE")
            {
                player.buyLimitedOffer = true;

                SavePlayer();
            }
        }
    }

    /// <summary>
    /// Only gem charges are checked; any other charge type returns false.
    /// </summary>
    public bool HasCurrency(IAP item)
    {
        if(item.chargesType == Currencies.GEM.ToString())
        {
            return item.chargesAmount <= GetPremiumCurrency();
        }

        return false;
    }


    /// <summary>
    /// Gems are taken and coins are granted through two calls, each raising its event and saving,
    /// followed by one more save.
    /// </summary>
    public bool BuyCoins(IAP item)
    {
        if (HasCurrency(item))
        {
            GrantGems(-item.chargesAmount);
            GrantCoins(item.givenAmount);

            SavePlayer();

            return true;
        }

        return false;
    }

    public int GetSpawnedAdsAmount()
    {
        return player.spawnedAdsAmount;
    }

    public void AddSpawnedAdsAmount()
    {
        player.spawnedAdsAmount++;
    }

    public DateTime GetTimeOfLastFlyingAdSeen()
    {
        return player.timeOfLastFlyingAdSeen;
    }

    public bool IsFlyingAdSeenSometimeBefore()
    {
        return GetTimeOfLastFlyingAdSeen() > DateTime.MinValue;
    }

    public void SetTimeOfLastFlyingAdSeen()
    {
        player.timeOfLastFlyingAdSeen = UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// Scheduled reset times of every machine, latest first; machine ids are dropped.
    /// </summary>
    public List<DateTime> CalculateAllMachineResets()
    {
        return player.timeOfMachineReset.OrderByDescending(x => x.Value).Select(x => x.Value).ToList();
    }

    // PER MACHINE =================================================================================================
    private void CheckCurrentMachineResets(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        if (!player.currentMachineResetsByMachine.ContainsKey(machineId))
        {
            player.currentMachineResetsByMachine.Add(machineId, player.currentMachineResets);
        }
    }

    /// <summary>
    /// Seeds the machine's last-reset time from the older global value the same way.
    /// </summary>
    private void CheckTimeOfLastReset(string machineId = null)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        if (!player.timeOfLastResetByMachine.ContainsKey(machineId))
        {
            player.timeOfLastResetByMachine.Add(machineId, player.timeOfLastReset);
        }
    }

    public int GetCurrentMachineResets(string machineId = null)
    {
        CheckCurrentMachineResets(machineId);

        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        return player.currentMachineResetsByMachine[machineId];
    }

    /// <summary>
    /// Increments the machine's reset count and schedules its next reset from the ResetContentTime
    /// entry for the number of toys collected there, so a secondsForReset of 3600 sets it to now
    /// plus one hour. The last reset is recorded as now.
    /// </summary>
    public void AddMachineResets(bool savePlayerImmediately = true, string machineId = null)
    {
        CheckCurrentMachineResets(machineId);

        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        player.currentMachineResetsByMachine[machineId]++;

        CheckTimeOfLastReset(machineId);

        int amountOfCollectedToys = GetcollectedToys(machineId).Count;

        ResetContentTime resetContentTime = ResetContentTime.GetByToysAmount(machineId, amountOfCollectedToys);

        if (!player.timeOfMachineReset.ContainsKey(machineId))
        {
            player.timeOfMachineReset.Add(machineId, UnbiasedTime.Instance.Now().AddSeconds(resetContentTime.secondsForReset));
        }

        player.timeOfMachineReset[machineId] = UnbiasedTime.Instance.Now().AddSeconds(resetContentTime.secondsForReset);
        player.timeOfLastResetByMachine[machineId] = UnbiasedTime.Instance.Now();

        if (savePlayerImmediately)
        {
            SavePlayer();
        }
    }

    /// <summary>
    /// DateTime.MinValue means the machine has never been reset; the seeded legacy value can be
    /// MinValue.
    /// </summary>
    public bool HasTimeOfLastReset(string machineId = null)
    {
        CheckTimeOfLastReset(machineId);

        return GetTimeOfLastReset(machineId) != DateTime.MinValue;
    }

    public DateTime GetTimeOfLastReset(string machineId = null)
    {
        CheckTimeOfLastReset(machineId);

        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        return player.timeOfLastResetByMachine[machineId];
    }


    /// <summary>
    /// Lazily schedules a reset and saves when the machine has none yet, so this read can write the
    /// profile.
    /// </summary>
    public DateTime GetTImeToResetMachine(string machineId)
    {
        if (String.IsNullOrEmpty(machineId))
        {
            machineId = GetCurrentMachine();
        }

        if (!player.timeOfMachineReset.ContainsKey(machineId))
        {
            int amountOfCollectedToys = GetcollectedToys(machineId).Count;

            ResetContentTime resetContentTime = ResetContentTime.GetByToysAmount(machineId, amountOfCollectedToys);
            
            if (!player.timeOfMachineReset.ContainsKey(machineId))
            {
                player.timeOfMachineReset.Add(machineId, UnbiasedTime.Instance.Now().AddSeconds(resetContentTime.secondsForReset));
            }
            
            SavePlayer();
        }

        return player.timeOfMachineReset[machineId];    
    }

    // PER MACHINE -------------------------------------------------------------------------------------------------

    public bool GiveCoins(int amount, bool grantCoins = true, bool informCoins = true, bool enableSound = true)
    {
        // Only positive amounts go through; zero or negative amounts return false with no event
        // and no save.
        if(amount > 0)
        {
            GrantCoins(amount, grantCoins, informCoins, enableSound);

            return true;
        }

        return false;
    }

    public bool GiveGems(int amount, bool grantGems = true, bool informGems = true, bool enableSound = true)
    {
        if (amount > 0)
        {
            GrantGems(amount, grantGems, informGems, enableSound);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Currencies other than COIN and GEM are not checked and always count as affordable.
    /// </summary>
    public bool HasEnoughCurrency(string currencyId, int amount)
    {
        switch (currencyId)
        {
            case "COIN":
                return GetCoins() >= amount;
            case "GEM":
                return GetPremiumCurrency() >= amount;
            default:
                return true;
        }
    }

    /// <summary>
    /// There is no balance check here, so charging 30 COIN against 20 leaves -10; other currency
    /// ids are ignored.
    /// </summary>
    public void ChargeCurrency(string currencyId, int amount)
    {
        switch (currencyId)
        {
            case "COIN":
                GrantCoins(-amount);
                break;
            case "GEM":
                GrantGems(-amount);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// eggsOpened is reset with the pain point, while eggsOpenedAllTime never is. Nothing is saved
    /// here.
    /// </summary>
    public void IncrementEggsOpened()
    {
        player.eggsOpenedAllTime++;
        player.eggsOpened++;
    }

    public int GetAllEggsOpened()
    {
        return player.eggsOpenedAllTime;
    }

    /// <summary>
    /// Besides reading the state, repairs a profile whose done flag is set while its step is behind
    /// FINISH.
    /// </summary>
    public bool IsTutorialDone()
    {
        if (player.tutorialDone && player.tutorialStep < (int)GameTutorial.FINISH)
        {
            player.tutorialStep = (int)GameTutorial.FINISH;
        }

        return player.tutorialStep == (int)GameTutorial.FINISH || player.tutorialDone;
    }

    /// <summary>
    /// True when the current machine is empty and the post-tutorial free reset has not been
    /// redeemed; in that case one free reset is granted if the player has none.
    /// </summary>
    public bool IsTutorialReadyForMachineCleaned()
    {
        List<ItemData> content = ItemsHelper.GetItems();

        bool result = content != null && content.Count == 0 && !player.freeResetRedeemed;

        if (result && GetFreeResetsAmount() == 0)
        {
            Singleton<PlayerManager>.Instance.GrantFreeReset();
        }

        return result;
    }

    public void GrantFreeReset(int amount = 1)
    {
        player.freeResetsEarned += amount;
    }

    public int GetFreeResetsAmount() { return player.freeResetsEarned; }

    public void AdvanceTutorialStep()
    {
        player.tutorialStep++;
    }

    /// <summary>
    /// freeResetsEarned has no lower bound here, so repeated calls with true can take it below
    /// zero.
    /// </summary>
    public void SetFreeResetRedeemed(bool redeemed)
    {
        if (redeemed) player.freeResetsEarned--; // This is necessary because when the free reset is earned, the time is also decremented automatically.
                                                 //  but when the free reset post tutorial is made, the time is not recurring, so it has to be reset
                                                 //  manually to keep things going :)

        player.freeResetRedeemed = redeemed;
    }

    public void SetTutorialStep(int step)
    {
        player.tutorialStep = step;
    }

    public int GetTutorialStep()
    {
        return player.tutorialStep;
    }

    /// <summary>
    /// Marks the tutorial finished, notifies listeners, records it in PlayerPrefs and rolls new
    /// daily tasks. The profile itself is not saved here.
    /// </summary>
    public void TutorialDone()
    {
        player.tutorialDone = true;
        player.tutorialStep = (int)GameTutorial.FINISH;

        if (OnTutorialDone != null)
        {
            OnTutorialDone();
        }

        SaveTutorialDoneInPlayerPrefs();
        ResetDailyTasks();
    }

	public void SaveTutorialDoneInPlayerPrefs()
	{
        // Written only once; later calls leave the existing key untouched.
        if (!PlayerPrefs.HasKey("isTutorialFinished"))
        {
            // Save if tutorial was finished. this is going to be used for random challenges.
            PlayerPrefs.SetInt("isTutorialFinished", 1);
        }
	}

    /// <summary>
    /// Shows the prompt when the number of collected toys is a multiple of the configured value:
    /// with 5, counts of 0, 5 and 10 qualify. A value of 0 would throw DivideByZeroException.
    /// </summary>
    public bool ShowRateUs()
    {
        if (player.ratedUs)
            return false;

        var toysOnRateUsSpam = int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "spam_rate_us_message").value);

        return GetcollectedToys().Count % toysOnRateUsSpam == 0;
    }

    /// <summary>
    /// Runs only while the StarterPackPerToys key is absent and the player holds 16 to 50 toys,
    /// both ends included.
    /// </summary>
    public void ShowStarterPack()
    {
        if(!PlayerPrefs.HasKey("StarterPackPerToys"))
        {
            if(GetcollectedToys().Count >= 16 &&
                GetcollectedToys().Count <= 50)
            {
                Singleton<PlayerManager>.Instance.DebugAddSecondsToDebugTime(24 * 60 * 60);
                Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
            }
        }
    }

    public void MarkProfileThatRatedUs()
    {
        player.ratedUs = true;

        Singleton<PlayerManager>.Instance.SavePlayer();
    }

    public List<string> GetUsedPasscodes()
    {
        return player.passcodesEarned;
    }

    public void AddUsedPasscode(string passcode)
    {
        player.passcodesEarned.Add(passcode);
    }

    public void AddPlayTime(double seconds)
    {
        player.playTimeInSeconds += seconds;
    }

    public TimeSpan GetPlayTime()
    {
        return TimeSpan.FromSeconds(player.playTimeInSeconds);
    }

    /// <summary>
    /// Converts the last JSON seen by a save or a decrypt, which can differ from the in-memory
    /// profile.
    /// </summary>
    public byte[] GetByteArrayProgress()
    {
        return Utils.GetBytes(json);
    }

    /// <summary>
    /// Counters are reset to a new PlayerData's defaults, claim state is cleared and four random
    /// tasks are assigned before listeners are told.
    /// </summary>
    public void ResetDailyTasks()
    {
        player.dailyTasks = new PlayerData().dailyTasks;
        player.dailyTaskDone.Clear();

        player.dailyTasksAssigned.Clear();

        player.dailyTasksAssigned = Singleton<DailyTaskManager>.Instance.GetRandomDailyTasks(4);

        if (OnResetDailyTasks != null)
        {
            OnResetDailyTasks();
        }
    }

    /// <summary>
    /// Same reset as ResetDailyTasks, without raising OnResetDailyTasks.
    /// </summary>
    public void ResetDailyTasksAtTimer()
    {
        player.dailyTasks = new PlayerData().dailyTasks;
        player.dailyTaskDone.Clear();

        player.dailyTasksAssigned.Clear();

        player.dailyTasksAssigned = Singleton<DailyTaskManager>.Instance.GetRandomDailyTasks(4);
    }

    private List<Task> GetTaskByType(string type)
    {
        List<Task> tasks = new List<Task>();
        
        foreach (var task in player.dailyTasksAssigned)
        {
            if (type == task.Value.taskType)
            {
                tasks.Add(task.Value);
            }
        }

        return tasks;
    }

    private Task GetTaskById(string id)
    {
        return player.dailyTasksAssigned[id];
    }

    /// <summary>
    /// Daily tasks count only after the tutorial: GRAB_EGG also needs at least 3 grab attempts, and
    /// every other type needs at least 2 eggs opened.
    /// </summary>
    private bool IsTutorialFinishedHackyCheck(string taskType)
    {
        if (taskType == "GRAB_EGG")
        {
            return IsTutorialDone() && player.grabAttemptsAllTime >= 3;
        }

        return IsTutorialDone() && player.eggsOpenedAllTime >= 2;
    }

    /// <summary>
    /// Each task type has one counter, and -1 marks it completed so that it stops counting. With
    /// GRAB_EGG at 2, taskAmount 3 and increase 1, the counter reaches 3, is set to -1, the task is
    /// stored as done but unclaimed and COMPLETED_TASK is incremented recursively. The progress
    /// event fires for tasks visited while no completion event has fired in this call.
    /// </summary>
    public void IncreaseDailyTaskWithType(string taskType, int increase = 1)
    {
        // HACKY: special increment for chest task
        if (taskType == "GRAB_EGG")
        {
            // Grab attempts are counted before the tutorial gate, so attempts made before the gate
            // opens still count toward its threshold.
            player.grabAttemptsAllTime += increase;
        }

        if (!IsTutorialFinishedHackyCheck(taskType))
        {
            return;
        }

        List<Task> tasksAssigned = GetTaskByType(taskType);


        if (player.dailyTasks.ContainsKey(taskType) && player.dailyTasks[taskType] != -1 && tasksAssigned.Count > 0)
        {
            bool updated = false;
            player.dailyTasks[taskType] += increase;

            foreach (var task in tasksAssigned)
            {
                if (player.dailyTasksAssigned.Keys.Contains(task.id) && CheckDailyTask(taskType, player.dailyTasksAssigned[task.id]))
                {
                    player.dailyTasks[taskType] = -1;
                    player.dailyTaskDone[player.dailyTasksAssigned[task.id].id] = false;

                    if (OnCompletedDailyTask != null)
                    {
                        OnCompletedDailyTask(task.id);
                        updated = true;
                    }

                    // prevents incrementing complete task if current completed task is that
                    if (taskType != "COMPLETED_TASK")
                    {
                        IncreaseDailyTaskWithType("COMPLETED_TASK", 1);
                    }
                }

                if (!updated)
                {
                    //Daily task event when a category is increased.
                    if (OnDailyTaskIncreased != null)
                    {
                        OnDailyTaskIncreased(task.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// dailyTaskDone holds false for a task that is completed but unclaimed and true once it is
    /// claimed; a missing key means not completed. This returns true only for completed, unclaimed
    /// tasks.
    /// </summary>
    public bool IsTaskComplete(string key)
    {
        if (player.dailyTaskDone.ContainsKey(key))
        {
            return !player.dailyTaskDone[key];
        }

        return false;
    }

    public void MarkTaskAsClaimed(string key)
    {
        if (player.dailyTaskDone.ContainsKey(key))
        {
            player.dailyTaskDone[key] = true;
            SavePlayer();
        }
    }

    /// <summary>
    /// True once at least three tasks have been claimed.
    /// </summary>
    public bool IsAbleToClaimRewardForAllTasks()
    {
        return player.dailyTaskDone.Where(x => x.Value == true).Count() >= 3;
    }

    public bool IsTaskClaimed(string key)
    {
        if (player.dailyTaskDone.ContainsKey(key))
        {
            return player.dailyTaskDone[key];
        }

        return false;
    }

    /// <summary>
    /// A counter of -1 means the task was already completed, so it no longer counts as reaching the
    /// target.
    /// </summary>
    public bool CheckDailyTask(string task, Task taskConfig)
    {
        if (player.dailyTasks.ContainsKey(task))
        {
            if (player.dailyTasks[task] == -1)
                return false;

            return player.dailyTasks[task] >= taskConfig.taskAmount;
        }

        return false;
    }

    public Task GetTaskFromAssigned(string taskId)
    {

        if (player.dailyTasksAssigned.ContainsKey(taskId))
        {
            return player.dailyTasksAssigned[taskId];
        }

        return null;
    }

    /// <summary>
    /// Returns the last COMPLETED_TASK in dictionary enumeration order, or null when none is
    /// assigned.
    /// </summary>
    public Task ReturnCompletedAllTask()
    {
        Task returnedTask = null;

        foreach (KeyValuePair<string, Task> task in player.dailyTasksAssigned)
        {
            if (task.Value.taskType == "COMPLETED_TASK")
            {
                returnedTask = task.Value;
            }
        }

        return returnedTask;
    }

    public Dictionary<string, List<ItemPlayerData>> GetMachinesContent()
    {
        return player.itemsInTheMachineByMachine;
    }

    public Dictionary<string, Task> GetDailyTasksAssigned()
    {
        return player.dailyTasksAssigned;
    }

    public Dictionary<string, int> GetDailyTasks()
    {
        return player.dailyTasks;
    }

    /// <summary>
    /// An unknown machine id, or a time-limited machine outside its window (for example one whose
    /// end time has passed), sends the player back to MACHINE_0001.
    /// </summary>
    private void EnsureTimeLimitedMachine()
    {
        Machine machine = Machine.GetMachineById(GetCurrentMachine());

        if (machine == null)
        {
            // Rare case when machine is not found. Just redirect tot machine 1, that is never going to be deleted.
            player.currentMachine = "MACHINE_0001";
            machine = Machine.GetMachineById(GetCurrentMachine());
        }

        if (machine.isTimeLimited)
        {
            DateTime startDate = machine.timeLimitedStartParsed;
            DateTime endDate = machine.timeLimitedEndParsed;

            if (endDate <= UnbiasedTime.Instance.Now())
            {
                player.currentMachine = "MACHINE_0001";
            }

            if (UnbiasedTime.Instance.Now() < startDate)
            {
                player.currentMachine = "MACHINE_0001";
            }
        }
    }

    /// <summary>
    /// The next reset falls at 00:00 of the following day by the unbiased clock: 15:40 on day D
    /// schedules 00:00 on day D+1.
    /// </summary>
    public void EnsureDailyTasks(bool force = false)
    {
        if ((player.timeToResetDailyTasks - UnbiasedTime.Instance.Now()).TotalSeconds < 0 || force)
        {
            DateTime now = UnbiasedTime.Instance.Now().AddDays(1);
            player.timeToResetDailyTasks = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);

            ResetDailyTasks();
        }
    }

    /// <summary>
    /// Rolls a passed timer forward to the next midnight without resetting the tasks themselves.
    /// </summary>
    public DateTime GetTimeToResetDailyTask()
    {
        if ((player.timeToResetDailyTasks - UnbiasedTime.Instance.Now()).TotalSeconds <= 0)
        {
            DateTime now = UnbiasedTime.Instance.Now().AddDays(1);
            player.timeToResetDailyTasks = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
        }

        return player.timeToResetDailyTasks;
    }
    /// <summary>
    /// Runs only when the spin timer was never set (MinValue) or force is true; a timer that has
    /// passed is not checked here.
    /// </summary>
    public void EnsureDailySpins(bool force = false)
    {
        if (player.timeToResetDailySpin == DateTime.MinValue || force)
        {
            DateTime now = UnbiasedTime.Instance.Now().AddDays(1);
            player.timeToResetDailySpin = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);

            ResetDailySpins();
        }
    }
    public void AddDailySpinDoneToday()
    {
        player.dailySpinsDoneToday += 1;
        player.dailySpinsDoneInALifetime += 1;

        SavePlayer();
    }

    public int GetDailySpinsDoneToday()
    {
        return player.dailySpinsDoneToday;
    }
    public int GetDailySpinsDoneInALifetime()
    {
        return player.dailySpinsDoneInALifetime;
    }

    public void ResetDailySpins()
    {
        player.dailySpinsDoneToday = 0;
    }

    public DateTime GetTimeToResetDailySpins()
    {
        return player.timeToResetDailySpin;
    }

    /// <summary>
    /// Goes negative once the reset time has passed.
    /// </summary>
    public double GetTotalSecondsToNextDailySpin()
    {
        return (GetTimeToResetDailySpins() - UnbiasedTime.Instance.Now()).TotalSeconds;
    }

    /// <summary>
    /// canStartAtTime is midnight of limitedOfferTime plus two days. With limitedOfferTime at 10:00
    /// on day D it is 00:00 on D+2, and the span of 136800 s lies between one and two days, so that
    /// midnight is returned. A limitedOfferTime of exactly 00:00 on D gives a span of 172800 s and
    /// returns null. Once canStartAtTime has passed, the offer is rescheduled by the configured
    /// repeat seconds.
    /// </summary>
    public DateTime? CalculateTimeLimitedOffer()
    {
        if (player.buyLimitedOffer || player.didBuyOrMissLimitedOffer)
        {
            // Offer already reedemed :|
            return null;
        }

        // Today is the day when we expect to show, at 3 days. Eg: 2 days will return the next day with time set to 0.
        int days = 2; // Because we add "1" to limitedOfferTime, counting the first day.
        int seconds = 86400; // Seconds in a day.

        // Date when we can show limited offer.
        DateTime has3PastDaysTime = player.limitedOfferTime.AddSeconds(days * seconds);

        DateTime canStartAtTime = new DateTime(
                                                has3PastDaysTime.Year,
                                                has3PastDaysTime.Month,
                                                has3PastDaysTime.Day,
                                                0, 0, 0
                                            );

        // If already is passed the 3 days, and did not spawned the limited offer, just reset the counter.
        // Eg. Player finished the game in day 4 at 21hs, could not show before because its 19hs,
        //  So the required time at the up code is NOT passed. So if finally passes the `canStartAtTime`, will ACTIVATE the LIMITED OFFER
        if ((canStartAtTime - UnbiasedTime.Instance.Now()).TotalSeconds < 0)
        {
            // Reset limit time, repeat time after time.
            player.limitedOfferTime = UnbiasedTime.Instance.Now().AddSeconds(Int32.Parse(Config.GetConfig("special_offer_repeat_seconds").value));
            return null;
        }

        TimeSpan oneDayTimeSpan = canStartAtTime - player.limitedOfferTime;
        if (oneDayTimeSpan.TotalSeconds > seconds // Counting from the first day, will be the next day because is GREATER than 3 days
            && oneDayTimeSpan.TotalSeconds < days * seconds) // Will allow if player installs the game at day 3,
                                                             //   it's going to be 5:00 and there is no more time available for buying.
                                                             //  when he enters the next day, at 1:00 is going to enter here and show the limited offer.
        {
            return canStartAtTime;
        }

        return null;
    }

    /// <summary>
    /// Stores the status code and saves.
    /// </summary>
    public void GooglePlayStatus(int status)
    {
        player.GooglePlayStatus = status;
        SavePlayer();
    }

    public int GetGooglePlayStatus()
    {
        return player.GooglePlayStatus;
    }

    /// <summary>
    /// True once the eggs opened since the last pain-point reset reach the rolled threshold.
    /// </summary>
    public bool IsPlayerInPainPointForEggs()
    {
        return player.painPoint <= player.eggsOpened;
    }

    /// <summary>
    /// Re-rolled on every InitializePlayer. System.Random.Next excludes the maximum, returns the
    /// minimum when both bounds are equal and throws when minimum exceeds maximum.
    /// </summary>
    public void EnsurePainPoint()
    {
        Random rnd = new Random();
        player.painPoint = rnd.Next(minimumPainPoint, maximumPainPoint);
    }

    public void ResetPlayerPainPoint()
    {
        EnsurePainPoint();
        player.eggsOpened = 0;
    }

    public bool IsMachineUnlocked(string machineId)
    {
        return GetAllMachinesUnlocked().IndexOf(machineId) != -1;
    }

    public List<string> GetAllMachinesUnlocked()
    {
        return player.machinesUnlocked;
    }

    /// <summary>
    /// No duplicate check and no save here.
    /// </summary>
    public void MarkUnlockedMachine(string machineId)
    {
        player.machinesUnlocked.Add(machineId);
    }

    /// <summary>
    /// The indexer adds or replaces the entry, so the stored value is always the given time.
    /// </summary>
    public void SetAdMachineCooldown(string machineId, DateTime time)
    {
        if (!player.machinesAdCooldown.ContainsKey(machineId))
        {
            player.machinesAdCooldown[machineId] = time;
        }

        player.machinesAdCooldown[machineId] = time;
    }

    /// <summary>
    /// DateTime.MinValue means no cooldown was ever set.
    /// </summary>
    public DateTime GetAdMachineCooldown(string machineId)
    {
        if (player.machinesAdCooldown.ContainsKey(machineId))
        {
            return player.machinesAdCooldown[machineId];
        }

        return DateTime.MinValue;
    }

    public bool IsHatSeen(string hat)
    {
        return player.hatsSeen.Contains(hat);
    }

    public void MarkHatSeen(string hat)
    {
        player.hatsSeen.Add(hat);
        SavePlayer();
    }

    public List<string> GetHatSeen()
    {
        return player.hatsSeen;
    }

    public string GetPlayerId()
    {
        return player.id;
    }

    /// <summary>
    /// The slot must hold an element, because its boost list is read directly.
    /// </summary>
    public void BuyBoostForSlot(int slotIndex, Boost boost)
    {
        if (!player.elementsInSlot[slotIndex].appliedBoosts.Contains(boost.id))
        {
            player.elementsInSlot[slotIndex].appliedBoosts.Add(boost.id);
            SavePlayer();
        }
    }

    public void ModifyEggTime(SlotButtonController sbc, DateTime finish)
    {
        if (player.elementsInSlot[sbc.slotIndex] != null)
        {
            player.elementsInSlot[sbc.slotIndex].time = finish;

            SavePlayer();
        }
    }

    /// <summary>
    /// An occupied slot returns its live boost list; an empty slot returns a new empty list.
    /// </summary>
    public List<string> GetBoostForSlot(int slotIndex)
    {
        // its possible to player to have a boost in that slot but no egg.
        if (player.elementsInSlot[slotIndex] != null)
            return player.elementsInSlot[slotIndex].appliedBoosts;

        return new List<string>();
    }

    public bool IsboostApplied(SlotButtonController slbc, string boost)
    {
        return GetBoostForSlot(slbc.slotIndex).Contains(boost);
    }

    /// <summary>
    /// Keeps only the boosts whose availableUntil is later than now, without saving.
    /// </summary>
    public void CheckExpiredBoosts(string slot)
    {
        List<BoostDefinition> stillActiveBosts = new List<BoostDefinition>();
        if (player.activeBoost.ContainsKey(slot))
        {
            foreach (var boost in player.activeBoost[slot])
            {
                if (boost.availableUntil > UnbiasedTime.Instance.Now())
                {
                    stillActiveBosts.Add(boost);
                }
            }

            player.activeBoost[slot] = stillActiveBosts;
        }
    }

    /// <summary>
    /// Adds the boost once to an occupied slot, and a SPEEDUP also moves the slot's finish time.
    /// The profile is saved even when nothing changed.
    /// </summary>
    public void MarkAppliedBoostForSlot(int slot, string boostName, DateTime finish)
    {
        if ((player.elementsInSlot[slot] != null) && !player.elementsInSlot[slot].appliedBoosts.Contains(boostName))
        {
            player.elementsInSlot[slot].appliedBoosts.Add(boostName);

            if (boostName == "SPEEDUP")
            {
                player.elementsInSlot[slot].time = finish;
            }
        }

        SavePlayer();
    }


    public void CheckIfBoostIsApplied(int slotIndex, string boostName)
    {
    }

    public void DebugAddPremiumCurrency(int amount = 10)
    {
    }
    
    public void DebugAddCoins(int amount = 1000)
    {
    }

    public void DebugGiveAllToys()
    {
    }

    public void DebugGiveSomeToys(int amount = 10)
    {
    }

    /// <summary>
    /// Saves only when the unlockable is new.
    /// </summary>
    public void SetUnlockable(string unlockable)
    {
        if (!player.unlockables.Contains(unlockable))
        {
            player.unlockables.Add(unlockable);
            SavePlayer();
        }
    }

    public bool IsUnlocked(string unlockable)
    {
        return player.unlockables.Contains(unlockable);
    }

	/// <summary>
	/// Asks the current Android activity through JNI for its getFilesDir path.
	/// </summary>
	public string GetInternalPath()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaObject filesDir = activity.Call<AndroidJavaObject>("getFilesDir");
		return filesDir.Call<String>("getPath");
	}

	/// <summary>
	/// Same as GetInternalPath, but uses getExternalFilesDir with a null type.
	/// </summary>
	public string GetExternalPath()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaObject filesDir = activity.Call<AndroidJavaObject>("getExternalFilesDir",null);
		return filesDir.Call<String>("getPath");
	}

	/// <summary>
	/// Every file from the Android internal and external directories is copied into
	/// persistentDataPath unless a file of that name exists there. If the profile file is still
	/// missing, the file named by the playerProfile PlayerPrefs entry is copied in, internal first,
	/// then external.
	/// </summary>
	private void CheckAndFixTheFuckedUpPath()
	{
		string internal_path = Path.Combine(GetInternalPath(), PlayerPrefs.GetString("playerProfile"));
		string external_path = Path.Combine(GetExternalPath(), PlayerPrefs.GetString("playerProfile"));
        var internal_files_amount = Directory.GetFiles(GetInternalPath()).Length;
        var external_files_amount = Directory.GetFiles(GetExternalPath()).Length;

        Singleton<AnalyticsManager>.Instance.ReportDirectories(internal_path, external_path, pathToPlayerJSON);

        if (internal_files_amount > 0)
        {
            foreach (var f in Directory.GetFiles(GetInternalPath()))
            {
                if (!File.Exists(Path.Combine(Application.persistentDataPath, Path.GetFileName(f))))
                {
                    File.Copy(f, Path.Combine(Application.persistentDataPath, Path.GetFileName(f)));
                }
            }
        }

        if (external_files_amount > 0)
        {
            foreach (var f in Directory.GetFiles(GetExternalPath()))
            {
                if (!File.Exists(Path.Combine(Application.persistentDataPath, Path.GetFileName(f))))
                {
                    File.Copy(f, Path.Combine(Application.persistentDataPath, Path.GetFileName(f)));
                }
            }
        }

		if (File.Exists (pathToPlayerJSON)) {
            return;
        }
        else if (File.Exists(internal_path))
        {
            File.Copy(internal_path, pathToPlayerJSON);
        }
		else if (File.Exists (external_path) ) {
            File.Copy(external_path, pathToPlayerJSON);
        }
	}

    /// <summary>
    /// Decrypts every file in persistentDataPath; each successful decrypt also overwrites the
    /// PlayerPrefs backup. The first profile with a finished tutorial is moved to the expected
    /// name. The nested Path.Combine resolves to persistentDataPath/fileName because the inner
    /// result is already rooted.
    /// </summary>
    private void ChangeNameToTheProfile()
    {
        String path = String.Empty;

        foreach (var f in Directory.GetFiles(Application.persistentDataPath))
        {
            PlayerData player = DecryptString(File.ReadAllText(f));
            if (player.tutorialDone)
            {
                path = f;
                break;
            }
        }

        if (!String.IsNullOrEmpty(path))
        {
            File.Move(path, Path.Combine(Application.persistentDataPath, Path.Combine(Application.persistentDataPath, fileName)));
        }
    }


    public bool IsAbleToClaimAnyDailyChest()
    {
        return IsAbleToClaimDailyChest() || IsAbleToClaimDailyPremiumChest();
    }

    /// <summary>
    /// True when at least one of the two chest timers is still running.
    /// </summary>
    public bool HasAnyChestBeenClaimed()
    {
        return !IsAbleToClaimDailyChest() || !IsAbleToClaimDailyPremiumChest();
    }

    /// <summary>
    /// Returns the earlier of the two chest timers.
    /// </summary>
    public DateTime GetADailyChestTimer()
    {
        if (GetDailyChestTimer() < GetDailyPremiumChestTimer())
        {
            return GetDailyChestTimer();
        }

        return GetDailyPremiumChestTimer();
    }
    
    /// <summary>
    /// Claimable once the timer lies strictly before the current unbiased time.
    /// </summary>
    public bool IsAbleToClaimDailyChest()
    {
        return player.chestTimer < UnbiasedTime.Instance.Now();
    }

    public void SetDailyChestTimer()
    {
        // Next claim time is now plus the chest_timer_time config value in seconds; int.Parse
        // throws if that value is not numeric.
        player.chestTimer = UnbiasedTime.Instance.Now().AddSeconds(Int32.Parse(Config.GetConfig("chest_timer_time").value));
    }

    public DateTime GetDailyChestTimer()
    {
        return player.chestTimer;
    }

    public bool IsAbleToClaimDailyPremiumChest()
    {
        return player.premiumChestTimer < UnbiasedTime.Instance.Now();
    }

    public void SetDailyPremiumChestTimer()
    {
        // Next premium claim time is now plus the premium_chest_timer config value in seconds.
        player.premiumChestTimer = UnbiasedTime.Instance.Now().AddSeconds(Int32.Parse(Config.GetConfig("premium_chest_timer").value));
    }

    public DateTime GetDailyPremiumChestTimer()
    {
        return player.premiumChestTimer;
    }
}
