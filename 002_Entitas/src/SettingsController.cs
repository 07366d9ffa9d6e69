/*
 * Opens or closes the settings popup through its ToggleVisibility; the popup's controller is
 * looked up once in Start.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour{

    private GameObject PopupSettings;
    PopupSettings psc;
	// Use this for initialization
	void Start () {
        PopupSettings = PopupManager.Instance.GetPopup("PopupSettings");
        psc = PopupSettings.GetComponent<PopupSettings>();
    }

    public void OpenSettings()
    {
        psc.ToggleVisibility();
    }
	
}
