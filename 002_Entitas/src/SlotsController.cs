/*
 * Sits on "/CanvasBottomUI/SlotsContainer". Its child "Slots" holds the egg slots "Slot1", "Slot2", ...
 * (the names PlayerManager.GetFreeSlot and EggManager.EggToHatch use). Once the game is ready it gives
 * each slot its index and lock state and puts the eggs saved in the player's slots back into them
 * through EggManager.EggToHatch; an egg that was hatching keeps its saved finish time and counts down.
 */
using System;
using System.Collections;
using UnityEngine;

public class SlotsController : MonoBehaviour
{
    [SerializeField] private Transform Slots;
    [SerializeField] private GameObject tutorialArrow;

    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        for (int i = 0; GetSlot(i) != null; i++)
        {
            SlotButtonController sbc = GetSlot(i).GetComponent<SlotButtonController>();
            sbc.Init(i, i >= Singleton<PlayerManager>.Instance.GetFreeSlotsAmount(), RefreshLocks);
            RestoreEgg(sbc);
            sbc.ShowSlotArt();
        }
    }

    private Transform GetSlot(int index)
    {
        return Slots.Find("Slot" + (index + 1));
    }

    private void RestoreEgg(SlotButtonController sbc)
    {
        PlayerSlotContains slotContent = Singleton<PlayerManager>.Instance.GetSlotContent(sbc.slotIndex);
        if (slotContent == null)
        {
            return;
        }

        Egg egg = Singleton<EggManager>.Instance.GetOneById(slotContent.element);
        if (egg == null)
        {
            return;
        }

        // EggToHatch grants the egg again, which clears the saved time; StartOpening stores it back.
        DateTime time = slotContent.time;
        Singleton<EggManager>.Instance.EggToHatch(egg, time, sbc.name, false);

        ItemController itemController = sbc.GetComponentInChildren<ItemController>();
        if (itemController != null && time != DateTime.MinValue)
        {
            itemController.StartOpening();
        }
    }

    private void RefreshLocks()
    {
        for (int i = 0; GetSlot(i) != null; i++)
        {
            GetSlot(i).GetComponent<SlotButtonController>().ShowAsLocked(i >= Singleton<PlayerManager>.Instance.GetFreeSlotsAmount());
        }
        Singleton<EggManager>.Instance.TriggerCheckOfNextFreeSlot();
    }

    public void ApplyBoostAnimations()
    {
        for (int i = 0; GetSlot(i) != null; i++)
        {
            SlotButtonController sbc = GetSlot(i).GetComponent<SlotButtonController>();
            sbc.ShowSlotArt();

            ItemController itemController = sbc.GetComponentInChildren<ItemController>();
            if (itemController != null)
            {
                itemController.ApplyBoostAnimations(i);
            }
        }
    }

    public void DisplayNonTutorialSlots(bool display)
    {
        // The tutorial uses only the first slot.
        for (int i = 1; GetSlot(i) != null; i++)
        {
            GetSlot(i).gameObject.SetActive(display);
        }
    }

    public void ShowHideTutorialArrow(bool show)
    {
        tutorialArrow.SetActive(show);
    }
}
