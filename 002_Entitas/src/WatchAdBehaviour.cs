/*
 * Opens the ad-confirmation popup and plays rewarded ads, reporting results through callbacks. The
 * popup openers and the coin-granting WatchAd first run onWatchAdImmediate once and clear it. The
 * coin-granting WatchAd wraps the ad call in a handler that gives coins and then forwards the
 * result to callback. The Action overload sends the result to the given handler, or to callback
 * when there is none, and reports false when the ad manager is not ready.
 */
using System;
using System.Linq;
using UnityEngine;

public class WatchAdBehaviour : MonoBehaviour {
	public bool isInteractable = true;
	public Action<bool> callback;
	/// <summary>
	/// One-shot hook that runs and is cleared on the next popup open or coin-granting watch.
	/// </summary>
	public Action onWatchAdImmediate;

	/// <summary>
	/// A coinAmountForPopup of -1 means the flying-ad coin amount from AdCoinsManager is used.
	/// Unlike OpenConfirmationPopup, this passes a click handler that reports a flying-ad watch
	/// when success is true. Nothing happens when isInteractable is false, and nothing is shown
	/// when the popup or its controller is missing.
	/// </summary>
	public void OpenConfirmationPopupForFlyingAd(int coinAmountForPopup = -1) {
		if (!isInteractable)
			return;
		if (onWatchAdImmediate != null) {
			onWatchAdImmediate ();
			onWatchAdImmediate = null;
		}
		var popup = Singleton<PopupManager>.Instance.GetPopup("PopupConfirmAdWatch");
		if (popup != null) {
			var controller = popup.GetComponent<PopupConfirmAdWatchController>();
			if (controller != null) {
				Action<bool> onButtonClick = (success) => {
					if (success) Singleton<AnalyticsManager>.Instance.ReportFlyingAdWatched();
				};
				if (coinAmountForPopup == -1) {
					controller.Init(Singleton<AdCoinsManager>.Instance.GetCoinsForFlyingAd(), onButtonClick);
				} else {

					controller.Init(coinAmountForPopup, onButtonClick);
				}
				controller.ToggleVisibility();
			}
		}
	}

	/// <summary>
	/// Same flow as the flying-ad version but with no click handler, so no analytics are reported.
	/// </summary>
	public void OpenConfirmationPopup(int coinAmountForPopup = -1) {
		if (!isInteractable)
			return;
		if (onWatchAdImmediate != null) {
			onWatchAdImmediate ();
			onWatchAdImmediate = null;
		}
		var popup = Singleton<PopupManager>.Instance.GetPopup("PopupConfirmAdWatch");
		if (popup != null) {
			var controller = popup.GetComponent<PopupConfirmAdWatchController>();
			if (controller != null) {
				if (coinAmountForPopup == -1) {
					controller.Init(Singleton<AdCoinsManager>.Instance.GetCoinsForFlyingAd(), null);
				} else {
					controller.Init(coinAmountForPopup, null);
				}
				controller.ToggleVisibility();
			}
		}
	}

	/// <summary>
	/// Coins are granted only on success, while callback receives both successes and failures.
	/// </summary>
	public void WatchAd(int coinsAmount) {
		if (onWatchAdImmediate != null) {
			onWatchAdImmediate ();
			onWatchAdImmediate = null;
		}
		WatchAd((success) => {
			if (success) {
				Singleton<PlayerManager>.Instance.GiveCoins(coinsAmount, true, true, true);
			}
			if(callback != null)
				callback(success);
		});
	}

	public void WatchAd() {
		// Reads coins_per_ad from the config list. This throws when the key is absent or its value
		// is not an integer.
		WatchAd(int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "coins_per_ad").value));
	}

    /// <summary>
    /// The given handler takes precedence, and callback is used only when the handler is null. In
    /// the coin path the wrapper itself forwards to callback.
    /// </summary>
    public void WatchAd(Action<bool> onWatchingAddHandler) {
        if (Singleton<AdManager>.Instance.IsReady()) {
            Singleton<AdManager>.Instance.RewardWithAd(result => {
                if (onWatchingAddHandler != null) {
                    onWatchingAddHandler(result);
                }
                else if (callback != null) {
                    callback(result);
                }
            });
        }
        else {
            if (onWatchingAddHandler != null) {
                onWatchingAddHandler(false);
            }
            else if (callback != null) {
                callback(false);
            }
        }
    }
}
