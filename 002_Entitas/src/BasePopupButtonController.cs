/*
 * Base of a button that opens a popup: OnButtonTap toggles the popup named popupName in PopupManager.
 * With no name set, the name follows the popups' naming: XButtonController opens "PopupX"
 * (ResetMachineButtonController opens "PopupResetMachine").
 */
using UnityEngine;

public class BasePopupButtonController : MonoBehaviour
{
    [SerializeField] protected string popupName;

    public virtual void OnButtonTap()
    {
        if (string.IsNullOrEmpty(popupName))
        {
            popupName = "Popup" + GetType().Name.Replace("ButtonController", "");
        }

        GameObject popup = Singleton<PopupManager>.Instance.GetPopup(popupName);
        if (popup != null)
        {
            popup.GetComponent<PopupBaseController>().ToggleVisibility();
        }
    }
}
