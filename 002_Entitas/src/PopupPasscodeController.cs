/*
 * Sends a typed promo code to the NetPromo service and turns the rewards it returns into granted
 * currency and reward popups. Start subscribes to NetState's success and failure events, and
 * OnDestroy removes them. CallPromoCode first lets PasscodeManager try the text as a special code,
 * logging an analytics event and stopping if it matches; otherwise it forwards the code.
 * OnRewardSuccess handles each bundle by type, and the reply text or a failure mark replaces the
 * input text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Linq;
using RensaVia.NetPromo;

public class PopupPasscodeController : PopupBaseController
{
	#region Variables
	[SerializeField]
	private InputField field;
	[SerializeField]
	private GameObject feedbackText;
	[SerializeField]
	private Text feedbackTextText;
	bool showingFeedbackText = false;
	#endregion

	#region MONOBEHAVIOUR_METHODS
    void Start()
    {
        NetState.SuccesfullPromoEvent += OnRewardSuccess;
        NetState.FailedPromoEvent += OnRewardFailed;
    }

    void OnDestroy()
    {
        NetState.SuccesfullPromoEvent -= OnRewardSuccess;
        NetState.FailedPromoEvent -= OnRewardFailed;
    }

    #endregion

    #region MAIN_METHODS
    public void CallPromoCode()
    {
        // Without a promo service instance, the code is neither checked as special nor sent.
        if (HyperNetActions.instance == null)
        {
            return;
        }

		// A special code is reported as a "Cheater" analytics event with the typed text, and never
		// reaches the promo service.
		if( Singleton<PasscodeManager>.Instance.TryRunSpecialPasscode( field.text ) )
		{
			string eventID = "Cheater";
            var eventAttributes = new Dictionary<string, object>();
            eventAttributes.Add("Code", field.text );
            Analytics.CustomEvent(eventID, eventAttributes); 
			field.text = "Cheater cheater!";
			return;
		}
    

        HyperNetActions.instance.CallPromoCode(field.text);
    }

    private void OnRewardSuccess( RensaVia.NetPromo.Reward reward)
    {
        // Rewards for another game are logged and ignored.
        if(reward.game != "Clawberta")
        {
            Debug.Log("ERROR, not the correct game!");
            return;
        }

        // Each bundle's reward_type is upper-cased and matched against eRewardType names; types
        // that match none of them are skipped.
        for (int i = 0; i < reward.bundles.Length; i++)
        {
            if (reward.bundles[i].reward_type.ToUpper() == eRewardType.COINS.ToString() )
			{
				// Sets the shared COIN_REWARD_01 record to the bundle quantity so the reward popup
				// shows it, then sets it to 1 afterwards.
				Coin coins = Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_REWARD_01");
				coins.coinsAmount = reward.bundles[i].quantity;
				Singleton<PasscodeManager>.Instance.pugcc.Init( coins, false, true, true, true );
				coins.coinsAmount = 1;
			}
			else if( reward.bundles[i].reward_type.ToUpper() == eRewardType.GEMS.ToString() ){
				// The same pattern for GEM_01, except that the gems are also given to the player
				// directly before the amount is set back to 1.
				Gem gems = Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == "GEM_01");
				gems.gemsAmount = reward.bundles[i].quantity;
				Singleton<PasscodeManager>.Instance.puggc.Init( gems );
				Singleton<PlayerManager>.Instance.GiveGems( gems.gemsAmount, true, true, true );
				gems.gemsAmount = 1;
			}
			else if( reward.bundles[i].reward_type.ToUpper() == eRewardType.GUARANTEEDTOY.ToString() ){
				// Boost and ticket bundles grant the matching in-game currency and show
				// PopupGetInGameCurrency with that id and quantity.
				Singleton<PlayerManager>.Instance.GiveInGameCurrency("boost_guaranteedtoy", reward.bundles[i].quantity, 0 );
				Singleton<PopupManager>.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init( "boost_guaranteedtoy", reward.bundles[i].quantity );
			}
			else if( reward.bundles[i].reward_type.ToUpper() == eRewardType.X2.ToString() ){
				Singleton<PlayerManager>.Instance.GiveInGameCurrency("boost_doublereward", reward.bundles[i].quantity, 0);
				Singleton<PopupManager>.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init( "boost_doublereward", reward.bundles[i].quantity );
			}
			else if( reward.bundles[i].reward_type.ToUpper() == eRewardType.SPEEDUP.ToString() ){
				Singleton<PlayerManager>.Instance.GiveInGameCurrency( "boost_speedup", reward.bundles[i].quantity, 0 );
				Singleton<PopupManager>.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init( "boost_speedup", reward.bundles[i].quantity );
			}
			else if( reward.bundles[i].reward_type.ToUpper() == eRewardType.TICKETS.ToString() ){
				Singleton<PlayerManager>.Instance.GiveInGameCurrency( "tickets", reward.bundles[i].quantity, 0);
				Singleton<PopupManager>.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init( "tickets", reward.bundles[i].quantity );
			}

        }
        // The reply text from the reward replaces the typed code.
        field.text = reward.reply; 
    }

    private void OnRewardFailed(string data)
    {
        field.text = "u.u";
    }

	public void CheckCode()
	{
		Debug.Log("BEFORE");
		CallPromoCode();
		Debug.Log("AFTER");
	}

	void ShowFeedbackText( string message )
	{
		// A running feedback coroutine is stopped so that the new message gets the full 3 s.
		if( showingFeedbackText )
		{
			StopAllCoroutines();
		}
		feedbackText.SetActive( false );
		StartCoroutine( _ShowFeedbackText( message ) );
	}

	IEnumerator _ShowFeedbackText(string message)
	{
		showingFeedbackText = true;
		feedbackTextText.text = message;
		feedbackText.SetActive( true );
		yield return new WaitForSeconds( 3 ); // Give the player his space!
		feedbackText.SetActive( false );
		showingFeedbackText = false;
	}
	#endregion
}
