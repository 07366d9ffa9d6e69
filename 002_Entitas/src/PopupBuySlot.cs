/*
 * Generic pay popup. A Barter supplies the description, price, currency and the action to run on
 * payment, and BuySlot runs that action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupBuySlot : PopupBaseController {
    #region Subclasses
    /// <summary>
    /// Everything Init needs to fill the popup; the currency selects both the button icon and the
    /// currency the tinter checks.
    /// </summary>
    public struct Barter {
        public string mainDescription;
        public int cost;
        public Currencies currency;
        public Action onPayButtonTap;
    }
    #endregion

    #region Serialized Unity Inspector Fields

    [SerializeField] private Text descriptionText;

    [Header("Pay button stuff")]
    [SerializeField] private Text priceButtonText;
    [SerializeField] private GameObject coinImage;
    [SerializeField] private GameObject gemImage;

    //Not Enough Coins Text Tinting
    [SerializeField] private NotEnoughCoinsTextTinting costTextTinter;

    #endregion

    #region Private Fields

    /// <summary>
    /// Action from the last Barter, cleared after one use.
    /// </summary>
    private Action onPayButtonTap;

    #endregion

    #region Init/Setup

    public void Init(Barter barter) {
        descriptionText.text = barter.mainDescription;
        priceButtonText.text = barter.cost.ToString();

        // if the tinter was setup from Unity editor
        if (costTextTinter != null) {
            costTextTinter.currencyToCheck = barter.currency;
            costTextTinter.requiredCoins = barter.cost;
        }

        DisplayProperCurrencyInPayButton(barter.currency);

        this.onPayButtonTap = barter.onPayButtonTap;
    }

    private void DisplayProperCurrencyInPayButton(Currencies currency) {
        
        switch (currency) {
            case Currencies.COIN:
                coinImage.SetActive(true);
                gemImage.SetActive(false);
                break;
            case Currencies.GEM:
                coinImage.SetActive(false);
                gemImage.SetActive(true);
                break;
        }
        
    }
    #endregion

    #region Buy Logic

    public void BuySlot() {
        if (onPayButtonTap != null) {
            onPayButtonTap();
            // Cleared after running, so a second tap does nothing until Init supplies a new
            // action.
            onPayButtonTap = null;
        }
    }
    #endregion
}
