/*
 * Daily chest popup with a free normal chest and an ad-gated premium chest. The feature becomes
 * available once the player's collected toy count reaches a configured threshold. Subscriptions
 * are set up on enable after the notify-indicator manager is ready and removed on disable. Toy
 * unlocks and the own timer reaching zero re-check availability and the notification badge. Each
 * claim resets the matching daily timer, restarts the own countdown and hides the popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TimerBehaviour))]
public class PopupDailyChestController : PopupBaseController
{
    /// <summary>
    /// Required on the same object; its countdown restarts after each claim and calls SpawnButton
    /// when it reaches zero.
    /// </summary>
    private TimerBehaviour timer;

    [SerializeField]
    Button normalButton;

    [SerializeField]
    Button premiumButton;

    [SerializeField]
    TimerBehaviour normalButtonTimer;

    [SerializeField]
    TimerBehaviour premiumButtonTimer;

    bool isAvailable;

    [SerializeField]
    GameObject GoldenChest;


    /// <summary>
    /// Runs on every enable; OnDisable removes the same handlers, keeping subscriptions balanced.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(StartCheck());
    }

    IEnumerator StartCheck()
    {
        timer = GetComponent<TimerBehaviour>();
        // Subscribed before the wait, so the timer can trigger a check while the managers are
        // still starting.
        timer.OnTimerReachedZero += SpawnButton;

        while (!Singleton<NotifyIndicatorManager>.Instance.IsReady())
        {
            yield return null;
        }

        Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine += SpawnButton;

        normalButtonTimer.OnTimerReachedZero += Init;
        premiumButtonTimer.OnTimerReachedZero += Init;
        PopupBaseController.OnPopupToggling += PopupDailyChestController_OnPopupToggling;
        // First availability check once the subscriptions are in place.
        SpawnButton();
        Kiip.onSaveMomentFinishedEvent += Kiip_onSaveMomentFinishedEvent;
    }


    /// <summary>
    /// Reacts only to this popup being shown, matched by object name, and then refreshes the badge
    /// and both chest buttons.
    /// </summary>
    private void PopupDailyChestController_OnPopupToggling(bool isShowing, GameObject gameObject)
    {
        if (gameObject.name == this.name)
        {
            if (isShowing)
            {
                Init();
                CheckChestState();
            }
        }
    }

    /// <summary>
    /// Matches the toy-unlock event signature; the toy id is ignored.
    /// </summary>
    void SpawnButton(string toy)
    {
        SpawnButton();
    }

    /// <summary>
    /// Does nothing until the toy-count requirement is met; then it refreshes the badge.
    /// </summary>
    void SpawnButton()
    {
        CheckRequirements();

        if (isAvailable == false)
        {
            return;
        }

        Init();
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        // The golden chest is shown only when the internet connectivity check succeeds at the
        // moment the popup opens.
        GoldenChest.SetActive(Jalvinix.Common.Utils.CheckForInternetConnection("http://www.google.com"));
    }
    /// <summary>
    /// Both buttons start visible; each chest still on cooldown hides its button and shows its
    /// timer, restarted with the player manager's remaining time and a 1 second step.
    /// </summary>
    public void CheckChestState()
    {
	    normalButton.gameObject.SetActive(true);
	    premiumButton.gameObject.SetActive(true);

        if (!Singleton<PlayerManager>.Instance.IsAbleToClaimDailyChest())
        {
            normalButton.gameObject.SetActive(false);
            normalButtonTimer.gameObject.SetActive(true);
            normalButtonTimer.StopTimer();
            normalButtonTimer.StartCountdown(Singleton<PlayerManager>.Instance.GetDailyChestTimer(), 1.0f);
        }

        if (!Singleton<PlayerManager>.Instance.IsAbleToClaimDailyPremiumChest())
        {
            premiumButton.gameObject.SetActive(false);
            premiumButtonTimer.gameObject.SetActive(true);
            premiumButtonTimer.StopTimer();
            premiumButtonTimer.StartCountdown(Singleton<PlayerManager>.Instance.GetDailyPremiumChestTimer(), 1.0f);
        }
    }
    /// <summary>
    /// Shows the daily-chest badge while no chest has been claimed and removes it otherwise.
    /// </summary>
    public void Init()
    {
        if (!Singleton<PlayerManager>.Instance.HasAnyChestBeenClaimed())
        {
            Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.DAILY_CHEST, true);
        }
        else
        {
            Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.DAILY_CHEST);
        }
    }

    public void NormalButton()
    {
        // Sets the shared ad timestamp to 50 seconds before the current time.
        PopupGetCoinController.lastCoinsAdAt = Time.time - 50f;
        Singleton<RewardManager>.Instance.RewardPlayerRandomAmountOfRewards("REWARD_CHEST_NORMAL", 1, true);
        Cleanup(false);
    }

    public void PremiumButton()
    {
        PopupGetCoinController.lastCoinsAdAt = Time.time;
        // Cleanup runs whatever the ad result; only a successful ad grants the premium reward.
        Singleton<AdManager>.Instance.RewardWithAd(
            success =>
            {
                if (success)
                {
                    Singleton<RewardManager>.Instance.RewardPlayerRandomAmountOfRewards("REWARD_CHEST_PREMIUM", 1, true);
                }

                Cleanup(true);
            }
        );
    }

    /// <summary>
    /// Hides, records the claim time for the chosen chest and restarts the own timer with that
    /// chest's remaining time. It then marks the moment, refreshes the badge and hides again.
    /// </summary>
    private void Cleanup(bool isPremium)
    {
        HidePopup();
	    
		if (isPremium)
	    {
		    Singleton<PlayerManager>.Instance.SetDailyPremiumChestTimer();
		    timer.StartCountdown(Singleton<PlayerManager>.Instance.GetDailyPremiumChestTimer(), 1.0f);
	    }
	    else
	    {
		    Singleton<PlayerManager>.Instance.SetDailyChestTimer();
		    timer.StartCountdown(Singleton<PlayerManager>.Instance.GetDailyChestTimer(), 1.0f);
	    }

        Kiip.saveMoment("OpenChest");

        Init();

        HidePopup();
    }

    /// <summary>
    /// Example: a config value of "10" with 12 collected toys gives available; no config entry
    /// leaves it unavailable. int.Parse throws on a non-numeric value.
    /// </summary>
    void CheckRequirements()
    {
        var amountOfToys =
            Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        var config = Config.GetConfig("chest_timer_amount_of_toys");

        if (config != null)
        {
            isAvailable = amountOfToys >= int.Parse(config.value);
        }
        else
        {
            isAvailable = false;
        }
    }

	/// <summary>
	/// Removing a handler that was never added is harmless, so this can follow OnDisable.
	/// </summary>
	void OnDestroy()
	{
		if (Singleton<PlayerManager>.Instance != null)
		{		
			Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine -= SpawnButton;
		}
	}
    private void OnDisable()
    {
		if (Singleton<PlayerManager>.Instance != null)
		{
		    Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine -= SpawnButton;
		}

        normalButtonTimer.OnTimerReachedZero -= Init;
        premiumButtonTimer.OnTimerReachedZero -= Init;
        PopupBaseController.OnPopupToggling -= PopupDailyChestController_OnPopupToggling;
        Kiip.onSaveMomentFinishedEvent -= Kiip_onSaveMomentFinishedEvent;
        timer.OnTimerReachedZero -= SpawnButton;
    }

    private void Kiip_onSaveMomentFinishedEvent(bool state)
    {
        Kiip.showPoptart();
    }
}
