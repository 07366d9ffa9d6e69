/*
 * Drives the hat popup: a paged grid of hats, a detail panel for one hat with buy, equip and
 * unlock controls, and a gacha page. Page buttons live in pageButtonControllers, where index 0 is
 * the gacha button and index k is page k. currentPage uses the same numbering, so ShowPageItems(0)
 * switches to the gacha. Init builds the buttons once, shows the current page and a hat, and
 * subscribes to swipes. Buying routes through GrantHat so the panel and the collection update
 * after a purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System;
using Jalvinix.Common;

public class PopupHatSelectorController : PopupBaseController
{
	#region Variables
	/// <summary>
	/// rows times itemsPerRow gives itemsPerPage; with the defaults of 3 rows of 4, each page holds
	/// 12 hats.
	/// </summary>
	[SerializeField]
	private int rows = 3;
	[SerializeField]
	private int itemsPerRow = 4;

	// Hat content
	[Header("Selected Hat")]
	[SerializeField]
	private GameObject selectedHatContent;
	[SerializeField]
	private GameObject hatContainer;
	[SerializeField]
	private Text hatName;
	[SerializeField]
	private Text hatDescription;

	//Buy / Equip / Unlock
	[Header("Buy / Equip / Unlock")]
	[SerializeField]
	private GameObject buyNowButton;
	[SerializeField]
	private Text buyNowButtonPrice;
	[SerializeField]
	private GameObject buyNowButtonWithRealMoneyButton;
	[SerializeField]
	private Text buyNowWithRealMoneyButtonPrice;
	[SerializeField]
	private GameObject buyButtonFree;
	[SerializeField]
	private GameObject buyButtonPayed;
	[SerializeField]
	private GameObject equipNowButton;
	[SerializeField]
	private GameObject unlockHintContainer;
	[SerializeField]
	private Text unlockHintText;
	[SerializeField]
	private NotEnoughCoinsTextTinting notEnoughCurrencyController;
	[SerializeField]
	private GameObject equippedContainer;

	// Page-related
	[Header("Collection stuff")]
	[SerializeField]
	private Text amountOfItems;
	/// <summary>
	/// Id last passed through ShowSelectedHat; showing it again skips the page change and the scale
	/// animation.
	/// </summary>
	private string lastHatShown;
	/// <summary>
	/// Filled on the first Init; index 0 is the gacha button and index k is the button for page k.
	/// </summary>
	private List<PageButtonController> pageButtonControllers = new List<PageButtonController>();
	[SerializeField]
	private GameObject pageButtonsContainer;
	[SerializeField]
	private GameObject pageNumberPrefab;
	[SerializeField]
	private HatCollectionController collectionController;
	private int amountOfPages;
	private PageButtonController previousSelectedPageButton;

	// Gacha
	[Header("Hat Gacha")]
	[SerializeField]
	private GameObject HatSelector;
	[SerializeField]
	private GameObject HatGacha;
	public HatGachaController hgcontroller;

	[SerializeField]
	private SwipeDetectorController swipeDetectorController;

	private int itemsPerPage
	{
		get
		{
			return itemsPerRow * rows;
		}
	}

	/// <summary>
	/// Uses the page-button numbering, so 0 means the gacha page and 1 to amountOfPages are hat
	/// pages.
	/// </summary>
	private int currentPage = 1; // Initially the first page should show.
	System.Random rnd = new System.Random( );
	// Used for "buy" function
	private string currentDisplayedHatId;

	/// <summary>
	/// Removes the handler that Init adds; Init subscribes on every call.
	/// </summary>
	private void OnDisable() {
		swipeDetectorController.OnSwipeEvent -= OnSwipeEvent;
	}
	#endregion

	#region MAIN_METHODS
	public void Init( string hatToDisplay = null )
	{
		swipeDetectorController.OnSwipeEvent += OnSwipeEvent;
		//Initialize all items to display
		int amountOfHats = Hat.GetAllHats().Count;
		int ownedItems = Singleton<PlayerManager>.Instance.GetOwnedHats().Count;
		amountOfItems.text = string.Format( "{0}/{1}", ownedItems, amountOfHats );

		// PAGINATION
		amountOfPages = Mathf.CeilToInt( (float)amountOfHats / itemsPerPage );

		// Page buttons are built only on the first Init. With 30 hats and 12 per page,
		// amountOfPages is ceil(30/12) = 3, giving the gacha button plus pages 1 to 3.
		if( pageButtonControllers.Count == 0)
		{
			ShowAvailablePages( (currentPage -1) * itemsPerPage, amountOfPages, currentPage  );
		}
		ShowPageItems( currentPage );

		// When no hat is asked for, the detail panel shows the equipped hat.
		if( string.IsNullOrEmpty( hatToDisplay ) )
		{
			hatToDisplay = Singleton<PlayerManager>.Instance.GetCurrentHatId();
		}
		ShowSelectedHat( hatToDisplay );

		ShowPageIndicators();
	}

	private void AnimateContent()
	{
		// Starts from zero scale so the tween pops the panel up to full size in 0.15 s.
		selectedHatContent.transform.localScale = Vector3.zero;
		selectedHatContent.transform.DOScale( Vector3.one, 0.15f ).SetEase( Ease.InBounce );
	}

	/*
	 * Given an id, will determine on which page he/she lives and changes the selected page button to it.
	 */
	private void ChangePageWithHat( string hatId)
	{
		// Example with 12 per page: hatIndex 14 gives pageWithItem 14/12+1 = 2. From page 1, which
		// holds elements 0 to 11, index 14 lies outside, so page 2 is shown. An index of -1 leaves
		// the page unchanged.
		int hatIndex = Singleton<HatManager>.Instance.GetHatIndex(hatId);
		var firstElementInCurrentPage = Mathf.Max(0,(currentPage-1)*itemsPerPage);
		var lastElementInCurrentPage = (currentPage)*itemsPerPage;
		var pageWithItem = (hatIndex / itemsPerPage) + 1;

		if( hatIndex != -1)
		{
			if( pageWithItem != currentPage ){
			if( hatIndex < firstElementInCurrentPage || hatIndex >= lastElementInCurrentPage){
				ShowPageItems(hatIndex / itemsPerPage + 1);
			}}
		}
	}

	/*
	 * Show the segregated/detailed info of a single hat and animate container.
	 */ 
	public void ShowSelectedHat( string hatId )
	{
		if( string.IsNullOrEmpty( hatId ) )
			return;
		
		if( hatId == lastHatShown )
		{
			// In case the player plays and then go back in the same session.
			RefreshSelectedHatInfo( hatId );
			RefreshBuyAndEquipButton( hatId );
			return;
		}
		// A new hat first moves the grid to its page, then animates and fills the panel.
		ChangePageWithHat(hatId);
		AnimateContent();

		lastHatShown = hatId;
		RefreshSelectedHatInfo( hatId );
		RefreshBuyAndEquipButton( hatId );
		// Read later by the equip and buy handlers, which act on this id.
		currentDisplayedHatId = hatId;
	}

	// Used mainly from the gacha
	public void SelectHatWithId(string hatId)
	{
		if( collectionController != null )
		{
			collectionController.SelectHatWithId(hatId);
		}
	}
	#endregion

	#region INNER_SEGREGATION_METHODS
	private void RefreshSelectedHatInfo( string hatId )
	{
		// Replaces the preview with a fresh instance of the hat's UI asset, loaded from Resources.
		Hat selectedHat = Singleton<HatManager>.Instance.GetHat( hatId );

		Utils.RemoveAllChildren( hatContainer.transform );
		Instantiate( Resources.Load(selectedHat.uiAsset) as GameObject, hatContainer.transform, false );

		hatName.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( selectedHat.name );
		hatDescription.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( selectedHat.description );
	}

	private void RefreshBuyAndEquipButton( string hatId )
	{
		Hat selectedHat = Singleton<HatManager>.Instance.GetHat(hatId);

		bool hatIsBuyable = Singleton<HatManager>.Instance.IsHatBuyable( hatId );
		bool hatIsFree = Singleton<HatManager>.Instance.IsHatFree( hatId );
		
		// Buyable hats show either the free or the paid buy badge. An empty iap id means the price
		// is in in-game currency; otherwise the price string comes from IAPController.
		if( hatIsBuyable )
		{
			buyButtonFree.SetActive( hatIsFree );
			buyButtonPayed.SetActive( !hatIsFree );
			// Regular In-game currency Buy.
			if( string.IsNullOrEmpty( selectedHat.iap ) )
			{
				buyNowButton.SetActive( true );
				buyNowButtonPrice.text = selectedHat.buyPrice.ToString();
				buyNowButtonWithRealMoneyButton.SetActive( false );
			}
			else // Buying with REAL MONEY :D
			{
				buyNowButton.SetActive( false );
				buyNowButtonWithRealMoneyButton.SetActive( true );

				buyNowWithRealMoneyButtonPrice.text = Singleton<IAPController>.Instance.GetPrice( selectedHat.iap );
			}

			if( notEnoughCurrencyController != null )
			{
				// Lets the tint component compare the player's balance in the hat's currency with
				// the price.
				notEnoughCurrencyController.currencyToCheck = selectedHat.buyCurrency.CurrencyWithId();
				notEnoughCurrencyController.requiredCoins = selectedHat.buyPrice;
			}
		}
		else
		{
			buyNowButton.SetActive(false);
			buyNowButtonWithRealMoneyButton.SetActive(false);
		}

		// Equipping hat
		bool playerOwnsHat = Singleton<HatManager>.Instance.PlayerOwnsThisHat(hatId) && Singleton<PlayerManager>.Instance.GetCurrentHatId() != hatId;
		// playerOwnsHat above is true only for an owned hat that is not equipped, so the equip
		// button and the equipped marker are never on together.
		bool playerHasHatEquipped = Singleton<PlayerManager>.Instance.GetCurrentHatId() == hatId;
		// The unlock hint is only for hats that can't be bought, aren't free and aren't owned.
		bool showUnlockHint = !hatIsBuyable && !Singleton<HatManager>.Instance.PlayerOwnsThisHat( hatId ) && !hatIsFree;
		unlockHintContainer.SetActive(showUnlockHint);
		if( showUnlockHint )
		{
			unlockHintText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( selectedHat.howToUnlock );
		}

		equipNowButton.SetActive( playerOwnsHat );
		equippedContainer.SetActive( playerHasHatEquipped );
	}

	public void OnEquipNowTap()
	{
		// Does nothing unless the displayed hat is owned.
		if( !Singleton<HatManager>.Instance.PlayerOwnsThisHat(currentDisplayedHatId ) )
			return;

		Singleton<HatManager>.Instance.ChangeHat( Singleton<HatManager>.Instance.GetHat(currentDisplayedHatId) );
	}

	#endregion

	#region BUYING
	/// <summary>
	/// There are three routes. A free hat is granted at once. An in-game-currency hat asks for
	/// confirmation when it is affordable, or opens the store when it is not. A hat with an iap id
	/// goes through a consumable purchase with the UI blocked. The callbacks read
	/// currentDisplayedHatId when they run.
	/// </summary>
	public void BuySelectedHat()
	{
		Hat selectedHat = Singleton<HatManager>.Instance.GetHat(currentDisplayedHatId);
		bool isFree = Singleton<HatManager>.Instance.IsHatFree(currentDisplayedHatId );

		if( !isFree )
		{
			if( string.IsNullOrEmpty(selectedHat.iap ) )
			{
				if( Singleton<PlayerManager>.Instance.HasEnoughCurrency( selectedHat.buyCurrency, selectedHat.buyPrice ) )// IS BUYABLE
				{
					Singleton<PopupManager>.Instance.GetPopup("PopupConfirmBuyHat").GetComponent<PopupConfirmBuyHatController>().Init( selectedHat, () =>
					{
						//BOUGHT!!!
						GrantHat( currentDisplayedHatId );
						
						// Only gem purchases are reported to analytics.
						if( selectedHat.buyCurrency == "GEM" )
						{
							Singleton<AnalyticsManager>.Instance.HatPurchasedWithGems( selectedHat.buyPrice, selectedHat.id );
						}
					});
				}
				else // Buy gems!
				{
					Util.OpenStore();
				}
			}
			else// Buying with REAL MONEY :D
			{
				Util.BlockUI();
				Singleton<IAPController>.Instance.BuyConsumable( selectedHat.iap, response =>
				{
					// The UI is unblocked on every response, and the hat is granted only when
					// response.response is true.
					Util.UnBlockUI();

					if( response.response )
					{
						// PURCHASED
						GrantHat( currentDisplayedHatId );
					}
				}
				);

			}

		}
		else
		{
			GrantHat( currentDisplayedHatId );
		}
	}

	/*
	 * Given a hat id, grant it to a played and then do the necessary styling for the page.
	 */
	private void GrantHat( string selectedHat )
	{
		// After granting, the panel and buttons refresh to the owned state, and the collection
		// marks its last selected item as bought.
		GrantHatToPlayer( selectedHat );
		RefreshSelectedHatInfo( selectedHat );
		RefreshBuyAndEquipButton( selectedHat );

		collectionController.AddItemToCollection( selectedHat );
		collectionController.previousSelectedItem.HasBeenBought();
	}

	/*
	 * Given a hat id, grant it to the player, mark it as seen and show the popup congratulating the player on unlocking a new piece.
	 */
	private void GrantHatToPlayer( string selectedHat )
	{
		// Marks currentDisplayedHatId as seen, then opens the congratulations popup. Both of its
		// callbacks reselect the granted hat in the collection, and the first also refreshes the
		// detail panel.
		Singleton<PlayerManager>.Instance.GrantHat(selectedHat, true);
		Singleton<PlayerManager>.Instance.MarkHatSeen(currentDisplayedHatId);

		// Set congratulations popup
		Singleton<PopupManager>.Instance.GetPopup("PopupGetHat").GetComponent<PopupGetHatController>()
			.Init( Singleton<HatManager>.Instance.GetHat(selectedHat), false, () => { 
				RefreshSelectedHatInfo( selectedHat ); 
				RefreshBuyAndEquipButton( selectedHat ); 
				collectionController.SelectHatWithId( selectedHat ); 
			},
			()=> { 
				collectionController.SelectHatWithId( selectedHat); 
			} );
	}
	#endregion

	#region DEBUG TOOLS
	public void DEBUG_GiveHat()
	{
		// Picks a random hat id from the data table that the player doesn't own yet and grants it;
		// when every hat is owned, nothing happens.
		var hatsNotOwned = Singleton<DAO>.Instance.data.Items.Hat.Select(x => x.id).Except(Singleton<PlayerManager>.Instance.GetOwnedHats());
		if( hatsNotOwned.Count() > 0)
		{
			GrantHatToPlayer( hatsNotOwned.ElementAt(rnd.Next(0, hatsNotOwned.Count()))  );
		}
	}

	public void ClearAllHats()
	{
	}
	#endregion

	#region PAGE CONTROLLER
	/*
	 * Adds n pages as buttons where "n" is the multiple of rows * columns
	 * It applies the correct image/asset and takes care of the correct display / undisplay.
	 */
	public void ShowAvailablePages( int from, int count, int selectedOne)
	{
		// The gacha button comes first with pageNum -1, so AddPage stores page number 0 and shows
		// its store icon. It never starts selected, because (1 - 1) != -1.
		AddPage( -1, 1, HatGachaAction);

		// Each i becomes page i + 1. With from 0 and count 3 this adds pages 1, 2 and 3, and the
		// one equal to selectedOne starts selected.
		for( int i = from; i < from + count; i++)
		{
			AddPage( i , selectedOne);
		}
	}

	private void AddPage( int pageNum, int selected, Action<int> specialAction = null )
	{
		GameObject page = Instantiate( pageNumberPrefab, pageButtonsContainer.transform, false );

		PageButtonController pageButtonController = page.GetComponent<PageButtonController>();
		if( pageButtonController != null )
		{
			pageButtonController.pageNum = pageNum + 1;
			pageButtonController.isChecklistPage = false;

			if( pageNum >= 0 ){
				pageButtonController.storeButton.SetActive(false);
			}
			else{
				pageButtonController.pageText.gameObject.SetActive(false);
				pageButtonController.storeButton.SetActive(true);
			}

			HandleSelectedPageElements( pageButtonController, (selected - 1) == pageNum);
			// Hat page buttons use ShowPageItems unless a special action is given, as it is for
			// the gacha button.
			pageButtonController.onTapAction = specialAction != null ? specialAction : ShowPageItems;
		}

		pageButtonControllers.Add( pageButtonController);

	}

	/*
	 * Receives the page to show and sets up the controller/view for the hat machine.
	 */
	public void HatGachaAction( int pagePressed )
	{
		// Swaps the hat grid for the gacha view and marks the button at index pagePressed, which
		// is 0 when this is reached through ShowPageItems.
		HatGacha.SetActive( true );
		HatGacha.GetComponent<HatGachaController>().Init();
		HatSelector.SetActive( false );

		currentPage = pagePressed;
		var pbc = pageButtonControllers[pagePressed];
		HandleSelectedPageElements( pbc, true);
	}

	public void HandleSelectedPageElements( PageButtonController pbc, bool isSelected)
	{
		// Only one button stays selected: a different previous selection is reset first, and a
		// selected button's own tap is disabled.
		if( previousSelectedPageButton != null &&  pbc != previousSelectedPageButton )
		{
			HandleSelectedPageElements( previousSelectedPageButton, false );
		}
		pbc.selected.SetActive( isSelected );
		pbc.unselected.SetActive( !isSelected );
		pbc.pageButton.enabled = !isSelected;

		if( isSelected ){
			previousSelectedPageButton = pbc;
		}
	}

	public void ShowHatMachineGacha()
	{
		ShowPageItems(0);
	}
	/*
	 * Receives the page to show and displays all items on it, then updates the display state of the pagination buttons accordingly.
	 */
	public void ShowPageItems( int pagePressed)
	{
		if( pagePressed == 0){
				HatGachaAction(pagePressed);
			return;
		}

		HatGacha.SetActive( false );
		HatSelector.SetActive( true );

		// Page 2 with 12 per page shows twelve hats starting at index 12.
		collectionController.ShowHatsInRange( (pagePressed - 1) * itemsPerPage, itemsPerPage );
		currentPage = pagePressed;

		// Deselect buttons
		var pbc = pageButtonControllers[pagePressed];
		HandleSelectedPageElements( pbc, true);
	}

	public override void ToggleVisibility()
	{
		// Ignored while the gacha is spinning; when the popup ends up hidden, the collection drops
		// the hats it showed.
		if( hgcontroller.isSpinning ){
			return;
		}

		base.ToggleVisibility();
		
		if( !IsVisible() )
		{
			collectionController.ClearAllHatsShown();
		}

	}

	/*
	 * Iterates over all new items and lights the correct page indicator.
	 */
	public void ShowPageIndicators()
	{
		// Owned hats not yet in the seen list light their page's button. For example, a hat at
		// index 25 with 12 per page gives pageIndex 2, so button 3 (page 3) lights.
		List<string> hatsWithoutTap = Singleton<PlayerManager>.Instance.GetOwnedHats().Where( x => !Singleton<PlayerManager>.Instance.GetHatSeen().Contains( x ) ).ToList();
		List<string> hatIds = Hat.GetAllHats().Select( x => x.id ).ToList();

		foreach( string hatId in hatsWithoutTap )
		{
			var pageIndex = hatIds.IndexOf( hatId ) / itemsPerPage;
			pageButtonControllers[pageIndex + 1].ShowNewContent();
		}
	}

	private void OnSwipeEvent( SwipeDetectorController.Direction direction )
	{
		// Left steps back down as far as page 0, the gacha; right steps up to amountOfPages.
		if ( direction == SwipeDetectorController.Direction.LEFT  )
		{
			if( currentPage > 0 )
			{
				currentPage--; 
				ShowPageItems( currentPage );
			}

		}
		else if ( direction == SwipeDetectorController.Direction.RIGHT  )
		{
			if( currentPage < amountOfPages )
			{
				currentPage++;
				ShowPageItems( currentPage );
			}
		}
	}
	#endregion
}
