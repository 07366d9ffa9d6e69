/*
 * Fills and toggles the store popup. AddItem places each purchasable item into the coin, gem or
 * special gem list. The premium gem section is shown, or swapped for a no-connection notice, as
 * InitializationManager reports going online or offline. Start waits for initialization before
 * subscribing, and OnDestroy removes the handlers. After a purchase, storeItemBought supplies the
 * prefab for the gem-received popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using Jalvinix.Common;

public class PopupStoreController : PopupBaseController {
    
    #region PRIVATES

    // Inspector  
    [SerializeField]
    private GameObject StoreItemPrefab;
    [SerializeField]
    private GameObject CoinContent;
    [SerializeField]
    private GameObject GemContent;
    [SerializeField]
    private GameObject GemStore; 
    [SerializeField]
    private GameObject GemSpecialContent;
    [SerializeField] 
    private GameObject ShowNoConnectionToInternet;
    [SerializeField]
    private GameObject FreeGems;
    #endregion PRIVATES

    #region PUBLICS
    #endregion PUBLICS

    /// <summary>
    /// Set from outside; ShowGemReceivedPopup does nothing while it is null.
    /// </summary>
    [HideInInspector]
    public IAP storeItemBought;

    #region MEHTODS
    // Unity  

    IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        InitializationManager.Instance.OnGoingOnline += GoingOnline;
    }

    // Class's functions  

    public void ShowGemReceivedPopup(int newAmount, int oldAmount, bool enableSound = true) {
        // Only a gain opens the popup: new 150 and old 100 give 50 gems shown, while a spend or no
        // change gives zero or less and nothing happens.
        int amountDifference = newAmount - oldAmount;
        if (amountDifference > 0 && this.storeItemBought != null) {
            GameObject popup = PopupManager.Instance.GetPopup("PopupGetGem");
            PopupGetGemController popupGetGem = popup.GetComponent<PopupGetGemController>();
            popupGetGem.Init(this.storeItemBought.givenPrefab, amountDifference);
            popupGetGem.ShowPopup();
        }        
    }

    /// <summary>
    /// Empties only the two gem lists and leaves coin items in place; null containers are skipped.
    /// </summary>
    public void ClearPremiumContentItems() {
        if (this.GemContent != null) {
            Utils.RemoveAllChildren(this.GemContent.transform);
        }

        if (this.GemSpecialContent != null) {
            Utils.RemoveAllChildren(this.GemSpecialContent.transform);
        }
    }

    public void AddItem(IAP item) {
        Transform replaceableTransform = null;
        // The huge gem pack is kept out of the plain gem list so it lands only in the special
        // list; an item of any other type gets no container and is not instantiated.
        if (item.givenType == Currencies.COIN.ToString()) {
             replaceableTransform = CoinContent.transform;
        } else if (item.givenType == Currencies.GEM.ToString() && item.id != "com.rensavia.clawberta.gemshuge" ) {
            replaceableTransform = GemContent.transform;
        } else if (item.id == "com.rensavia.clawberta.gemshuge") {
            replaceableTransform = GemSpecialContent.transform;
        }
        if (replaceableTransform != null) {
            GameObject itemPrefab = AssetHelper.InstantiateAsset(item.itemPrefab, replaceableTransform);
            // The spawned prefab must carry a StoreItemController, which is handed both the item
            // and this store.
            itemPrefab.GetComponent<StoreItemController>().Init(item, this);
        }
    }

    public void HidePremiumStore() {
        GemStore.SetActive(false);
        FreeGems.SetActive(false);
        ShowNoConnectionToInternet.SetActive(true);
    }

    public void ShowPremiumStore() {
        GemStore.SetActive(true);
        FreeGems.SetActive(true);
        ShowNoConnectionToInternet.SetActive(false);
    }

    public void ButtonOnline() {
        InitializationManager.Instance.InitInternetFeatures();
    }

    /// <summary>
    /// When the store is hidden, opening it always shows the premium section as well, even if the
    /// last online check hid it; when visible, the base class handles the toggle.
    /// </summary>
    public override void ToggleVisibility() {
        if (!this.IsVisible()) {
            this.ShowPopup();
            ShowPremiumStore();
        } else {
            base.ToggleVisibility();
        }
    }
    public void OpenOfferWallPopUp() {
        Util.OfferWallExit();
        ToggleVisibility();
    }
    // Events  
    private void GoingOnline(bool online) {
        if (!online) {
            HidePremiumStore();
        } else {
            ShowPremiumStore();
        }
    }

    // Destructor  
    private void OnDestroy() {
        if (PlayerManager.Instance != null) {
            PlayerManager.Instance.OnChangePremiumCurrency -= this.ShowGemReceivedPopup;
        }
        if (InitializationManager.Instance != null) {
            InitializationManager.Instance.OnGoingOnline -= GoingOnline;
        }
    }
    #endregion MEHTODS
}
