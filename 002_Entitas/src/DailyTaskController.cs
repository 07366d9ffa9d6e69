/*
 * Opens the daily tasks popup from a button. PressButton refreshes the popup's info before
 * toggling it, then forwards the click to the notify controller. Start must have run first, since
 * that is where the popup is cached.
 */
using UnityEngine;

public class DailyTaskController : MonoBehaviour {
	PopupDailyTaskController pdtc;
	[SerializeField]
	private NotifyController notifyController;

	void Start(){
		pdtc = Singleton<PopupManager>.Instance.GetPopup("PopupDailyTasks").GetComponent<PopupDailyTaskController>();
	}

	public void PressButton(){
		pdtc.RefreshInfo();
		pdtc.ToggleVisibility();

		notifyController.OnClick();
	}
}
