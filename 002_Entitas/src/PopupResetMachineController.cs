/*
 * Lets the player reset the current machine for free, by paying its reset currency, or by watching
 * a rewarded ad, and keeps the popup's buttons matched to what is available. Start waits for
 * initialization, looks up the current Machine record and fills in the contents. ToggleVisibility
 * refreshes the contents before each show and chooses between the ad button and its cooldown
 * button. Every reset path goes through ResetMachine, which either hands the work to the timer
 * controller or creates a reset entity directly. The isReseting flag blocks a second request while
 * a reset runs.
 */
using System.Collections;
using System.Linq;
using Jalvinix.Common;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class PopupResetMachineController : PopupBaseController
{
    #region SERIALIZED FIELDS
    [SerializeField] private Transform currencyImage;
    [SerializeField] private Text      currencyAmount;
    [SerializeField] private Text      currencyName;
    [SerializeField] private Text      currencyButtonAmount;
    [SerializeField] private ResetMachineTimerController resetMachineTimerController;
    [SerializeField] private NotEnoughCoinsTextTinting notEnoughTextTinting;
    
    [Header("Free elements")]
    [SerializeField] private GameObject freeButton;
    [SerializeField] private GameObject freeContentContainer;
    [SerializeField] private GameObject nonFreeContentContainer;
    [SerializeField] private GameObject nonFreeButton;
    [SerializeField] private GameObject buyWithAdButton;
    [SerializeField] private GameObject cooldownBuyWithAdButton;
    #endregion
    
    #region Resetting

    private bool _isReseting;
    private Machine machine;

    /// <summary>
    /// The free and paid paths set this true before calling ResetMachine; it is set false either
    /// right away or by the timer controller's completion callback.
    /// </summary>
    private bool isReseting
    {
        get { return _isReseting; }
        set
        {
            _isReseting = value;
            
            // If we stop resetting, let's refresh the buttons
            if( !_isReseting ) RefreshResettingContents();
        }
    }

    private IEnumerator Start()
    {
        while( !Singleton<InitializationManager>.Instance.IsReady() )
        {
            yield return null;
        }

        // FirstOrDefault gives null when no machine matches the current id;
        // ChargeGemsAndResetTheMachine repeats the lookup in that case.
        machine = Singleton<DAO>.Instance.data.Areas.Machine.FirstOrDefault( x => x.id == Singleton<PlayerManager>.Instance.GetCurrentMachine() );
        

        RefreshResettingContents();
    }
    
    #endregion

    /// <summary>
    /// true shows the free layout, false shows the paid layout. The cooldown button is always
    /// hidden here, and ToggleVisibility decides it afterwards.
    /// </summary>
    private void DisplayFreeElements( bool show )
    {
        // Free elements
        freeContentContainer.SetActive( show );
        freeButton.SetActive( show );
    
        // Non free elements
        nonFreeContentContainer.SetActive( !show );
        nonFreeButton.SetActive( !show );
        if (!show)
        {
            // Ad button in case there is any connection
            buyWithAdButton.SetActive(Utils.CheckForInternetConnection("http://www.google.com"));
        }
        else
        {
            buyWithAdButton.SetActive( false );
        }

        cooldownBuyWithAdButton.SetActive( false );
    }
    
    private void RefreshResettingContents()
    {
        // Any remaining free reset wins. Otherwise the price is emptyResetPrice when
        // ItemsHelper.GetItems() is empty and resetPrice when it is not.
        if( Singleton<PlayerManager>.Instance.GetFreeResetsAmount() > 0 ) DisplayFreeElements( true );
        else
        {
            DisplayFreeElements( false );

            // Calculate the amount of coins to reset
            var resetAmount = ItemsHelper.GetItems().Count == 0 ? machine.emptyResetPrice : machine.resetPrice;
            
            if (notEnoughTextTinting != null)
            {
                // Points the tint at the machine's reset currency and price so the text can show
                // when the player cannot afford it.
                notEnoughTextTinting.currencyToCheck = Util.CurrencyWithId(machine.resetCurrency);
                notEnoughTextTinting.requiredCoins = resetAmount;    
            }

            // Replaces the currency icon with a fresh instance of the machine's currency prefab.
            Utils.RemoveAllChildren(currencyImage);
            Instantiate(Resources.Load(machine.resetCurrencyPrefab) as GameObject, currencyImage, false);
            // The body text and the button text always show the same price.
            currencyButtonAmount.text = currencyAmount.text = resetAmount.ToString();
            currencyName.text = CurrenciesDicticionary.dict[machine.resetCurrency];
        }
    }
    
    public override void ToggleVisibility()
    {
        // When hidden, the popup is about to open, so its contents are rebuilt first; when
        // visible, it is about to close, so the tutorial arrow is hidden.
        if (!IsVisible())
        {
            RefreshResettingContents();
        }
        else if (resetMachineTimerController != null)
        {
            resetMachineTimerController.ShowHideTutorialArrow(false);
        }

        base.ToggleVisibility();
        
        // BUY WITH AD button cooldown behaviour
        if (Singleton<PlayerManager>.Instance.GetFreeResetsAmount() <= 0)
        {
            // While the stored cooldown lies in the future, for example now + 300 seconds, the
            // cooldown button replaces the ad button; once it has passed, the ad button returns if
            // there is a connection.
            if (Singleton<PlayerManager>.Instance.GetAdMachineCooldown(machine.id) > UnbiasedTime.Instance.Now())
            {
                cooldownBuyWithAdButton.SetActive(true);
                cooldownBuyWithAdButton.GetComponent<PayWithAdCooldownController>().Init(machine);
                buyWithAdButton.SetActive(false);
            }
            else
            {
                cooldownBuyWithAdButton.SetActive(false);
                buyWithAdButton.SetActive(Utils.CheckForInternetConnection("http://www.google.com"));
            }
        }
    }
    
    #region Resetting Behaviour

    public void ResetMachineForFree()
    {
        if( isReseting ) return;

        isReseting = true;
        
        // The free reset is marked as redeemed before the reset runs.
        Singleton<PlayerManager>.Instance.SetFreeResetRedeemed( true );
        
        ResetMachine();
        
        ToggleVisibility();
    }

    public void ChargeGemsAndResetTheMachine()
    {
        if( isReseting ) return;
        
        if (machine == null)
        {
            machine = Singleton<DAO>.Instance.data.Areas.Machine.FirstOrDefault(x =>
                x.id == Singleton<PlayerManager>.Instance.GetCurrentMachine());
        }

        // The price is recomputed at tap time so it matches the current item count.
        var resetAmount = ItemsHelper.GetItems().Count == 0 ? machine.emptyResetPrice : machine.resetPrice;

        // When the player cannot pay, the store opens and nothing is charged or reset.
        if( !Singleton<PlayerManager>.Instance.HasEnoughCurrency( machine.resetCurrency, resetAmount ) )
        {
            Util.OpenStore();
            return;
        }

        isReseting = true;
        
        // The currency is charged before the reset starts.
        Singleton<PlayerManager>.Instance.ChargeCurrency( machine.resetCurrency, resetAmount );
        Singleton<AnalyticsManager>.Instance.MachineResetedWithGems( resetAmount );

        ResetMachine();
        
        ToggleVisibility();
    }

    private void ResetMachine()
    {
        // With a timer controller, isReseting stays true until its callback; without one, a reset
        // entity is created and the flag is cleared at once, which also refreshes the buttons.
        if( resetMachineTimerController != null )
        {
            resetMachineTimerController.ShowHideTutorialArrow( false );
            resetMachineTimerController.ResetMachine( () => isReseting = false );
        }
        else
        {
            // Reset the machine's content
            Contexts.sharedInstance.game.CreateEntity().IsResetContent( true );
            
            Singleton<PlayerManager>.Instance.AddMachineResets( true );
            
            isReseting = false;
        }
        
        // The daily reset task is counted on every path, the ad path included.
        Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("RESET_MACHINE");
    }

    public void ResetMachineViewingAd()
    {
        // The ad path only checks the flag and does not set it.
        if( isReseting ) return;
        
        Singleton<AdManager>.Instance.RewardWithAd( ( success ) =>
        {
            ResetMachineWithAdCallback( success );
        } );
    }

    private void ResetMachineWithAdCallback( bool success )
    {
        // A failed or skipped ad does nothing.
        if( success )
        {
            Singleton<AnalyticsManager>.Instance.MachineResetedWithAd();
            ResetMachine();
            // The cooldown ends adCooldown seconds from now; with adCooldown 600 the ad option
            // returns after ten minutes, as tested in ToggleVisibility.
            Singleton<PlayerManager>.Instance.SetAdMachineCooldown(machine.id, UnbiasedTime.Instance.Now().AddSeconds(machine.adCooldown));
            buyWithAdButton.SetActive(Utils.CheckForInternetConnection("http://www.google.com"));
            cooldownBuyWithAdButton.SetActive(false);
            HidePopup();
        }
    }
    
    #endregion
}
