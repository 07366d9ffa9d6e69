using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Entitas;

public class ResetMachineTimerController : MonoBehaviour, IMovingPhaseListener
{
	#region Inspector

	[SerializeField] private TimerBehaviour timerBehaviour;
	[SerializeField] private Animator noMoreContentAnimator;
	[SerializeField] private Image tapMeIndicator;
	[SerializeField] private List<Button> resetButtons;
	[SerializeField] private RectTransform contentCanvas;

	[SerializeField] private GameObject tutorialObjectContainer;
	[SerializeField] private GameObject normalTextContainer;
	[SerializeField] private GameObject freeTextContainer;
	[SerializeField] private LocalizeMe TimerLabel;

	#endregion

	private const float resetingMessageWaitingTime = 3.5f;

	private bool isResetting;
	Entity listener;

	private IEnumerator Start()
	{
		while (!Singleton<InitializationManager>.Instance.IsReady())
		{
			yield return null;
		}
		CalculateResetTime();
		if (listener == null)
			listener = Contexts.sharedInstance.game.CreateEntity().AddMovingPhaseListener(this);
	}

	private void CalculateResetTime()
	{
		// Check when the next reset of the current machine is due.
		string currentMachine = PlayerManager.Instance.GetCurrentMachine();
		DateTime resetTime =
			PlayerManager.Instance.GetTImeToResetMachine(currentMachine);

		// If the reset time is not later than
		// the current time, then reset the machine.
		if (resetTime <= UnbiasedTime.Instance.Now())
		{
			ResetMachine();
		}
		else
		{
			// Otherwise, count down to the reset time
			timerBehaviour.StartCountdown(resetTime);
			// Tell me when the timer reaches zero. I will reset the machine.
			timerBehaviour.OnTimerReachedZero -= _ResetMachine;
			timerBehaviour.OnTimerReachedZero += _ResetMachine;
		}
	}

	private IEnumerator ShowResetingMessage(Action onFinish)
	{
		timerBehaviour.SetTimerText(Singleton<LocalizationManager>.Instance.GetLocalizationText("main_scene_reset_machine_resetting_message"));

		// Disable all reset buttons
		foreach (Button _btn in resetButtons)
		{
			_btn.enabled = false;
		}

		yield return new WaitForSeconds(resetingMessageWaitingTime);

		// Enable all reset buttons
		foreach (Button _btn in resetButtons)
		{
			_btn.enabled = true;
		}

		onFinish?.Invoke();
		isResetting = false;
	}

	private void _ResetMachine()
    {
		ResetMachine();
	}

	public void ResetMachine(Action executeOnFinish = null)
	{
		if (listener == null)
			listener = Contexts.sharedInstance.game.CreateEntity().AddMovingPhaseListener(this);

		isResetting = true;
		ResetIndicator();
		ShowHideTutorialArrow(false);

		timerBehaviour.StopTimer();
		Contexts.sharedInstance.game.CreateEntity().IsResetContent(true);

		// Count reset number
		PlayerManager.Instance.AddMachineResets();

		// Show message, when it finishes to show the message it should start a new timer
		StartCoroutine(ShowResetingMessage(() =>
		{
			// Execute on finish
			executeOnFinish?.Invoke();
			// Reset timer Start/EndTime
			CalculateResetTime();
		}));
		TimerLabel.DoReplace();
	}

	public void MovingPhase()
	{
		CheckIfTheresMoreContent();
	}

	private void CheckIfTheresMoreContent()
    {
		if (isResetting) 
		{
			ResetIndicator();
			return;
		}
		var crtItemsContents = ItemsHelper.GetItems();

		noMoreContentAnimator.SetBool("IsGlowing", false);

		if (crtItemsContents == null || crtItemsContents.Count < 1)
		{
			noMoreContentAnimator.SetBool("IsGlowing", true);
			PlayerManager.Instance.IncreaseDailyTaskWithType("CLEAR_MACHINE", 1);

		}
		var showTutorial = PlayerManager.Instance.IsTutorialReadyForMachineCleaned();

		if(crtItemsContents!= null && crtItemsContents.Count == 1)
        {
			Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_reset_machine_before_cleaning_content"), 11);
		}
		ShowHideTutorialArrow(showTutorial);
	}

	public void ShowHideTutorialArrow(bool show)
	{
		// Show free label instead of timer
		if (freeTextContainer != null)
		{
			freeTextContainer.SetActive(show);
		}
		// Show timer
		if(normalTextContainer != null)
        {
			normalTextContainer.SetActive(!show);
		}

		if (show)
		{
			// Show button with scale animation
			tutorialObjectContainer.transform.localScale = Vector3.zero;
			tutorialObjectContainer.SetActive(true);
			tutorialObjectContainer.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		}
		else
		{
			// Hide button with scale animation
			tutorialObjectContainer.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(()=> {
				tutorialObjectContainer.SetActive(false);
			});
		}
	}

	private void ResetIndicator()
    {
		if (tapMeIndicator)
		{
			var auxColor = tapMeIndicator.color;
			auxColor.a = 0f;
			tapMeIndicator.color = auxColor;
		}
		noMoreContentAnimator.SetBool("IsGlowing", false);
		contentCanvas.DORotate(Vector3.zero, 0.1f);
		ShowHideTutorialArrow(false);
	}
}
