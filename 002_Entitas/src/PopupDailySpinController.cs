/*
 * Runs the daily prize wheel. Once initialization is ready, it places one reward asset from
 * DailySpinHelper under each child slot of the spinner and lights the slot under the wheel's
 * current rotation. A spin can be free, or it can follow a successful rewarded ad. In both cases
 * RewardManager grants the reward first. The wheel is then tweened to that reward's slot while a
 * per-frame coroutine moves the highlight along. At the end the final slot blinks and the reward
 * is shown, then the buttons come back and the popup refreshes which spin button or timer to show.
 * isSpinning blocks a second spin and blocks hiding the popup mid-spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupDailySpinController : PopupBaseController
{
    #region Serialized fields
    [SerializeField] private GameObject rewardsSpinner;
    [SerializeField] private List<Button> buttonsForSpinning = new List<Button>();
    [SerializeField] private GameObject canvasTimerGO;
    [SerializeField] private GameObject freeButtonGO;
    [SerializeField] private GameObject adButtonGO;
    [SerializeField] private float spinAnimationDuration = 7f;
    [SerializeField] private string spinnerSfxName = "SpinnerHighlight";
    [SerializeField] private float displayRewardDelay = 0.65f;
    [SerializeField] private TimerBehaviour timer;
    #endregion

    #region Privates
    /// <summary>
    /// Spinner child slots in hierarchy order. An index here matches the same index in
    /// rewardsToDisplay.
    /// </summary>
    private List<GameObject> rewardsGOList = new List<GameObject>();
    /// <summary>
    /// Assets instantiated under the slots, kept so a changed reward list can destroy them before
    /// rebuilding.
    /// </summary>
    private List<GameObject> rewardsGODisplayed = new List<GameObject>();
    private List<Reward> rewardsToDisplay = new List<Reward>();
    /// <summary>
    /// Stays -1 until the first spin. ToggleHighlightOfReward clamps -1 to 0, so the first frame of
    /// the first spin switches slot 0 off, which is the slot Start lit when the wheel rests at 0
    /// degrees.
    /// </summary>
    private int previousHighlightedIndex = -1;
    private Coroutine checkHighlightCoroutine;
    /// <summary>
    /// Eight slots of 45 degrees make one full 360-degree turn.
    /// </summary>
    private const float amountOfRewards = 8f;
    private const float degreesPerReward = 45f;
    private bool isSpinning;
    /// <summary>
    /// Raised by 0.1 each time a slot lights up, so the tick sound climbs during a spin. It is
    /// reset to 1 at spin start and before each final blink.
    /// </summary>
    private float spinnerSfxPitch = 1;
    #endregion

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        UpdateRewardsToDisplay();
        ToggleHighlightOfReward(GetSelectedIndex());//We toggle so the player can start spinning at j-0.
    }

    /// <summary>
    /// When a list is already shown, the fresh list is compared position by position on type and
    /// itemId, and nothing is rebuilt if no position differs. The loop indexes the shown list up to
    /// the fresh list's count, so both lists must be the same length.
    /// </summary>
    private void UpdateRewardsToDisplay()
    {
        if (rewardsToDisplay.Count > 0)
        {
            List<Reward> calculatedRewardsForDisplay = DailySpinHelper.GetListOfRewardsByPlayerProgress();
            var hasChanges = false;
            for (var i = 0; i < calculatedRewardsForDisplay.Count; i++)
            {
                var calculated = calculatedRewardsForDisplay[i];
                var current = rewardsToDisplay[i];

                if (calculated.type != current.type || calculated.itemId != current.itemId)
                {
                    //there are changes, I'm happy exiting the for with 'hasChanges' as 'true'
                    hasChanges = true;
                    break;
                }
            }
            if (!hasChanges)
            {
                return;
            }
        }

        //first destroy the rewards if updated
        if (rewardsGODisplayed.Count > 0)
        {
            foreach (GameObject rewardGO in rewardsGODisplayed)
            {
                Destroy(rewardGO);
            }
        }
        rewardsGODisplayed.Clear();
        rewardsGOList.Clear();

        rewardsToDisplay = DailySpinHelper.GetListOfRewardsByPlayerProgress();
        int idx = 0;

        // Assigns one reward per spinner child in order, so the reward list needs at least as many
        // entries as the spinner has children.
        foreach (Transform childTransform in rewardsSpinner.transform)
        {
            rewardsGOList.Add(childTransform.gameObject);
            Reward reward = rewardsToDisplay[idx++];
            GameObject rewardGODisplayed = AssetHelper.InstantiateAsset(reward.type, reward.itemId, childTransform, ItemAssetLocation.UI);
            rewardsGODisplayed.Add(rewardGODisplayed);
        }
    }

    /// <summary>
    /// Maps the wheel's z angle to a slot. For example, 100 degrees gives 100/45 = 2.22, which
    /// rounds to 2. 350 degrees gives 7.78, which rounds to 8, and the final modulo folds that back
    /// to slot 0.
    /// </summary>
    private int GetSelectedIndex()
    {
        Vector3 wheelRotation = rewardsSpinner.transform.localRotation.eulerAngles;

        var wheelRotationZ = wheelRotation.z;
        var rawIndex = wheelRotationZ / degreesPerReward;
        var moddedRawIndex = rawIndex % amountOfRewards;
        var indexOfSelectedOne = Mathf.RoundToInt(moddedRawIndex) % (int)amountOfRewards;

        return indexOfSelectedOne;
    }

    /// <summary>
    /// Returns the reward that was modified by this method. This was done so we know what eggType to set when the rotary stops.
    /// </summary>
    /// <param name="indexOfSelectedOne">The index of selected one.</param>
    /// <returns>The reward.</returns>
    private Reward ToggleHighlightOfReward(int indexOfSelectedOne)
    {
        indexOfSelectedOne = (int)Mathf.Clamp(indexOfSelectedOne, 0, amountOfRewards - 1);
        var toggleChildGameObjectBehaviour = rewardsGOList[indexOfSelectedOne].GetComponent<ToggleChildGameObjectBehaviour>();
        var isOn = toggleChildGameObjectBehaviour.Toggle();
        if (isOn)
        {
            spinnerSfxPitch += 0.1f;
            AudioManager.Instance.PlaySfx(spinnerSfxName, spinnerSfxPitch);
        }

        var selectedReward = rewardsToDisplay[indexOfSelectedOne];
        return selectedReward;
    }

    /// <summary>
    /// Runs each frame until the tween's OnComplete stops it. Turning the old slot off before the
    /// new one on keeps a single slot lit as the wheel passes.
    /// </summary>
    private IEnumerator CheckWhichRewardToHighlight()
    {
        while (true)
        {
            yield return null;

            var selectedIndex = GetSelectedIndex();
            if (selectedIndex != previousHighlightedIndex)
            {
                ToggleHighlightOfReward(previousHighlightedIndex);
                ToggleHighlightOfReward(selectedIndex);
                previousHighlightedIndex = selectedIndex;
            }
        }
    }

    public void OnSpinWithAdButtonTap()
    {
        if (isSpinning)
        {
            return;
        }

        // Pushing the shared timestamp 30 seconds ahead keeps the coin popup's 60-second Boost
        // check false for 90 seconds, unless the game is under 60 seconds old.
        PopupGetCoinController.lastCoinsAdAt = Time.time + 30f;

        // The wheel spins only when the ad succeeds. A failed ad changes nothing.
        AdManager.Instance.RewardWithAd(delegate (bool success)
        {
            if (success)
            {
                var rewardsIdToGet = DailySpinHelper.GetRewardIdByPlayerProgress();
                SpinTheWheel(rewardsIdToGet, true);
            }

            else
            {
            }
        });
    }

    private void SpinTheWheel(string rewardsIdToGet, bool byAd = false)
    {
        if (isSpinning)
        {
            return;
        }

        Debug.Log("DAILY STARTS;");
        // The key is set to "DailySpin" for the duration of the spin and set back to "EGG_001" at
        // the end of DisplayRewardWithDelay.
        PlayerPrefs.SetString("LastEggToOpen", "DailySpin");

        isSpinning = true;
        EnableButtons(false);
        this.spinnerSfxPitch = 1;

        if (byAd)
            AnalyticsManager.Instance.DailyRewardUsedWithAd();
        else
            AnalyticsManager.Instance.DailyRewardUsed();

        checkHighlightCoroutine = StartCoroutine(CheckWhichRewardToHighlight());

        // The reward is granted and the spin counted before any animation, so the outcome is fixed
        // up front and the wheel only animates toward it.
        List<Reward> rewardsObtained = RewardManager.Instance.RewardPlayerUniqueReward(rewardsIdToGet, 1, false);
        PlayerManager.Instance.AddDailySpinDoneToday();

        //Get index of reward to display
        Reward reward = rewardsObtained[0];

        // if the rewardsToDisplay are using an outdated reward and it's no longer on the list, this won't display anything. This is ok since the spinner starts at j-0 with a preselected reward.
        int indexRewardReceived = 0;
        // Finds the slot showing the granted reward. If no slot matches, slot 0 is used.
        for (int i = 0; i < rewardsToDisplay.Count; i++)
        {
            Reward rewardToDisplay = rewardsToDisplay[i];
            if (rewardToDisplay.type == reward.type && rewardToDisplay.itemId == reward.itemId)
            {
                indexRewardReceived = i;
                break;
            }
        }

        // The integer overload excludes the upper bound, so the wheel makes 5, 6 or 7 full turns.
        int deltaRotations = UnityEngine.Random.Range(5, 8);

        // z rotation
        float targetZ = (360 * deltaRotations) + (indexRewardReceived * degreesPerReward);

        // Example: 6 turns to slot 3 gives 2160 + 135 = 2295 degrees. FastBeyond360 spins through
        // every turn instead of the shortest path, and the wheel ends at 135 degrees, which
        // GetSelectedIndex reads as slot 3.
        rewardsSpinner.transform.DOLocalRotate(new Vector3(0, 0, targetZ), spinAnimationDuration, RotateMode.FastBeyond360)
        .SetEase(Ease.OutCirc)
        .OnComplete(() =>
        {
            // The highlight coroutine stops before the blink so it cannot flip slots at the same
            // time.
            StopCoroutine(checkHighlightCoroutine);
            checkHighlightCoroutine = null;
            StartCoroutine(DisplayRewardWithDelay(rewardsObtained, () =>
            {
                isSpinning = false;
                EnableButtons(true);
                CheckWhatToDisplay();
            }));
        });
    }

    public void OnSpinButtonTap()
    {
        // Setting the shared timestamp 20 seconds back makes the coin popup's 60-second Boost
        // check pass 40 seconds from now.
        PopupGetCoinController.lastCoinsAdAt = Time.time - 20f;

        var rewardsIdToGet = DailySpinHelper.GetRewardIdByPlayerProgress();
        SpinTheWheel(rewardsIdToGet);
    }

    /// <summary>
    /// The slot is toggled six times, 0.3 seconds apart. Six is even, so the slot ends lit as it
    /// began. Resetting the pitch to 1 before each toggle makes every blink sound at 1.1. After the
    /// blink come the fanfare, the reward display, one more second, and then onFinish.
    /// </summary>
    private IEnumerator DisplayRewardWithDelay(List<Reward> rewards, Action onFinish = null)
    {
        float togglingDuration = 0.3f;

        int currentIndex = GetSelectedIndex();
        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(togglingDuration);

        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(togglingDuration);

        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(togglingDuration);

        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(togglingDuration);

        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(togglingDuration);

        this.spinnerSfxPitch = 1;
        ToggleHighlightOfReward(currentIndex);
        yield return new WaitForSeconds(displayRewardDelay);


        AudioManager.Instance.PlayUniqueSfx("RewardFanfare");
        RewardManager.Instance.DisplayRewards(rewards);

        yield return new WaitForSeconds(1f);
        PlayerPrefs.SetString("LastEggToOpen", "EGG_001");
        Debug.Log($"DAILY ENDS;");

        if (onFinish != null)
        {
            onFinish();
        }
    }

    private void EnableButtons(bool shouldEnable)
    {
        foreach (var button in buttonsForSpinning)
        {
            button.interactable = shouldEnable;
        }

    }

    /// <summary>
    /// Rebuilds the wheel if the rewards changed and picks the free or ad button. The countdown
    /// canvas shows only when all of today's spins are used. Removing the handler before adding it
    /// keeps a single subscription across repeated calls.
    /// </summary>
    private void CheckWhatToDisplay()
    {
        UpdateRewardsToDisplay();
        freeButtonGO.SetActive(DailySpinHelper.IsNormalDailySpin());
        adButtonGO.SetActive(DailySpinHelper.IsAdDailySpin());

        var didAllSpins = DailySpinHelper.AreAllSpinsDoneForToday();
        canvasTimerGO.SetActive(didAllSpins);

        if (didAllSpins && this.timer != null)
        {
            timer.OnTimerReachedZero -= ResetDailySpinsTimer;
            timer.OnTimerReachedZero += ResetDailySpinsTimer;
            timer.StartCountdown(PlayerManager.Instance.GetTimeToResetDailySpins());
        }
    }

    /// <summary>
    /// Forces PlayerManager to restore today's spins, then redraws the buttons and the wheel.
    /// </summary>
    public void ResetDailySpinsTimer()
    {
        PlayerManager.Instance.EnsureDailySpins(force: true);

        CheckWhatToDisplay();
    }


    /// <summary>
    /// While a spin runs, a visible popup refuses to toggle, so it cannot close mid-spin. Otherwise
    /// the display is refreshed before every show or hide.
    /// </summary>
    public override void ToggleVisibility()
    {
        if (IsVisible() && isSpinning)
        {
            return;
        }

        CheckWhatToDisplay();
        base.ToggleVisibility();
    }

    public void DEBUG_ResetSpins()
    {
    }

    /// <summary>
    /// Detaches the countdown handler so the timer no longer calls into this destroyed popup.
    /// </summary>
    private void OnDestroy()
    {
        if (this.timer != null)
        {
            timer.OnTimerReachedZero -= ResetDailySpinsTimer;
        }
    }
}
