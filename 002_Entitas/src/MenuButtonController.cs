/*
 * Menu button handler: Start caches the controller of the "PopupMenu" popup from PopupManager, and
 * each tap toggles that popup and, when a NotifyController is assigned, clears its badge.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MenuButtonController : MonoBehaviour
{
    private PopupMenuController popupController;
    [SerializeField]
    private NotifyController notifyController;

	void Start () {
        popupController = PopupManager.Instance.GetPopup("PopupMenu").GetComponent<PopupMenuController>();
    }
	
	public void OnButtonTap () {
        popupController.ToggleVisibility();
        if (notifyController != null) {
            notifyController.OnClick();
        }
	}
}
