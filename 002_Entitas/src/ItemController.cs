/*
 * Drives one egg shown in a slot: its asset, its hatch timer and its response to taps.
 * InitWithLivingInstance shows an existing egg with a countdown and no interaction. Init builds a
 * new egg instance, applies the slot's boost visuals, and subscribes to egg opening, timer zero
 * and coin changes. Taps start hatching, offer the speed-up popup while hatching, or collect
 * through the slot when the egg is ready. ApplyBoost and ForceReadyToOpenEgg shorten or end the
 * wait. Most paths read the slot index from sbc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour
{
	[SerializeField]
	public TimerBehaviour timerBehaviour;

	[SerializeField]
	private bool startHatchImmediately;

	[SerializeField]
	private GameObject ReadyToOpenGO;

	[SerializeField]
	private GameObject CountDownGO;

	[SerializeField]
	private GameObject eggHolder;

	[SerializeField]
	private GameObject speedUpGO;

	[HideInInspector]
	public SlotButtonController sbc;

	private Egg eggDefinition;

	private EggTime eggTimeDefinition;

	public EggInstance eggInstance;

	private GameObject eggImageGo;

	private bool forcedOpening;

	private bool interactive = true;

	private void Awake()
	{
		// Falls back to a TimerBehaviour on the same object when none is assigned in the
		// inspector.
		if (timerBehaviour == null)
		{
			timerBehaviour = gameObject.GetComponent<TimerBehaviour>();
		}
	}

	/// <summary>
	/// Shows an egg that already exists, counting down to its stored finish time, and makes the
	/// item ignore taps. Unlike Init, it subscribes to no events and applies no boost visuals.
	/// </summary>
	public void InitWithLivingInstance(EggInstance eggInstance, EggTime eggTimeDefinition, SlotButtonController sbc = null)
	{
		this.sbc = sbc;
		this.eggInstance = eggInstance;
		eggDefinition = eggInstance.eggDefinition;
		this.eggTimeDefinition = eggTimeDefinition;
		eggImageGo = AssetHelper.InstantiateAsset(eggDefinition.assetPath, eggHolder.transform);
		if (timerBehaviour != null)
		{
			timerBehaviour.StartCountdown(this.eggInstance.eggData.whenShouldItFinish, this.eggTimeDefinition.time);
		}
		interactive = false;
	}

	/// <summary>
	/// A time other than DateTime.MinValue is a saved finish time; it is put into a fresh EggData
	/// so the instance resumes from it. sbc must be set, because its slot index is read for the
	/// boost visuals below.
	/// </summary>
	public void Init(Egg eggDefinition, EggTime eggTimeDefinition, DateTime time, SlotButtonController sbc = null)
	{
		this.sbc = sbc;
		this.eggDefinition = eggDefinition;
		this.eggTimeDefinition = eggTimeDefinition;
		eggInstance = new EggInstance(eggDefinition, eggTimeDefinition);
		if (time != DateTime.MinValue)
		{
			EggData initialData = new EggData(eggDefinition.id)
			{
				whenShouldItFinish = time
			};
			eggInstance = new EggInstance(eggDefinition, eggTimeDefinition, initialData);
		}
		eggImageGo = AssetHelper.InstantiateAsset(eggDefinition.assetPath, eggHolder.transform);
		ApplyBoostAnimations(sbc.slotIndex);
		if (startHatchImmediately)
		{
			StartOpening();
		}
		if (timerBehaviour != null)
		{
			timerBehaviour.SetTimerText(Util.FormatTime(eggTimeDefinition.time));
			timerBehaviour.SetTimerFilling(1f);
		}
		// Removing each handler before adding it keeps exactly one subscription if Init runs again
		// on this component.
		eggInstance.OnOpenEgg -= OnOpenEgg;
		eggInstance.OnOpenEgg += OnOpenEgg;
		timerBehaviour.OnTimerReachedZero -= OnReadyToOpenEgg;
		timerBehaviour.OnTimerReachedZero += OnReadyToOpenEgg;
		Singleton<PlayerManager>.Instance.OnChangeCoins -= CheckIfEnoughCoinsToSpeedUp;
		Singleton<PlayerManager>.Instance.OnChangeCoins += CheckIfEnoughCoinsToSpeedUp;
		// Evaluates the speed-up button once now instead of waiting for the next coin change; the
		// handler ignores the amount arguments.
		CheckIfEnoughCoinsToSpeedUp(Singleton<PlayerManager>.Instance.GetCoins(), 0, true, true);
		// An egg that is already ready shows its ready visuals right away.
		OnReadyToOpenEgg();
	}

	/// <summary>
	/// Plays the visual for each boost recorded on the slot; strings other than the three cases are
	/// ignored. It ends by calling OnReadyToOpenEgg so a ready egg picks the big or normal ready
	/// animation. When the slot has no boosts, it returns before that call.
	/// </summary>
	public void ApplyBoostAnimations(int index)
	{
		List<string> boostForSlot = Singleton<PlayerManager>.Instance.GetBoostForSlot(index);
		if (boostForSlot.Count <= 0)
		{
			return;
		}
		using (List<string>.Enumerator enumerator = boostForSlot.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string boost = enumerator.Current;
				// The egg asset must carry EggBoostersBehaviour for any recognised boost.
				EggBoostersBehaviour eggBoosters = eggImageGo.GetComponent<EggBoostersBehaviour>();
				switch (boost)
				{
				case "SPEEDUP":
					eggBoosters.AccelerateEgg();
					break;
				case "DOUBLEREWARD":
					eggBoosters._animator.Play("eggBigSizeIdle");
					break;
				case "GUARANTEEDTOY":
					eggBoosters.ActivateCrown();
					break;
				}
			}
		}
		OnReadyToOpenEgg();
	}

	public void OnItemTap()
	{
		// Up to the CATCH_SECOND_EGG tutorial step, only a ready egg reacts to taps.
		if (Singleton<PlayerManager>.Instance.GetTutorialStep() <= (int)GameTutorial.CATCH_SECOND_EGG && eggInstance.eggStatus != EggStatus.READY_TO_OPEN)
		{
			return;
		}
		if (interactive)
		{
			// While the egg is opening, a tap offers the speed-up popup. When it is ready, a tap
			// collects it, and any other status starts the hatch.
			if (eggInstance.eggStatus == EggStatus.OPENING)
			{
				GameObject popup = Singleton<PopupManager>.Instance.GetPopup("PopupSpeedUpEggHatching");
				if (popup != null)
				{
					popup.GetComponent<PopupSpeedUpEggHatchingController>().Show(this, sbc);
				}
				if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.SPEED_UP_SECOND_EGG)
				{
					Singleton<AnalyticsManager>.Instance.TutorialSteps("TUTORIAL_SECOND_EGG_TAP");
				}
			}
			else if (eggInstance.eggStatus == EggStatus.READY_TO_OPEN)
			{
				OnOpenEgg();
			}
			else
			{
				StartOpening();
			}
		}
	}

	public void StartOpening()
	{
		eggInstance.StartOpening();
		// Stores the new finish time for this slot in the player's data.
		Singleton<PlayerManager>.Instance.SetTimerForEggAtIndex(sbc.slotIndex, eggInstance.eggData.whenShouldItFinish, true);
		if (timerBehaviour != null)
		{
			timerBehaviour.StartCountdown(eggInstance.eggData.whenShouldItFinish, eggTimeDefinition.time);
		}
	}

	/// <summary>
	/// Cuts the remaining wait by the boost's reduce_time fraction. For example, with 600 seconds
	/// left and reduce_time 0.25, the egg finishes 450 seconds from now. The new time is saved for
	/// the slot and the countdown restarted; a null boost does nothing.
	/// </summary>
	public void ApplyBoost(Boost boost)
	{
		if (boost != null)
		{
			DateTime now = UnbiasedTime.Instance.Now();
			double secondsLeft = eggInstance.eggData.whenShouldItFinish.Subtract(now).TotalSeconds;
			eggInstance.eggData.whenShouldItFinish = now.AddSeconds(secondsLeft * (1f - boost.reduce_time));
			Singleton<PlayerManager>.Instance.ModifyEggTime(sbc, eggInstance.eggData.whenShouldItFinish);
			timerBehaviour.StopTimer();
			if (timerBehaviour != null)
			{
				timerBehaviour.StartCountdown(eggInstance.eggData.whenShouldItFinish, eggTimeDefinition.time);
			}
		}
	}

	/// <summary>
	/// Passes collection to the slot along with the forced flag. A forced opening also counts
	/// toward the SPEEDUP_EGG daily task, and the flag is then cleared so later openings are not
	/// counted. With no slot controller, nothing happens.
	/// </summary>
	public void OnOpenEgg()
	{
		if (sbc != null)
		{
			StopAllCoroutines();
			sbc.CollectEgg(forcedOpening);
			if (forcedOpening)
			{
				Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("SPEEDUP_EGG");
			}
			forcedOpening = false;
		}
	}

	/// <summary>
	/// Finishes the egg at once: hides the speed-up button, sets the finish time to now and the
	/// status to ready, then opens it as a forced opening.
	/// </summary>
	public void ForceReadyToOpenEgg()
	{
		if (eggInstance != null)
		{
			if (speedUpGO != null)
			{
				speedUpGO.SetActive(false);
			}
			StopAllCoroutines();
			eggInstance.eggData.whenShouldItFinish = UnbiasedTime.Instance.Now();
			eggInstance.eggStatus = EggStatus.READY_TO_OPEN;
			forcedOpening = true;
			OnOpenEgg();
		}
	}

	/// <summary>
	/// Runs when the timer reaches zero and after Init and the boost visuals, but acts only when
	/// the egg is READY_TO_OPEN. It swaps the countdown for the ready view, picks the big ready
	/// animation for DOUBLEREWARD slots, and plays the timer-done sound.
	/// </summary>
	private void OnReadyToOpenEgg()
	{
		if (eggInstance.eggStatus == EggStatus.READY_TO_OPEN)
		{
			if (speedUpGO != null)
			{
				speedUpGO.SetActive(false);
			}
			if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.OPEN_FIRST_EGG)
			{
				Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_clawbert_now_we_open"), 6f);
			}
			CountDownGO.SetActive(false);
			ReadyToOpenGO.SetActive(true);
			Animator animator = eggImageGo.GetComponent<Animator>();
			if (animator != null)
			{
				List<string> boostForSlot = Singleton<PlayerManager>.Instance.GetBoostForSlot(sbc.slotIndex);
				if (boostForSlot.Contains("DOUBLEREWARD"))
				{
					animator.Play("eggBigReadyToOpen");
				}
				else
				{
					animator.Play("EggReadyToOpenAnimation");
				}
			}
			if (Singleton<AudioManager>.Instance != null)
			{
				Singleton<AudioManager>.Instance.PlaySfx("EggTimerDone");
			}
		}
	}

	/// <summary>
	/// The signature matches the coin change event, and its arguments are unused. The cost uses the
	/// number of toys collected for the egg's machine, together with rarity and time left. The
	/// machine is found through the ContentData whose entityId is the egg id. A result of -1 from
	/// PercentageTimeLeft skips the update.
	/// </summary>
	private void CheckIfEnoughCoinsToSpeedUp(int newAmount, int oldCoins = 0, bool isAdding = true, bool enableSound = true)
	{
		if (Singleton<PlayerManager>.Instance.IsTutorialDone())
		{
			float percentageTimeLeft = Singleton<PlayerManager>.Instance.PercentageTimeLeft(sbc.slotIndex, eggInstance.eggTimeDefinition.time);
			if (percentageTimeLeft != -1f)
			{
				ContentData cd = (from x in Singleton<DAO>.Instance.data.Areas.ContentData
					where x.entityId == eggInstance.eggDefinition.id
					select x).FirstOrDefault();
				Machine machine = (from x in Singleton<DAO>.Instance.data.Areas.Machine
					where x.contentDataId == cd.id
					select x).FirstOrDefault();
				int eggSpeedUpCost = EggTime.GetCoinCost(Singleton<PlayerManager>.Instance.GetcollectedToys(machine.id).Count, eggInstance.eggDefinition.rarity, percentageTimeLeft, machine.id);
				// The button shows only after the tutorial, while the egg is opening and the
				// player can afford the cost.
				bool canSpeedUp = Singleton<PlayerManager>.Instance.IsTutorialDone() && eggInstance.eggStatus == EggStatus.OPENING && Singleton<PlayerManager>.Instance.HasEnoughCurrency("COIN", eggSpeedUpCost);
				if (speedUpGO != null)
				{
					speedUpGO.SetActive(canSpeedUp);
				}
			}
		}
	}

	private void OnDestroy()
	{
		if (eggInstance != null)
		{
			eggInstance.OnOpenEgg -= OnOpenEgg;
		}
		if (timerBehaviour != null)
		{
			timerBehaviour.OnTimerReachedZero -= OnReadyToOpenEgg;
		}
		// PlayerManager may already be gone when this object is destroyed, so it is checked first.
		if (Singleton<PlayerManager>.Instance != null)
		{
			Singleton<PlayerManager>.Instance.OnChangeCoins -= CheckIfEnoughCoinsToSpeedUp;
		}
	}
}
