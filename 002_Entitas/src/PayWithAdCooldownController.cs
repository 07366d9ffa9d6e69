/*
 * Counts down a machine's ad cooldown; when the countdown ends, it activates the pay-with-ad
 * object and deactivates itself.
 */
using UnityEngine;

public class PayWithAdCooldownController : MonoBehaviour {
    [SerializeField] private GameObject payWithAd;

    private TimerBehaviour timerBehaviour;

    private void Start() {}

    public void Init(Machine machine) {
        timerBehaviour = gameObject.GetComponent<TimerBehaviour>();
        gameObject.GetComponent<TimerBehaviour>().OnTimerReachedZero += TimerEnd;

        System.DateTime? cd = Singleton<PlayerManager>.Instance.GetAdMachineCooldown(machine.id);
        // Times come from UnbiasedTime; a cooldown end earlier than now counts as passed and ends
        // the timer at once.
        var cdHasPassed = (cd.HasValue && cd < UnbiasedTime.Instance.Now());
        if (cdHasPassed) {
            TimerEnd();
        } else {
            timerBehaviour.StartCountdown(cd.Value);
        }
    }

    private void TimerEnd() {
        payWithAd.SetActive(true);
        timerBehaviour.StopTimer();
        gameObject.SetActive(false);
    }
}
