/*
 * Opens or closes the hat selector popup on tap, initializing it first, then forwards the tap to
 * an optional NotifyController.
 */
using UnityEngine;

public class HatSelectorButtonController : MonoBehaviour {
	[SerializeField] private NotifyController nc;

	public void OnButtonTap () {
		PopupHatSelectorController selectorController = PopupManager.Instance.GetPopup ("PopupHatSelector").GetComponent<PopupHatSelectorController> ();

		selectorController.Init ();
		selectorController.ToggleVisibility ();
		if (nc != null) {
			nc.OnClick ();
		}
	}
}
