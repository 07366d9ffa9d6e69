/*
 * Confirmation popup offering a coin reward for watching an ad. Init stores the amount and an
 * optional callback and writes the amount into both labels. OnWatchAdTap hands off to the
 * WatchAdBehaviour on the same object. When the ad finishes, the callback gets the result, a
 * successful watch opens the coin popup with this amount, and the event is raised last.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirmAdWatchController : PopupBaseController
{
    public delegate void ConfirmAdWatch();
    public event ConfirmAdWatch OnFinishConfirmedAdWatch;

    [SerializeField]
    private Text coinsToRewardText;

    [SerializeField]
    private Text coinsToRewardButtonText;

    /// <summary>
    /// Optional; receives whether the ad was watched successfully.
    /// </summary>
    Action<bool> actionAfterWatchingAd;

    int coinsAmount;

    public void Init(int coinsAmount, Action<bool> _actionAfterWatchingAd = null)
    {
        actionAfterWatchingAd = _actionAfterWatchingAd;
        this.coinsAmount = coinsAmount;

        if(coinsToRewardText != null)
        {
            coinsToRewardText.text = coinsAmount.ToString();
        }
        
        if(coinsToRewardButtonText != null)
        {
            coinsToRewardButtonText.text = coinsAmount.ToString();
        }


    }

    public void OnWatchAdTap()
    {
        // Sets the static timestamp shared with the coin popup to 60 seconds after the current
        // time, before the ad starts.
        PopupGetCoinController.lastCoinsAdAt = Time.time + 60;
        var watchAdBehaviour = gameObject.GetComponent<WatchAdBehaviour>();
        // Without a WatchAdBehaviour, a tap only updates the timestamp.
        if (watchAdBehaviour != null)
        {
            watchAdBehaviour.callback = (bool success) => {
                if (actionAfterWatchingAd != null)
                    actionAfterWatchingAd(success);

                if (success)
                {
                    // Builds the reward from the COIN_01 item definition, then overrides its
                    // amount with the amount this popup was initialised with.
                    var coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_01"));
                    coin.coinsAmount = coinsAmount;
                    var popup =
                        Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();
                    popup.Init(coin, false, false, true, true);
                }

                // Raised whether or not the ad succeeded, after the callback and any reward popup.
                if(OnFinishConfirmedAdWatch != null)
                {
                    OnFinishConfirmedAdWatch();
                }
            };

            // Hides this popup through the behaviour's immediate hook, separately from the
            // completion callback above.
            watchAdBehaviour.onWatchAdImmediate = () =>
            {
                HidePopup();
            };
            watchAdBehaviour.WatchAd(coinsAmount);
        }
    }
}
