/*
 * TutorialHelper wraps PlayerManager's tutorial state: whether it is done, a step threshold for
 * the speed-up popup, and Clawbert speech lines tied to steps 2 and 5. TutorialController waits
 * for initialization. For a player who has not finished the tutorial, it shows the tutorial popup
 * and hides the listed objects and the non-tutorial slots. On PlayerManager's tutorial-done event
 * it shows them again and resets the machine through ResetMachineTimerController.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public static class TutorialHelper {

	public static bool IsTutorialDone()
	{
		// Production goodness check
		if (Singleton<PlayerManager>.Instance == null)
		{
			// With no PlayerManager, callers treat the tutorial as unfinished.
			return false;
		}

		return Singleton<PlayerManager>.Instance.IsTutorialDone();
	}

	public static bool IsAbleToShowSpeedUpHatchingEggPopup()

	{
		// Production goodness check
		if (Singleton<PlayerManager>.Instance == null)
		{
			return false;
		}
		// True from step 3 onward: step 2 gives false, step 5 gives true.
		return Singleton<PlayerManager>.Instance.GetTutorialStep () >= (int)GameTutorial.CATCH_SECOND_EGG;
	}
	
	public static bool TryToShowClawbertSpeakWeWait()
	{
		// aguarde a vez de jogar - vamos desbloquear coisas legais!
		if (Singleton<PlayerManager> .Instance.GetTutorialStep () == (int)GameTutorial.OPEN_FIRST_EGG)
		{
			Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_clawbert_now_we_wait"), 6f);
			return true;
		}
		return false;
	}
	
	public static bool TryToShowClawbertSpeakTeachSpeedUp()
	{
		// ensina como speedar o ovo - poupando tempo if any
		if (Singleton<PlayerManager> .Instance.GetTutorialStep () == (int)GameTutorial.SPEED_UP_SECOND_EGG) {
			// At step 5 it also shows the arrow on the slots container, which is found by its
			// absolute scene path.
			GameObject.Find("/CanvasBottomUI/SlotsContainer").GetComponent<SlotsController>().ShowHideTutorialArrow(true);
			Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_clawbert_teach_speedup_coins"), 6f);
			return true;
		}
		return false;
	}
	
	public static bool TryToShowClawbertTeachingSomething()
	{
		// Step 2 is tried before step 5, and a step matches only one of them, so at most one line
		// is spoken.
		if (TryToShowClawbertSpeakWeWait())
		{
			return true;
		}
		if (TryToShowClawbertSpeakTeachSpeedUp())
		{
			return true;
		}
		return false;
	}
}


public class TutorialController : MonoBehaviour {

	// Tutorial Popup Object
	GameObject TutorialPopup;
	// Tutorial popup controller reference
	PopupTutorialController ptc;

	// Dependency injected values
	[SerializeField]
	ResetMachineTimerController rmtc;
	[SerializeField]
	private List<GameObject> HiddenThings = new List<GameObject>();

	IEnumerator Start () {
		while (!Singleton<InitializationManager>.Instance.IsReady()) {
			yield return null;
		}

		TutorialPopup = Singleton<PopupManager>.Instance.GetPopup ("PopupTutorial");
		ptc = TutorialPopup.GetComponent<PopupTutorialController>();

		// Only players who have not finished the tutorial see the popup and lose the hidden
		// objects.
		if (!Singleton<PlayerManager>.Instance.IsTutorialDone ()) {
			Singleton<AnalyticsManager>.Instance.TutorialSteps("TUTORIAL_START");
			ptc.ToggleVisibility ();
			ToggleVisibilityOfTutorialObjects (false);
		}

		// Subscribed for every player, including those whose tutorial is already done.
		Singleton<PlayerManager>.Instance.OnTutorialDone += TutorialDone;
	}

	/// <summary>
	/// Method to toggle object visibility based on the tutorial completion
	/// </summary>
	private void ToggleVisibilityOfTutorialObjects (bool toggle)
	{
		foreach (GameObject HiddenThing in HiddenThings) {
			HiddenThing.SetActive (toggle);
		}

		// The slots are found by absolute scene path and skipped when that object is absent.
		GameObject slotsContainer = GameObject.Find ("/CanvasBottomUI/SlotsContainer");

		if (slotsContainer != null) {
			SlotsController slotsController = slotsContainer.GetComponent<SlotsController> ();
			slotsController.DisplayNonTutorialSlots (toggle);
		}
	}

	/// <summary>
	/// Once the tutorial finishes, enable the hidden things
	/// </summary>
	private void TutorialDone ()
	{
		// Shows again what Start hid, before the machine reset.
		ToggleVisibilityOfTutorialObjects (true);
		// reset machines if the tutorial has been finished. 
		rmtc.ResetMachine (null);
	}
}
