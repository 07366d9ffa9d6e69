/*
 * Serializable data models read from the loaded game data, each with static caches filled by a
 * Prefetch method. ContentData groups a machine's prize entries and picks the tier matching how
 * many of that machine's toys the player owns. It also sums the weights of that tier and indexes
 * entries by machine and by toy tier. Machine exposes machine settings, time-limit parsing, unlock
 * lookup by toys collected and a lazily built puzzle list per machine. MachineUnlockToast looks up
 * a toast by machine and exact toy count. The Prefetch methods must run after the game data loads
 * and before the lookups that read their caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;


[Serializable]
public class ContentData : BaseDAO
{

	/// <summary>
	/// Maps a machine id to its full content list. It is filled once by GetAllMachineContent and
	/// read by GetMachineForContent and by the per-tier cache.
	/// </summary>
	static Dictionary<string, List<ContentData>> contentPerMachine = new Dictionary<string, List<ContentData>>();
	/// <summary>
	/// Maps a machine id, then an amountOfToys tier, to that tier's entries; built by
	/// CacheAllMachineContentPerMachinePerToyAmount.
	/// </summary>
	static Dictionary<string, Dictionary<int, List<ContentData>>> contentPerMachinePerToyAmount = new Dictionary<string, Dictionary<int, List<ContentData>>>();

	public string id;
	public string entityType;
	public string entityId;
	public int weight;
	public int amountOfToys;

	/// <summary>
	/// Cached weight total for currentMachine at the tier set by currentOwnedToys and
	/// currentPuzzlesCompleted. Zero means not computed, so a machine whose weights sum to zero is
	/// recomputed on every call.
	/// </summary>
	static int contentWeightActualMachine = 0;
	static string currentMachine;
	static int currentOwnedToys;
	static bool currentPuzzlesCompleted;

	public ContentData()
	{
	}

	/// <summary>
	/// A null copy leaves every field at its default.
	/// </summary>
	public ContentData(ContentData copy)
	{
		if (copy == null) return;
		this.id = copy.id;
		this.entityType = copy.entityType;
		this.entityId = copy.entityId;
		this.weight = copy.weight;
		this.amountOfToys = copy.amountOfToys;
	}

	/// <summary>
	/// Finds the machine by id, then returns every content entry whose id equals that machine's
	/// contentDataId, so several entries sharing one id form a machine's content set.
	/// </summary>
	static List<ContentData> GetContentForMachine(string machineId){

		Machine machine = DAO.Instance.data.Areas.Machine.FirstOrDefault(x => x.id == machineId);
		

		return DAO.Instance.data.Areas.ContentData.Where(x => x.id == machine.contentDataId).ToList<ContentData>();
	}

	/// <summary>
	/// Reads the prebuilt cache, so Prefetch must have run. The indexer throws KeyNotFoundException
	/// for an unknown machine or a tier that machine lacks.
	/// </summary>
	public static List<ContentData> GetContentForMachine(string machineId, int amountOfToys) {
		return(contentPerMachinePerToyAmount[machineId][amountOfToys]);
	}

	static List <ContentData> FilterContentByToysAmount(List<ContentData> fullContentDataList, int toysOwned)
	{
		if (fullContentDataList == null) return null;

		// Distinct tiers in ascending order; for example, entries with amountOfToys 5, 0, 10, 5
		// give [0, 5, 10].
		var toyAmounts = fullContentDataList.OrderBy(x => x.amountOfToys).Select(x => x.amountOfToys).Distinct().ToList<int>();

		// Until all puzzles are reported complete, the second-highest tier is used whatever the
		// toy count; with [0, 5, 10] that is tier 5. With fewer than two tiers the toy count decides.
		if (toyAmounts.Count > 1 && !PlayerManager.Instance.AreAllPuzzleCompletedForMachine(null))
		{
			return fullContentDataList.Where(x => x.amountOfToys == toyAmounts[toyAmounts.Count - 2]).ToList<ContentData>();
		}
		//find the highest point system <= toysOwned
		var maxAmountOfToysFound = 0;
		// Takes the highest tier not above toysOwned. With [0, 5, 10] and 7 toys, 0 and then 5 are
		// accepted and 10 stops the loop, giving 5. With no toys the loop is skipped and tier 0 is
		// kept; if no entry has tier 0, the result is empty.
		if (toysOwned > maxAmountOfToysFound)
		{
			foreach (var amountOfToys in toyAmounts)
			{
				if (amountOfToys <= toysOwned)
				{
					maxAmountOfToysFound = amountOfToys;
				}
				else
				{
					break;
				}
			}
		}
		//get actual toys amount
		return fullContentDataList.Where(x => x.amountOfToys == maxAmountOfToysFound).ToList<ContentData>();
	}

	public static List<ContentData> GetContentForActualMachine()
	{
		//Toy Amount
		string machine = PlayerManager.Instance.GetCurrentMachine();
		// Only owned toys that appear in this machine count toward the tier.
		int ownedToys = ToyManager.Instance.GetOwnedToysThatAppearInTheMachine(machine);
		return FilterContentByToysAmount(GetContentForMachine(machine),ownedToys);
	}

	/// <summary>
	/// Filters the machine's whole content set by entityType without applying the toy tier.
	/// </summary>
	public static List<ContentData> GetContentForMachineByType(string machineId, string type) {
		List<ContentData> machineContent = GetContentForMachine(machineId);
		
		if (machineContent != null) {
			machineContent = machineContent.Where(x => x.entityType == type).ToList<ContentData>();
		}
		return (machineContent);
	}

	public static int GetContentWeightForActualMachine() {
		// Recomputes when nothing is cached, the player has switched machine, or the tier may have
		// changed (toys owned in the machine, its puzzles completed). Example: weights 10, 30 and 60
		// in the current tier sum to 100.
		int ownedToys = ToyManager.Instance.GetOwnedToysThatAppearInTheMachine(PlayerManager.Instance.GetCurrentMachine());
		bool puzzlesCompleted = PlayerManager.Instance.AreAllPuzzleCompletedForMachine(null);
		if (contentWeightActualMachine == 0 || PlayerManager.Instance.GetCurrentMachine() != currentMachine
			|| ownedToys != currentOwnedToys || puzzlesCompleted != currentPuzzlesCompleted)
		{
			contentWeightActualMachine = GetContentForActualMachine().Sum(x => x.weight);
			currentMachine = PlayerManager.Instance.GetCurrentMachine();
			currentOwnedToys = ownedToys;
			currentPuzzlesCompleted = puzzlesCompleted;
		}

		return (contentWeightActualMachine);
	}


	public static void GetAllMachineContent()
	{
		// Runs only once; a non-empty cache returns at once, so later changes to the data are not
		// picked up.
		if (contentPerMachine.Count > 0) return;
		for (int i = 0; i < DAO.Instance.data.Areas.Machine.Count; i++)
		{
			// The key check keeps a repeated machine id from throwing; the first machine with that
			// id wins.
			if (!contentPerMachine.ContainsKey(DAO.Instance.data.Areas.Machine[i].id))
			{
				contentPerMachine.Add(DAO.Instance.data.Areas.Machine[i].id, new List<ContentData>(GetContentForMachine(DAO.Instance.data.Areas.Machine[i].id)));
			}
		}
	}

	/// <summary>
	/// Returns the first machine, in dictionary order, whose content includes this entityId. With
	/// no match, or before GetAllMachineContent has run, it falls back to the player's current
	/// machine.
	/// </summary>
	public static Machine GetMachineForContent(string contentId)
	{
        foreach (var entry in contentPerMachine)
        {
            var contents = entry.Value.Select(x => x.entityId).ToList();

            if (contents.Contains(contentId))
            {
                return (MachineManager.Instance.GetMachine(entry.Key));
            }
        }
		return (MachineManager.Instance.GetMachine(PlayerManager.Instance.GetCurrentMachine()));
	}

	//Dictionary<string( Machine ID ), Dictionary<int( amountOfToys ) , List<ContentData>>>
	static void CacheAllMachineContentPerMachinePerToyAmount() {
		// Reads contentPerMachine, so GetAllMachineContent must run first. Add throws
		// ArgumentException if a machine id is already cached.
		foreach (var machineIdData in contentPerMachine) {
			var dataPerTypeRet = new Dictionary<int, List<ContentData>>();

			foreach (var contentData in machineIdData.Value) {
				if (!dataPerTypeRet.ContainsKey(contentData.amountOfToys)) {
					dataPerTypeRet.Add(contentData.amountOfToys, new List<ContentData>());
				}
				dataPerTypeRet[contentData.amountOfToys].Add(contentData);
			}
			contentPerMachinePerToyAmount.Add(machineIdData.Key, dataPerTypeRet);
		}
	}

	/// <summary>
	/// Order matters: the per-tier cache is built from contentPerMachine, which
	/// GetAllMachineContent fills just before it.
	/// </summary>
	public static void Prefetch()
	{
		GetContentWeightForActualMachine();
		GetAllMachineContent();
		CacheAllMachineContentPerMachinePerToyAmount();
	}
		
}
		

[Serializable]
public class Machine : BaseDAO
{

	static List<Machine> machines = new List<Machine>();
    /// <summary>
    /// Filled one machine at a time by GetPuzzlesByMachine; it is public, so other code can read or
    /// change it.
    /// </summary>
    public static Dictionary<string, List<PuzzleConfig>> puzzlesByMachine = new Dictionary<string, List<PuzzleConfig>>();

    public string id;
	public string contentDataId;
	public int slot2GemPrice;
	public string slot2GemPrefab;
	public int slot3GemPrice;
	public string slot3GemPrefab;
	public int resetPrice;
	public string resetCurrency;
	public string resetCurrencyPrefab;
	public string clawMachineAssetPath;	
	public string backgroundAssetPath;
	public string slotAssetPath;
	public string collectionAssetPath;
	public string machineName;
	public int toysToUnlockAmount;
	public string backgroundMusic;
	public string rewardIdOnUnlock;
	public int gemsUnlockAmount;
	public int emptyResetPrice;
	public int adCooldown;
	public string worldBackgroundPrefab;
	public string WorldContainerPrefab;
	public bool IsLocked;
	public string timeLimitedStart;
	public string timeLimitedEnd;
	public string mainSceneStickerIconPrefab;
	public string puzzleGalleryBackgroundPrefab;

	public Machine()
	{
	}

	public Machine(Machine copy)
	{
		if (copy == null) return;
		this.id = copy.id;
		this.contentDataId = copy.contentDataId;
		this.slot2GemPrice = copy.slot2GemPrice;
		this.slot2GemPrefab = copy.slot2GemPrefab;
		this.slot3GemPrice = copy.slot3GemPrice;
		this.slot3GemPrefab = copy.slot3GemPrefab;
		this.resetPrice = copy.resetPrice;
		this.resetCurrency = copy.resetCurrency;
		this.resetCurrencyPrefab = copy.resetCurrencyPrefab;
		this.clawMachineAssetPath = copy.clawMachineAssetPath;
		this.backgroundAssetPath = copy.backgroundAssetPath;
		this.slotAssetPath = copy.slotAssetPath;
		this.collectionAssetPath = copy.collectionAssetPath;
		this.machineName = copy.machineName;
		this.toysToUnlockAmount = copy.toysToUnlockAmount;
		this.backgroundMusic = copy.backgroundMusic;
		this.rewardIdOnUnlock = copy.rewardIdOnUnlock;
		this.gemsUnlockAmount = copy.gemsUnlockAmount;
		this.emptyResetPrice = copy.emptyResetPrice;
		this.adCooldown = copy.adCooldown;
		this.worldBackgroundPrefab = copy.worldBackgroundPrefab;
		this.WorldContainerPrefab = copy.WorldContainerPrefab;
		this.IsLocked = copy.IsLocked;
		this.timeLimitedStart = copy.timeLimitedStart;
		this.timeLimitedEnd = copy.timeLimitedEnd;
		this.mainSceneStickerIconPrefab = copy.mainSceneStickerIconPrefab;
		this.puzzleGalleryBackgroundPrefab = copy.puzzleGalleryBackgroundPrefab;
	}

	public bool isTimeLimited
	{
		get
		{
			// Only the start string decides this; the end string is not checked.
			return !string.IsNullOrEmpty(this.timeLimitedStart);
		}
	}

	public DateTime timeLimitedEndParsed
	{
		get
		{
			// DateTime.Parse throws for a null or unparsable string and reads it with the current
			// culture.
			return DateTime.Parse(this.timeLimitedEnd);
		}
	}

	public DateTime timeLimitedStartParsed
	{
		get
		{
			return DateTime.Parse(this.timeLimitedStart);
		}
	}

	public static void Prefetch()
	{
		machines = DAO.Instance.data.Areas.Machine;
	}
	/// <summary>
	/// While the list is empty, every call runs Prefetch again.
	/// </summary>
	public static List<Machine> GetAll()
	{
		if (machines.Count == 0)
		{
			Prefetch();
		}
		return machines;
	}

	/// <summary>
	/// Linear search in list order; returns null when no machine has the id.
	/// </summary>
	public static Machine GetMachineById(string machineId)
	{
		var listOfMachines = GetAll();
		foreach (var machine in listOfMachines)
		{
			if (machine.id == machineId)
			{
				return machine;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks machines in list order and keeps the last one reached before the first machine whose
	/// positive toysToUnlockAmount exceeds the collected toy count. Example: thresholds 0, 10, 25
	/// with 12 toys give the second machine. It reads the machines field directly, so Prefetch must
	/// have filled it.
	/// </summary>
	public static Machine GetMachineByUnlockToys()
	{
		Machine found = machines[0];
		int toyCount = PlayerManager.Instance.GetcollectedToys().Count;
		foreach(var machine in machines)
		{
			if(machine.toysToUnlockAmount > toyCount && machine.toysToUnlockAmount > 0)
			{
				break;
			}
			found = machine;
		}
		return found;
	}

	/// <summary>
	/// The first call for a machine filters all puzzle configs by machineId and caches the list;
	/// later calls return that same list.
	/// </summary>
	public static List<PuzzleConfig> GetPuzzlesByMachine(string machineId)
	{
        if (!puzzlesByMachine.ContainsKey(machineId))
        {
            puzzlesByMachine.Add(machineId, DAO.Instance.data.Puzzles.PuzzleConfig.Where(x => x.machineId == machineId).ToList());
        }

        return (puzzlesByMachine[machineId]);
	}


}


[Serializable]
public class MachineUnlockToast : BaseDAO
{

	static List<MachineUnlockToast> machineUnlockToasts = new List<MachineUnlockToast>();

	public string id;
	public int amountOfToys;

	public MachineUnlockToast()
	{
	}

	public MachineUnlockToast(MachineUnlockToast copy)
	{
		if (copy == null) return;
		this.id = copy.id;
		this.amountOfToys = copy.amountOfToys;
	}

	public static void Prefetch()
	{
		machineUnlockToasts = DAO.Instance.data.Areas.MachineUnlockToast;
	}
	/// <summary>
	/// Both id and amountOfToys must match exactly. Returns null when none matches, or while
	/// Prefetch has not yet filled the list.
	/// </summary>
	public static MachineUnlockToast GetMachineUnlockToastByToys(string machineId, int toysAmount)
	{
		foreach (MachineUnlockToast mut in machineUnlockToasts)
		{
			if (mut.id == machineId && mut.amountOfToys == toysAmount)
			{
				return mut;
			}
		}
		return null;
	}


}
