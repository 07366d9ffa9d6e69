/*
 * Popup for speeding up an egg in a slot: it shows a copy of the egg, its description, the coin
 * price to open it now, and the boost buttons for that slot. Show with only a slot opens it
 * without an egg and hides the pay button. Show with an ItemController sets the egg, price,
 * tutorial arrows and a fresh egg copy. The price comes from EggTime.GetCoinCost and is recomputed
 * after each boost and again on payment. Paying spends coins, may advance the tutorial, forces the
 * egg ready, saves and closes; the shown copy's timer reaching zero also closes the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class PopupSpeedUpEggHatchingController : PopupBaseController
{
    [SerializeField] private Text title;
    [SerializeField] private Text description;
    [SerializeField] public Transform eggTransform;
    [SerializeField] private PopupAnimationsBehaviour pab;
    [SerializeField] private GameObject itemPrefab;
    [SerializeField] private Button payWithCoinsButton;
    [SerializeField] private Text priceText;
    [SerializeField] private NotEnoughCoinsTextTinting coinCostTextTinter;
    [SerializeField] private GameObject tutorialArrow;
    [SerializeField] private RectTransform tutorialArrowContent;
    
    public EggInstance eggInstance;
    /// <summary>
    /// Set only by the item overload of Show; while it is null, Applyboost does nothing.
    /// </summary>
    private ItemController itemController;
    public SlotButtonController sbc;
    public string parentSlot;
    [SerializeField] private GameObject BoostButtons;

    // No Egg View when Boosting Speedup icon
    [SerializeField] public GameObject NoEgg;
    
    
    // Tutorial Arrow
    public GameObject speedArrow;
    public GameObject doubleArrow;
    public GameObject guaranteedArrow;
    

    /// <summary>
    /// Waits for initialization, then adds one tutorial arrow under tutorialArrowContent while the
    /// tutorial is unfinished; Show later only toggles that content's visibility.
    /// </summary>
    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }
        
        // Tutorial Arrow
        if (!Singleton<PlayerManager>.Instance.IsTutorialDone())
	        Instantiate( tutorialArrow, tutorialArrowContent, false );
        
    }

    public void Clean()
    {
        eggTransform.RemoveAllChildren();
    }

    public void Show( SlotButtonController sbc )
    {
        // The slot-only view clears the egg, so the boost buttons receive a null egg instance.
        eggInstance = null;
        this.sbc = sbc;
        parentSlot = sbc.name;
        Clean();
        CheckBoostButtons();
        ToggleVisibility();
        // Without an egg there is no price, so the pay button is hidden.
        ToggleElementsInPopup( false );
        pab.Show();
    }

    private void ToggleElementsInPopup( bool active )
    {
        payWithCoinsButton.gameObject.SetActive( active );
    }

    public void Show( ItemController itemController, SlotButtonController sbc)
    {
        // The previous egg copy is removed before the fields are replaced.
        Clean();
        this.itemController = itemController;
        eggInstance = itemController.eggInstance;
        parentSlot = sbc.name;
        this.sbc = sbc;
        CheckBoostButtons();
        ToggleVisibility();
        ToggleElementsInPopup( true );
        pab.Show();
        // The same cost drives both the tint threshold and the price label.
        var coinCost = GetCoinCost();
        if (coinCostTextTinter != null)
        {
            coinCostTextTinter.requiredCoins = coinCost;
        }
        description.text = Singleton<LocalizationManager>.Instance.GetLocalizationText(eggInstance.eggDefinition.eggDescription);
        (Util.AddUniqueComponent<LocalizeMe>(description.gameObject)).UpdateLocalizationKey(eggInstance.eggDefinition.eggDescription);
        priceText.text = coinCost.ToString();

        InstantiateEgg();
	    
	    // Show Tutorial Arrow for icons if tutorial not done
	    tutorialArrowContent.gameObject.SetActive(false);
	    // The arrow content is visible only while the tutorial is unfinished.
	    if(!Singleton<PlayerManager>.Instance.IsTutorialDone())
		    tutorialArrowContent.gameObject.SetActive(true);
	    
	    
	    // Tutorial Arrows for boosts
	    speedArrow.SetActive(false);
	    doubleArrow.SetActive(false);
	    guaranteedArrow.SetActive(false);
	    // One-shot flags: GetInt returns 0 for a missing key, and a value of 1 shows the arrow
	    // once and deletes the key, so the next Show hides that arrow.
	    if (PlayerPrefs.GetInt("TutorialArrow_boost_speedup") == 1)
	    {
		    PlayerPrefs.DeleteKey("TutorialArrow_boost_speedup");
		    speedArrow.SetActive(true);
	    }
	    if (PlayerPrefs.GetInt("TutorialArrow_boost_doublereward") == 1)
	    {
		    PlayerPrefs.DeleteKey("TutorialArrow_boost_doublereward");
		    doubleArrow.SetActive(true);
	    }
	    if (PlayerPrefs.GetInt("TutorialArrow_boost_guaranteedtoy") == 1)
	    {
		    PlayerPrefs.DeleteKey("TutorialArrow_boost_guaranteedtoy");
		    guaranteedArrow.SetActive(true);
	    }

     }
    
    private int GetCoinCost()
    {
        var machine = ContentData.GetMachineForContent( eggInstance.eggDefinition.id );
        // The cost comes from the machine's collected toy count, the egg rarity, the share of
        // hatch time left in this slot, and the machine id.
        return EggTime.GetCoinCost( 
            Singleton<PlayerManager>.Instance.GetcollectedToys( machine.id ).Count,
            eggInstance.eggDefinition.rarity,
            Singleton<PlayerManager>.Instance.PercentageTimeLeft( itemController.sbc.slotIndex, eggInstance.eggTimeDefinition.time),
            machine.id );
    }

    public void OnWatchAdTap()
    {
    }

    public void OnOpenWithCoinsTap()
    {
        var eggMachine = ContentData.GetMachineForContent( eggInstance.eggDefinition.id );
        // The cost is recomputed at tap time so any boost applied since Show is included.
        var coinCost = EggTime.GetCoinCost( 
            Singleton<PlayerManager>.Instance.GetcollectedToys( eggMachine.id ).Count,
            eggInstance.eggDefinition.rarity,
            Singleton<PlayerManager>.Instance.PercentageTimeLeft( itemController.sbc.slotIndex, eggInstance.eggTimeDefinition.time), 
            eggMachine.id );
        
        // When the player has too few coins, the store opens and nothing is spent.
        if (Singleton<PlayerManager>.Instance.GetCoins() < coinCost)
        {
            Util.OpenStore();
            return;
        }
        
        Singleton<PlayerManager>.Instance.SpendCoins(coinCost);
        
        // Paying during the second-egg tutorial step logs that step and advances the tutorial.
        if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.SPEED_UP_SECOND_EGG)
        {
	        Singleton<AnalyticsManager>.Instance.TutorialSteps("TUTORIAL_SECOND_EGG_HATCH");
	        Singleton<PlayerManager>.Instance.AdvanceTutorialStep();
        }

        // The egg is marked ready, and the player is saved before the popup closes.
        itemController.ForceReadyToOpenEgg();
        Singleton<PlayerManager>.Instance.SavePlayer();
        ClosePopup();
    }

    public void ClosePopup()
    {
        ToggleVisibility();
    }

    private void OnDisable()
    {
        if( itemController != null && itemController.timerBehaviour != null )
        {
            // Detaches ClosePopup from the stored item's timer when the popup is disabled.
            itemController.timerBehaviour.OnTimerReachedZero -= ClosePopup;
        }
    }

    public override void ToggleVisibility()
    {
        base.ToggleVisibility();
    }
    
    // BOOST INTEGRATION
    public void CheckBoostButtons()
    {
        // Boost buttons are shown only after the tutorial; each child of BoostButtons is expected
        // to carry a BoostController.
        BoostButtons.SetActive(TutorialHelper.IsTutorialDone());
        
        // A button is active when its boostName string appears in this slot's boost list.
        List<string> boostForThisSlot = Singleton<PlayerManager>.Instance.GetBoostForSlot(sbc.slotIndex);
        foreach (Transform child in BoostButtons.transform) {
            BoostController bc = child.GetComponent<BoostController>();
            bc.SetEggInstance(eggInstance);
            string boostName = child.GetComponent<BoostController>().boostName.ToString();
            if (boostForThisSlot.Contains(boostName)) {
                child.GetComponent<BoostController>().ButtonActive(true);
            } else {
                child.GetComponent<BoostController>().ButtonActive(false);
            }

        }
    }

    public void Applyboost(Boost boost)
    {
        // Applies the boost to the real item, then refreshes the price and rebuilds the egg copy
        // so its boost animations match.
        if (itemController != null)
        {
            itemController.ApplyBoost(boost);
            var coinCost = GetCoinCost();
            priceText.text = coinCost.ToString();
            if (coinCostTextTinter != null)
            {
                coinCostTextTinter.requiredCoins = coinCost;
            }
            
            Clean();
            InstantiateEgg();
        }

    }

    private void InstantiateEgg()
    {
        // Instantiate Egg
        var instantiatedItem = Instantiate(itemPrefab, eggTransform, false);
        ItemController itemCtrl = instantiatedItem.GetComponent<ItemController>();
        if (itemCtrl != null)
        {
            // The copy is initialized from the same egg instance and time definition, then plays
            // the slot's boost animations.
            itemCtrl.InitWithLivingInstance( eggInstance, eggInstance.eggTimeDefinition, itemCtrl.sbc );
            itemCtrl.ApplyBoostAnimations(sbc.slotIndex);

            if (itemCtrl.timerBehaviour != null)
            { 
                // When the shown copy's timer reaches zero, the popup closes.
                itemCtrl.timerBehaviour.OnTimerReachedZero += ClosePopup;
            }   
        }
        
    }
}
