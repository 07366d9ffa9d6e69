/*
 * Controls one egg slot: its locked overlay, paid unlocking, egg collection and boost icons.
 * UnlockSlot opens the buy-slot popup with a gem price, and the pay callback checks funds, unlocks
 * through PlayerManager, spends gems, logs analytics and saves. CollectEgg passes a hatched or
 * forced egg to the collect popup, while Clean clears item children with a puff effect. Start must
 * run before CollectEgg, because it caches the collect-egg controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class SlotButtonController : MonoBehaviour
{
    [SerializeField] private GameObject unlockGroup = null;
    /// <summary>
    /// Set to true by ToggleUse.
    /// </summary>
    [HideInInspector] public bool inUse = false;
    /// <summary>
    /// Zero-based slot position; -1 until Init.
    /// </summary>
    [HideInInspector] public int slotIndex = -1;
    private GameObject CollectEggGO;
    [SerializeField] private GameObject puffPrefab = null;
    private Action onUnlock;
    [SerializeField] private Animator unlockAnimation = null;
    private CollectEggController ceg;
    [SerializeField] private Transform boosts = null;

    private void Start()
    {
        CollectEggGO = Singleton<PopupManager>.Instance.GetPopup("PopupCollectEgg");
        ceg = CollectEggGO.GetComponent<CollectEggController>();
    }

    public void Init(int slot, bool isLocked, Action onUnlock = null)
    {
        this.slotIndex = slot;
        this.onUnlock = onUnlock;
        ShowAsLocked(isLocked);
    }

    public void ShowAsLocked(bool isLocked)
    {
        unlockGroup.SetActive(isLocked);
    }

    /// <summary>
    /// The price depends on the slots already open: one open slot charges the machine's slot-2
    /// price, any other count charges the slot-3 price.
    /// </summary>
    public void UnlockSlot()
    {
        var popupBuySlot = Singleton<PopupManager>.Instance.GetPopup("PopupBuySlot");
        var pbs = popupBuySlot.GetComponent<PopupBuySlot>();
        pbs.ToggleVisibility();

        var machine = Singleton<DAO>.Instance.data.Areas.Machine.FirstOrDefault((x) => x.id == Singleton<PlayerManager>.Instance.GetCurrentMachine());
        int slotCost;

        if (Singleton<PlayerManager>.Instance.GetFreeSlotsAmount() == 1)
        {
            slotCost = machine.slot2GemPrice;
        }
        else
        {
            slotCost = machine.slot3GemPrice;
        }

        pbs.Init(new PopupBuySlot.Barter()
        {
            currency = Currencies.GEM,
            mainDescription = Singleton<LocalizationManager>.Instance.GetLocalizationText("popup_buy_coins_get_slot_description"),
            cost = slotCost,
            onPayButtonTap = () =>
            {
                // Without enough gems the store opens and the popup closes; nothing is spent.
                if (!Singleton<PlayerManager>.Instance.HasEnoughCurrency("GEM", slotCost))
                {
                    Util.OpenStore();
                    pbs.ToggleVisibility();
                }
                else
                {

                    // Gems are spent only after PlayerManager confirms the unlock.
                    if (Singleton<PlayerManager>.Instance.UnlockSlot())
                    {
                        Singleton<PlayerManager>.Instance.SpendGems(slotCost);
                        // The count is read after the unlock, so 2 means slot 2 was just bought.
                        if(Singleton<PlayerManager>.Instance.GetFreeSlotsAmount() == 2)
                        {
                            Singleton<AnalyticsManager>.Instance.Slot02Purchased(slotCost);
                        }
                        else
                        {
                            Singleton<AnalyticsManager>.Instance.Slot03Purchased(slotCost);
                        }
                        unlockAnimation.gameObject.SetActive(true);
                        // A caller-supplied onUnlock replaces the default of hiding the lock
                        // overlay.
                        if (onUnlock != null)
                        {
                            onUnlock.Invoke();
                        }
                        else
                        {
                            ShowAsLocked(false);
                        }
                        pbs.ToggleVisibility();
                        Singleton<PlayerManager>.Instance.SavePlayer();
                    }
                }
            }
        }
        );
    }

    public void CollectEgg()
    {
        CollectEgg(false);
    }

    /// <summary>
    /// Slots whose index is not below the open slot count are ignored: with 2 open slots, indexes 0
    /// and 1 pass and 2 returns.
    /// </summary>
    public void CollectEgg(bool forced = false)
    {
        if (slotIndex + 1 > Singleton<PlayerManager>.Instance.GetFreeSlotsAmount())
        {
            return;
        }
        PlayerSlotContains slotContent = Singleton<PlayerManager>.Instance.GetSlotContent(slotIndex);
        if (slotContent != null)
        {
            // Collects once the slot's time has passed by UnbiasedTime, or at any time when
            // forced.
            if(slotContent.time < UnbiasedTime.Instance.Now() || forced)
                ceg.CollectEgg(slotContent.element, this, slotIndex, forced);
            // This tutorial event fires whenever the slot holds content during that step, whether
            // or not the egg was collected.
            if(Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.OPEN_FIRST_EGG)
            {
                Singleton<AnalyticsManager>.Instance.TutorialSteps("TUTORIAL_FIRST_EGG_HATCH");
            }
        }
    }


    public void ToggleUse()
    {
        inUse = true;
    }

    /// <summary>
    /// Destroying children while iterating is allowed because Destroy takes effect at the end of
    /// the frame; one puff is spawned per removed child.
    /// </summary>
    public void Clean()
    {
        foreach (Transform child in transform)
        {
            if (child.name.Contains("Item"))
            {
                Instantiate(puffPrefab, transform, false);
                Destroy(child.gameObject);
            }
        }
        ToggleUse();
    }

    /// <summary>
    /// Shows one boost icon per distinct boost, filling children in order: boosts [a, a, b] give 2,
    /// so the first two icons are on and the rest are off.
    /// </summary>
    public void ShowSlotArt()
    {
        List<string> boostings = Singleton<PlayerManager>.Instance.GetBoostForSlot(slotIndex);

        int uniqueBoosts = boostings.Distinct().Count();

        foreach (Transform t in boosts)
        {
            t.gameObject.SetActive(false);
            if(uniqueBoosts > 0)
            {
                t.gameObject.SetActive(true);
            }
            uniqueBoosts--;
        }

    }
}
