/*
 * After initialization, runs a countdown on the sibling TimerBehaviour to the player's next
 * free-coins time. When the countdown reaches zero it shows the prize indicator, and HideIndicator
 * hides it again.
 */
using System.Collections;
using UnityEngine;

public class ToyCoinsPrizeNotificationController : MonoBehaviour {

    [SerializeField]
    private GameObject ToysWithPrizes;

    private TimerBehaviour tb;

    private IEnumerator Start () {
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }
        this.tb = gameObject.GetComponent<TimerBehaviour>();
        this.Init();
	}

    /// <summary>
    /// Removing the handler before adding it keeps repeated Init calls from subscribing
    /// TimerFinished twice. DateTime.MaxValue and MinValue are treated as "no time scheduled", so
    /// no countdown starts for them.
    /// </summary>
    public void Init() {
        if (tb != null) {
            this.tb.OnTimerReachedZero -= TimerFinished;
            this.tb.OnTimerReachedZero += TimerFinished;
            var date = Singleton<PlayerManager>.Instance.GetNextTimerWihtFreeCoins();
            if (date != System.DateTime.MaxValue && date != System.DateTime.MinValue) {
                this.tb.StartCountdown(date);
            }
        }
    }

    public void HideIndicator() {
        this.ToysWithPrizes.SetActive(false);
    }

    private void TimerFinished() {
        this.ToysWithPrizes.SetActive(true);
    }

}
