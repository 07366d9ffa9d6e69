/*
 * Shows an exchange of one currency for coins. Init fills a cost side and a gain side from an IAP
 * record, with amounts, localized names and icon prefabs, and sets the pay button's price, icon
 * and tint. BuyCoins checks the balance, asks PlayerManager to make the exchange, logs it, shows
 * the coin reward popup and closes itself.
 */
using System.Linq;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PopupBuyCoins : PopupBaseController {
    [SerializeField] private Text descriptionText;

    // From
    [SerializeField] private Text fromAmountText;
    [SerializeField] private Text fromText;
    [SerializeField] private Transform fromImage;

    // To
    [SerializeField] private Text toAmountText;
    [SerializeField] private Text toText;
    [SerializeField] private Transform toImage;

    [Header("Pay button stuff")]
    [SerializeField] private Text priceButtonText;
    [SerializeField] private Text descriptionBuyText;
    [SerializeField] private GameObject coinImage;
    [SerializeField] private GameObject gemImage;

    //Not Enough Coins Text Tinting
    [SerializeField] private NotEnoughCoinsTextTinting costTextTinter;

    /// <summary>
    /// Store record set by Init and read again by BuyCoins, so Init must run first.
    /// </summary>
    private IAP item;

    public void Init(IAP item) {
        this.item = item;

        fromAmountText.text = item.chargesAmount.ToString();
        fromText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(item.chargesType);

        // Both containers are emptied first so that repeated Init calls do not stack icons.
        Jalvinix.Common.Utils.RemoveAllChildren(fromImage);
        Jalvinix.Common.Utils.RemoveAllChildren(toImage);

        // The prefab is loaded by the resource path in the record and parented without keeping its
        // world position, so it takes the container's layout.
        Object.Instantiate(Resources.Load(item.chargesPrefab), fromImage, false);

        toAmountText.text = item.givenAmount.ToString();
        toText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(item.givenName);
        Object.Instantiate(Resources.Load(item.givenPrefab), toImage, false);

        // Pay button stuff
        descriptionBuyText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(item.descriptionBuy);

        priceButtonText.text = item.chargesAmount.ToString();

        // if the tinter was setup from Unity editor
        if (costTextTinter != null) {
            // chargesType maps "GEM" to GEM, "COIN" to COIN and any other string to TICKET.
            costTextTinter.currencyToCheck = item.chargesType == "GEM" ? Currencies.GEM : item.chargesType == "COIN" ? Currencies.COIN : Currencies.TICKET;
            costTextTinter.requiredCoins = item.chargesAmount;
        }

        DisplayProperCurrencyInPayButton(item.chargesType == "GEM" ? Currencies.GEM : item.chargesType == "COIN" ? Currencies.COIN : Currencies.TICKET);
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

    #region Buy Logic

    public void BuyCoins() {
        // When funds are short, the popup is hidden and the store is opened if it is not already
        // showing.
        if (!Singleton<PlayerManager>.Instance.HasEnoughCurrency(item.chargesType, item.chargesAmount)) {
            HidePopup();

            Util.OpenStoreIfNotVisible();
            return;
        }

        bool couldBePurchased = Singleton<PlayerManager>.Instance.BuyCoins(item);
        // If PlayerManager refuses the exchange, the popup stays open and nothing is logged.
        if (!couldBePurchased) return;

        Singleton<AnalyticsManager>.Instance.CoinsPackPurchased(item.chargesAmount, item.id);

        // The reward is built from the COIN_01 record with its amount replaced by the given
        // amount.
        Coin coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_01"))
        {coinsAmount = item.givenAmount};

        PopupGetCoinController pgcc = Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();
        pgcc.Init(coin, false, false, true, true);

        // The popup is visible here, so toggling closes it; unlike HidePopup, this does not raise
        // OnPopupClose.
        ToggleVisibility();
    }

    #endregion
}
