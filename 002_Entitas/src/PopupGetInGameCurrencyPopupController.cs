using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Jalvinix.Common;

/*
 Controller that takes care of the currency popup.
 */
public class PopupGetInGameCurrencyPopupController : PopupBaseController
{
	#region Variables
	[SerializeField] private Text currencyAmount;
	[SerializeField] private Text currencyTitle;
	[SerializeField] private Text currencyDescription;
	[SerializeField] private Transform currencyImagePosition;
	[SerializeField] private Transform TicketsTransform;
	[SerializeField] private Transform NormalInGameCurrencyTransform;
	[SerializeField] private Transform InGameCurrencyTransform;
	[SerializeField] private TicketsController ticketsController;
	#endregion

	#region MAIN_METHODS

	/*
	 Initializes the popup with the proper values based on the currency and amount obtained.
	 */
	public void Init( string currencyId, int amount ) 
	{
		//Check that the currency exists
		Currency currencyComponent = Singleton<DAO>.Instance.data.Minigame.Currency.FirstOrDefault( x => x.id == currencyId );
		if( currencyComponent == null )
			return;

		//Get currency feedback popup texts
		currencyAmount.text = amount.ToString();
		currencyTitle.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( currencyComponent.titleKey );
		currencyDescription.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( currencyComponent.descriptionKey );

		Utils.HideAllChildren( InGameCurrencyTransform );

		if( currencyId == "tickets" )
		{
			TicketsTransform.gameObject.SetActive( true );
		}
		else
		{
			InGameCurrencyTransform.gameObject.SetActive( true );
		}
	


		//Position the correct image
		Utils.RemoveAllChildren( currencyImagePosition );

		Instantiate( Resources.Load( currencyComponent.assetPath ) as GameObject, currencyImagePosition, false );

		//Time to show
		ToggleVisibility();
	}
	#endregion

}
