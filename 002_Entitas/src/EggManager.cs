/*
 * Puts eggs into hatching slots and answers which egg or machine goes with an id. EggToHatch finds
 * a slot, places an item prefab under it and marks the slot used. It then works out the hatch time
 * and records the egg with the player, and the hasNextFreeSlot event tells listeners whether
 * another slot is still open. Egg data and the prefab load in Start, or on the first lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class EggManager : Singleton<EggManager> {
	private List<Egg> eggs;
	private GameObject Slots;
	private GameObject ItemPrefab;

	/// <summary>
	/// Set by Start; lookups call Start themselves while it is false.
	/// </summary>
	public bool ready;

	public delegate void FreeSlot(bool hasFreeSlot);
	public event FreeSlot hasNextFreeSlot;

	void Start () {
		eggs = new List<Egg> (DAO.Instance.data.Items.Egg);
		ItemPrefab = Resources.Load("MainScene/Items/Item") as GameObject;
		ready = true;
	}

	public bool IsReady() {
		return ready;
	}

	public Egg GetOneById (string id) {
		if (!IsReady()) {
			Start();
		}
		foreach (var egg in eggs) {
			if(egg.id == id)
				return egg;
		}
		return null;
	}

	public void EggToHatch(Egg egg, DateTime time, string slotName = null, bool showPopup = true) {
		// An explicit slotName wins over the player's free slot; if neither gives a slot,
		// listeners are told and nothing is placed.
		var freeSlot = slotName ?? PlayerManager.Instance.GetFreeSlot();
		if (string.IsNullOrEmpty(freeSlot)) {
			TriggerCheckOfNextFreeSlot();
			return;
		}

		// Found once by scene path and then cached.
		if(Slots == null)
            Slots = GameObject.Find("/CanvasBottomUI/SlotsContainer/Slots");

		var freeSlotTransform = Slots.transform.Find(freeSlot);
		var item = Instantiate(ItemPrefab, freeSlotTransform, false);
		var slotButton = freeSlotTransform.gameObject.GetComponent<SlotButtonController>();
		slotButton.ToggleUse();

		var machine = ContentData.GetMachineForContent(egg.id);
		// Hatch time depends on how many toys the player has collected from this egg's machine,
		// the egg's rarity and the machine id.
		var eggTime = EggTime.GetEggTimeByAmountAndRarity(PlayerManager.Instance.GetcollectedToys(machine.id).Count, egg.rarity, machine.id);
		PlayerManager.Instance.GrantEgg(egg.id, slotButton.slotIndex, eggTime.time);

		var itemController = item.GetComponent<ItemController>();
		if(itemController != null) {
			itemController.Init(egg, eggTime, time, slotButton);
            TutorialHelper.TryToShowClawbertTeachingSomething();
			// The speed-up popup is skipped during the tutorial or when the caller passes
			// showPopup false.
			if(showPopup && TutorialHelper.IsTutorialDone()) {
				var fastForward = PopupManager.Instance.GetPopup("PopupSpeedUpEggHatching");
				var fastForwardController = fastForward.GetComponent<PopupSpeedUpEggHatchingController>();
				fastForwardController.Show(itemController, slotButton);
			}
		}

		TriggerCheckOfNextFreeSlot();
	}

	public void TriggerCheckOfNextFreeSlot () {
		// With no subscribers nothing runs; a null or empty free slot sends false.
		if (hasNextFreeSlot != null) {
			if(string.IsNullOrEmpty(PlayerManager.Instance.GetFreeSlot())) {
				hasNextFreeSlot(false);
			} else {
				hasNextFreeSlot(true);
			}
		}
	}

	public Machine GetMachine (Egg egg) {
		var machines = MachineManager.Instance.GetAllMachines(true);
		foreach (var machine in machines) {
			// Returns the first machine whose content data entry lists this egg, or null when none
			// does.
			if (DAO.Instance.data.Areas.ContentData.Where(x => x.id == machine.contentDataId && x.entityId == egg.id).Count() > 0) {
				return machine;
			}
		}
		return null;
	}
}
