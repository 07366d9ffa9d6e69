/*
 * Drives a time-limited starter pack offer. Init runs after initialization and again whenever the
 * popup is opened. It loads the offer record once, shows its store price, and either starts a
 * countdown to the offer's end or, when no time remains, ends the offer at once through TimesUp,
 * which hides the timer and button. BuyOffer blocks the UI around the store purchase and unblocks
 * it whatever the result.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupBuyLimitedOffer : PopupBaseController {
    [SerializeField] private Text price;
    [SerializeField] private TimerBehaviour timerBehaviour;
    [SerializeField] private GameObject limitedOfferButton;
    [SerializeField] private GameObject timerText;
    [SerializeField] private GameObject timerEnded;
    [SerializeField] private RotateAnimationBehaviour livingClock;

    private IAP item;

    #region Init

    private IEnumerator Start() {
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }

        Init();
    }

    public void Init() {
        if (item == null) item = Singleton<DAO>.Instance.data.Store.IAP.FirstOrDefault(x => x.id == "com.rensavia.clawberta.starterpack");

        price.text = Singleton<IAPController>.Instance.GetPrice(item.id);

        var remainingTime = Singleton<PlayerManager>.Instance.CalculateTimeLimitedOffer();

        if (remainingTime.HasValue) {
            EnableTimedElements(true);

            timerBehaviour.StartCountdown(remainingTime.Value);

            // Remove and add the callback
            timerBehaviour.OnTimerReachedZero -= TimesUp;
            // Removing the handler before adding it keeps one subscription however often Init
            // runs.
            timerBehaviour.OnTimerReachedZero += TimesUp;
        } else {
            timerBehaviour.OnTimerReachedZero -= TimesUp;
            TimesUp();
        }
    }

    private void TimesUp() {
        // When the offer expires while the popup is open, the popup is closed before the timed
        // elements are hidden.
        if (IsVisible()) ToggleVisibility();

        EnableTimedElements(false);
    }

    private void EnableTimedElements(bool show) {
        if (timerText != null) timerText.SetActive(show);
        if (timerEnded != null) timerEnded.SetActive(!show);
        if (livingClock != null) {
            if (!show) livingClock.StopRotation();
            else livingClock.StartRotation();
        }

        limitedOfferButton.SetActive(show);
    }

    #endregion

    public void BuyOffer() {
        Util.BlockUI();

        Singleton<IAPController>.Instance.BuyConsumable(item.id, resp => {
            if (resp.response) {
                // On success, the GotCoin preference is set to 1 and the item matching the
                // returned purchase id is granted.
                PlayerPrefs.SetInt("GotCoin", 1);
                Singleton<PlayerManager>.Instance.GiveStoreItemToPlayer(resp.purchaseId);

                ToggleVisibility();
                limitedOfferButton.SetActive(false);

                Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
            }
            Util.UnBlockUI();
        });
    }

    public override void ToggleVisibility() {
        // Example: opening after expiry runs TimesUp while the popup is still hidden, so nothing
        // closes, and the base toggle then shows the popup in its ended state.
        if (!IsVisible()) {
            // Reinit in case the limited offer ended
            Init();
        }

        base.ToggleVisibility();
    }
}
