/*
 * Runs a countdown toward an absolute finish time read from UnbiasedTime. Every half second a
 * coroutine refreshes a text label and, optionally, a fill bar, and it raises OnTimerReachedZero
 * once the time is up. StartCountdown stores the deadline and the full duration, then starts
 * ManageCountdown on a chosen MonoBehaviour. The coroutine, IsFinished and remainingTimeSpan all
 * read the shared whenShouldItFinish, so ForceFinish or a new StartCountdown changes what the
 * running loop sees on its next tick. Text goes only to the first assigned target among
 * TextMeshPro, TextMeshProUGUI and Text, and only the Text path mirrors into otherCountDownTexts.
 */
using DG.Tweening;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimerBehaviour : MonoBehaviour {
    public Text countdownText;
    public Text[] otherCountDownTexts;
    public TextMeshProUGUI countdownTextTMProUI;
    public TextMeshPro countdownTextTMPro;
    public Slider timerFillingSlider;
    public Image imageFiller;
    private float totalTimeInSeconds;

    public delegate void TimerReachedZeroHandler();

    public event TimerReachedZeroHandler OnTimerReachedZero;

    private MonoBehaviour coroutineHolder;

    private System.DateTime whenShouldItFinish = System.DateTime.MinValue;

    /// <summary>
    /// Clamped at zero, so a deadline already in the past yields TimeSpan.Zero and never a negative
    /// span.
    /// </summary>
    public System.TimeSpan remainingTimeSpan {
        get {
            if (UnbiasedTime.Instance.Now() >= whenShouldItFinish) {
                return System.TimeSpan.Zero;
            }
            else {
                return whenShouldItFinish - UnbiasedTime.Instance.Now();
            }
        }
    }

    /// <summary>
    /// A zero total makes ManageCountdown skip the fill-bar update, so only the text changes.
    /// </summary>
    public void StartCountdownWithoutFillingBar(System.DateTime whenShouldItFinish) {
        totalTimeInSeconds = 0;
        StartCountdown(whenShouldItFinish, totalTimeInSeconds, null);
    }

    /// <summary>
    /// totalTimeInSeconds is the denominator for the fill percentage. The coroutine runs on the
    /// first MonoBehaviour found on the holder object, or on this GameObject when no holder is
    /// passed, so it lives only as long as that component stays active.
    /// </summary>
    public void StartCountdown(System.DateTime whenShouldItFinish, float totalTimeInSeconds = 1, GameObject _coroutineHolder = null) {
        this.whenShouldItFinish = whenShouldItFinish;
        this.totalTimeInSeconds = totalTimeInSeconds;
        if (_coroutineHolder == null) {
            this.coroutineHolder = GetComponent<MonoBehaviour>();
        }
        else {
            this.coroutineHolder = _coroutineHolder.GetComponent<MonoBehaviour>();
        }
        this.coroutineHolder.StartCoroutine(ManageCountdown());
    }

    /// <summary>
    /// Stops coroutines on this component and on the holder, because the countdown may have been
    /// started on either one. Stopping the holder also halts any other coroutines it is running.
    /// </summary>
    public void StopTimer() {
        this.StopAllCoroutines();
        if (this.coroutineHolder != null) {
            this.coroutineHolder.StopAllCoroutines();
        }
    }

    /// <summary>
    /// Only one target is written, in priority order: TextMeshPro, then TextMeshProUGUI, then Text.
    /// </summary>
    public void SetTimerText(string initialText) {
        if (countdownTextTMPro != null) {
            countdownTextTMPro.text = initialText;
        }
        else if (countdownTextTMProUI != null) {
            countdownTextTMProUI.text = initialText;
        }
        else if (countdownText != null) {
            countdownText.text = initialText;
            for (int i = 0; i < otherCountDownTexts.Length; i++) {
                otherCountDownTexts[i].text = countdownText.text;
            }
        }
    }

    /// <summary>
    /// The mirror labels take the new label's current text straight away, without waiting for the
    /// next tick.
    /// </summary>
    public void ChangeTimerTextElement(Text text) {
        countdownText = text;
        for (int i = 0; i < otherCountDownTexts.Length; i++) {
            otherCountDownTexts[i].text = countdownText.text;
        }
    }

    public void ChangeTimerTextElement(TextMeshPro textTMPro) {
        countdownTextTMPro = textTMPro;
    }

    public void ChangeTimerTextElement(TextMeshProUGUI textTMPro) {
        countdownTextTMProUI = textTMPro;
    }

    /// <summary>
    /// Looks for TextMeshProUGUI, then TextMeshPro, then Text, and uses the first one found. A
    /// GameObject with none of them leaves every target unchanged.
    /// </summary>
    public void ChangeTimerTextElement(GameObject textGO) {
        var texTMProUI = textGO.GetComponent<TextMeshProUGUI>();
        if (texTMProUI != null) {
            ChangeTimerTextElement(texTMProUI);
            return;
        }
        var texTMPro = textGO.GetComponent<TextMeshPro>();
        if (texTMPro != null) {
            ChangeTimerTextElement(texTMPro);
            return;
        }
        var text = textGO.GetComponent<Text>();
        if (text != null) {
            ChangeTimerTextElement(text);
            return;
        }
    }

    /// <summary>
    /// The value is clamped to 0..1 and tweened over 0.15 s with an elastic ease, so an input of
    /// 1.2 shows as a full bar.
    /// </summary>
    public void SetTimerFilling(float fillingPercentage) {
        if (timerFillingSlider != null) {
            timerFillingSlider.DOValue(Mathf.Clamp01(fillingPercentage), 0.15f).SetEase(Ease.OutElastic);
        }
        if (imageFiller != null) {
            imageFiller.DOFillAmount(Mathf.Clamp01(fillingPercentage), 0.15f).SetEase(Ease.OutElastic);
        }
    }

    public bool IsFinished() {
        return remainingTimeSpan <= System.TimeSpan.Zero;
    }

    /// <summary>
    /// Moves the deadline to now. The running coroutine notices within 0.5 s, clears the text and
    /// fires OnTimerReachedZero.
    /// </summary>
    public void ForceFinish() {
        whenShouldItFinish = UnbiasedTime.Instance.Now();
    }
    private void CleanTimers() {
        if (countdownTextTMPro != null) {
            countdownTextTMPro.text = string.Empty;
        }
        else if (countdownTextTMProUI != null) {
            countdownTextTMProUI.text = string.Empty;
        }
        else if (countdownText != null) {
            countdownText.text = string.Empty;
            for (int i = 0; i < otherCountDownTexts.Length; i++) {
                otherCountDownTexts[i].text = countdownText.text;
            }
        }
    }

    private IEnumerator ManageCountdown() {
        while (!IsFinished()) {
            CleanTimers();
            if (totalTimeInSeconds > 0) {
                // Remaining seconds are rounded before dividing. For example, 44.6 s left of a 90
                // s total gives 45 / 90 = 0.5.
                var percentage = Mathf.Round((float)this.remainingTimeSpan.TotalSeconds) / totalTimeInSeconds;
                SetTimerFilling(percentage);
            }
            SetTimerText("" + Util.FormatTime(remainingTimeSpan));
            // The half-second wait means a change of second can appear on screen up to 0.5 s late.
            yield return new WaitForSeconds(0.5f);
        }
        // The labels are cleared before subscribers run, so a handler that writes new text keeps
        // it.
        CleanTimers();
        if (OnTimerReachedZero != null) { OnTimerReachedZero(); }
    }

    /// <summary>
    /// Removes every subscriber, including those added by other components.
    /// </summary>
    public void UnsubscribeAllTimerReachedZeroEvents() {
        OnTimerReachedZero = null;
    }

}
