/*
 * Keeps the daily spin button and its enabled and disabled icons matched to whether a daily spin
 * is available, and opens the daily spin popup on tap. Start waits until initialization is ready
 * and refreshes once. After that it refreshes whenever a new toy is unlocked in a machine, and
 * OnDestroy unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailySpinButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject enabledIcon;
	[SerializeField]
	private GameObject disabledIcon;
	[SerializeField]
	private Button button;

	[SerializeField]
	private NotifyController nc;

	IEnumerator Start(){
		while(!Singleton<InitializationManager>.Instance.IsReady()){
			yield return null;
		}

		CheckDailySpinButtonAvailability(null);

		Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine += CheckDailySpinButtonAvailability;
	}

	/// <summary>
	/// machineId is ignored; the default lets Start call this with null while the signature still
	/// fits the unlock event.
	/// </summary>
	void CheckDailySpinButtonAvailability(string machineId = null){
		if(button != null) {
			button.interactable = DailySpinHelper.IsDailySpinAvailable();
		}

		if(enabledIcon != null) {
			enabledIcon.SetActive(DailySpinHelper.IsDailySpinAvailable());
		}

		if(disabledIcon != null) {
			disabledIcon.SetActive(!DailySpinHelper.IsDailySpinAvailable());
		}
	}

	public void OnButtonTap(){
		// A tap does nothing while no spin is available, even if the button has not yet been
		// refreshed.
		if(!DailySpinHelper.IsDailySpinAvailable()) {
			return;
		}

		PopupDailySpinController spc = Singleton<PopupManager>.Instance.GetPopup("PopupDailySpin").GetComponent<PopupDailySpinController>();
		spc.ToggleVisibility();

		if(nc != null) {
			nc.OnClick();
		}
	}

	void OnDestroy() {
		if(Singleton<PlayerManager>.Instance != null) {
			Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine -= CheckDailySpinButtonAvailability;
		}
	}
}
