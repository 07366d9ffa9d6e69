/*
 * First step of the save-data conflict prompt. Static Init stores both data sets, and static Show
 * finds this component in the scene, fills the text with both toy counts and opens the child
 * popup. Yes and No each build a confirmation text and pass it to the confirm controller, with
 * replaceLocal true for Yes and false for No.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupConflictingDataController : MonoBehaviour {

    /// <summary>
    /// Static so the static Show can activate it; it is set when Start runs.
    /// </summary>
    private static GameObject popupGameobject;

    [SerializeField] GameObject confirmPopup;

    [SerializeField] Text content;

    /// <summary>
    /// Stored by Init; Show and both buttons read collectedToys from these, so Init must run first.
    /// </summary>
    static PlayerData local;

    static PlayerData online;


    // Use this for initialization
    void Start () {
        popupGameobject = transform.Find("Popup").gameObject;
        
    }

    public static void Init(PlayerData localData, PlayerData onlineData) {
        local = localData;
        online = onlineData;
    }

    public static void Show() {
        PopupConflictingDataController instance = GameObject.FindObjectOfType<PopupConflictingDataController>();
        // Online count goes in as the first format argument and local count as the second.
        instance.content.text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText("splash_popupConflictingData_popup_text"), online.collectedToys.Count, local.collectedToys.Count);
        popupGameobject.SetActive(true);

    }

    public void PressYes() {
        // Yes orders the counts local first, then online.
        string text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText("splash_popupConflictingDataConfirm_popup_online_data"), local.collectedToys.Count, online.collectedToys.Count);
        
        confirmPopup.GetComponent<PopupConflictingDataConfrimController>().Init(text, true);
        popupGameobject.SetActive(false);
    }

    public void PressNo() {
        confirmPopup.SetActive(true);
        string text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText("splash_popupConflictingDataConfirm_popup_local_data"), online.collectedToys.Count, local.collectedToys.Count);
        confirmPopup.GetComponent<PopupConflictingDataConfrimController>().Init(text, false);
        popupGameobject.SetActive(false);

    }


}
