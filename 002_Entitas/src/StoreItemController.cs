/*
 * Fills one store entry from an IAP record and buys it when tapped. Init must run before OnEnable
 * or BuyItem can read the item: it swaps in the currency icon, writes the name, amount and price,
 * and caches the buy-coins popup. Items paid with premium currency show the price text from
 * IAPController and go through a purchase that blocks the UI until its callback returns.
 * Gem-priced items hand the record to the buy-coins popup instead. When the entry belongs to the
 * store popup, the premium item being bought is recorded there.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemController : MonoBehaviour
{

	[SerializeField]
	GameObject Coin;
	[SerializeField]
	GameObject Gem;
	[SerializeField]
	GameObject Premium;
	[SerializeField]
	Transform currencyImage;
	[SerializeField]
	Text currencyValue;
	[SerializeField]
	Text currencyType;
	[SerializeField]
	Text buyButtonText;

	/// <summary>
	/// Set only by Init; OnEnable and BuyItem both read its fields.
	/// </summary>
	IAP item;

	/// <summary>
	/// The buyCoinsPopup prefab
	/// </summary>
	GameObject buyCoinsPopup;
	/// <summary>
	/// A refenrece to the popup buy coins controller
	/// </summary>
	PopupBuyCoins pbc;
	/// <summary>
	/// The popup store controller reference
	/// </summary>
	PopupStoreController popupStore;

	/// <summary>
	/// Initialize the object
	/// </summary>
	/// <param name="item">Item.</param>
	public void Init (IAP item, PopupStoreController popupStore = null)
	{
		this.popupStore = popupStore;
		// Clears the previous icon so a reused entry shows only the prefab loaded next.
		Jalvinix.Common.Utils.RemoveAllChildren (currencyImage);
		Instantiate (Resources.Load (item.givenPrefab) as GameObject, currencyImage, false);
		currencyType.text = item.givenName;
		currencyValue.text = item.givenAmount.ToString ();
		// The charged amount as a plain number, replaced just below by the store price when the
		// item costs premium currency.
		buyButtonText.text = item.chargesAmount.ToString ();
		this.item = item;
		buyCoinsPopup = Singleton<PopupManager>.Instance.GetPopup ("PopupBuyCoins");
		pbc = buyCoinsPopup.GetComponent<PopupBuyCoins> ();
		if (item.chargesType == Currencies.PREMIUM.ToString ()) {
			buyButtonText.text = Singleton<IAPController>.Instance.GetPrice (item.id);
		}
	}

	public void OnEnable ()
	{
		// Reads the store price again each time the entry is shown.
		if (item.chargesType == Currencies.PREMIUM.ToString ()) {
			buyButtonText.text = Singleton<IAPController>.Instance.GetPrice (item.id);
		}
	}

	/// <summary>
	/// Buy the item based on its charges type
	/// </summary>
	public void BuyItem ()
	{

		// if we are on the store popup, dont give instant uag reward
		if (popupStore != null) {
			// Cleared first, so a gem purchase leaves no earlier premium item recorded on the
			// store popup.
			popupStore.storeItemBought = null;
		}
		PopupGetCoinController.lastCoinsAdAt = Time.time - 50f;
			
		if (item.chargesType == Currencies.PREMIUM.ToString ()) 
		{
			if (popupStore != null)
			{
				popupStore.storeItemBought = item;

			}
			// The block is lifted inside the callback on both the success and the failure path.
			Util.BlockUI ();
			Singleton<IAPController>.Instance.BuyConsumable (item.id, 
				(response) => {
					if (response.response) {
						//Call this method to give loot to player in case of the transaction processed successfully
						Singleton<PlayerManager>.Instance.GiveStoreItemToPlayer (response.purchaseId);
						// Read after the item is given, so the first value is the new balance and
						// the second subtracts givenAmount from it: a balance of 120 after buying
						// 100 passes 120 and 20.
						int possibleOldAmount = Singleton<PlayerManager>.Instance.GetPremiumCurrency();
						
						
						if (popupStore != null) {
							popupStore.ShowGemReceivedPopup( possibleOldAmount, possibleOldAmount-item.givenAmount, true);
						}

					}

					Util.UnBlockUI ();

				}
			);
		}

		// A separate check, so a record charged in any other currency only gets the bookkeeping
		// above.
		if (item.chargesType == Currencies.GEM.ToString ()) {
			pbc.Init (item);
			pbc.ToggleVisibility ();
		}
	}
}
