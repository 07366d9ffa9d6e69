/*
 * Confirmation popup for buying a hat. Init stores the hat and a purchase callback, replaces the
 * preview with an instance of the hat's UI prefab, shows the price and the name as a localization
 * key, and opens the popup. ConfirmBuyHat then either charges the player or sends them to the
 * store.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirmBuyHatController : PopupBaseController
{

    [SerializeField]
    Transform hatImageContainer;

    [SerializeField]
    Text hatName;

    [SerializeField]
    Text hatButtonPrice;

    Action onBuyAction;
    Hat hatToBuy;

    public void Init(Hat hatToBuy, Action onBuyAction)
    {
        this.hatToBuy = hatToBuy;
        this.onBuyAction = onBuyAction;
        Util.ClearChildElements(hatImageContainer.transform);
        var go = Instantiate(Resources.Load(hatToBuy.uiAsset) as GameObject, hatImageContainer, false);
        hatButtonPrice.text = hatToBuy.buyPrice.ToString();
        hatName.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(hatToBuy.name);
        ShowPopup();
    }

    /// <summary>
    /// With too little of the hat's currency, this opens the store and hides the popup without
    /// charging or calling back. Otherwise it charges the price, invokes the callback and hides.
    /// </summary>
    public void ConfirmBuyHat()
    {
        if (!Singleton<PlayerManager>.Instance.HasEnoughCurrency(this.hatToBuy.buyCurrency, this.hatToBuy.buyPrice))
        {
            Util.OpenStore();
            ToggleVisibility();
            return;
        }

        Singleton<PlayerManager>.Instance.ChargeCurrency(this.hatToBuy.buyCurrency, this.hatToBuy.buyPrice);

        if(onBuyAction != null)
        {
            onBuyAction();
        }

        ToggleVisibility();
    }

}
