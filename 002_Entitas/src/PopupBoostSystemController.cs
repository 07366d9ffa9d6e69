/*
 * Handles a boost request. Init fills the popup, then either charges the boost's in-game currency
 * and activates the boost, or, when the player has too little, shows the popup so the boost can be
 * bought with gems through BuyBoost. Both paths end in BuyBoostForSlot, which re-enables the boost
 * button and starts the slot animations.
 */
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class PopupBoostSystemController : PopupBaseController {
    [SerializeField] private Text title;
    [SerializeField] private Text description;
    [SerializeField] private Text amountOfBoosts;
    [SerializeField] private Text cost;

    private Boost boost;
    private BoostController bc;

    //Booster icons
    [SerializeField] private Transform boosts;

    //Not Enough Coins Text Tinting
    [SerializeField] private NotEnoughCoinsTextTinting tinting;

    #region Init and Setup

    public void Init(Boost boost, BoostController bc) {
        this.boost = boost;
        cost.text = boost.gemCost.ToString();
        this.bc = bc;

        //Init NotEnoughCurrencyTinter
        tinting.requiredCoins = this.boost.gemCost;

        // Setup the texts
        title.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.title_key);
        description.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.description_key);

        //Display what needed
        int hasNumberOfPoints = Singleton<PlayerManager>.Instance.GetInGameCurrencyAmount(boost.currencyName);
        // Example: with 3 points and a currencyCost of 5 the popup opens; with 5 or more points
        // the points are spent and the popup never shows.
        if (hasNumberOfPoints < boost.currencyCost) {
            ShowBoostIcon();
            ShowPopup();
        } else if (Singleton<PlayerManager>.Instance.SpendInGameCurrency(boost.currencyName, boost.currencyCost, false)) {
            BuyBoostForSlot();
        }
    }

    #endregion

    #region Buy Logic

    public void BuyBoost() {
        if (Singleton<PlayerManager>.Instance.SpendGems(boost.gemCost)) {
            Singleton<AnalyticsManager>.Instance.BoostPurchased(boost.gemCost, boost.id);

            BuyBoostForSlot();

            HidePopup();
        } else {
            Util.OpenStore();
        }
    }

    private void BuyBoostForSlot() {
        bc.ButtonActive(true);

        // Looked up by hierarchy path on each purchase, so renaming or moving that object makes
        // Find return null.
        SlotsController sc = GameObject.Find("CanvasBottomUI/SlotsContainer").GetComponent<SlotsController>();
        sc.ApplyBoostAnimations();
    }

    #endregion

    #region Booster Icon Visual Logic
    /// <summary>
    /// Hides every icon, then shows only the child named after the boost id; if no child matches,
    /// no icon is shown.
    /// </summary>
    private void ShowBoostIcon() {
        Jalvinix.Common.Utils.HideAllChildren(boosts);

        Transform boostGo = boosts.Find(boost.id);
        if (boostGo != null) boostGo.gameObject.SetActive(true);
    }

    #endregion
}
