using UnityEngine;
using System.Collections.Generic;

public class PopupManager : Singleton<PopupManager>
{
    private bool ready = false;

    private Dictionary<string, GameObject> popups = new Dictionary<string, GameObject>();

    [SerializeField]
    private List<PopupBaseController> openedPopups = new List<PopupBaseController>();

    /// <summary>
    /// Empty popup lists
    /// </summary>
	public void Clear()
    {
        foreach (KeyValuePair<string,GameObject> pair in popups) {
            if (pair.Value != null) {
                MonoBehaviour m = pair.Value.GetComponent<MonoBehaviour>();
                if (m != null) {
                    m.StopAllCoroutines();
                }
            }
        }
        popups.Clear();
        openedPopups.Clear();
    }

    /// <summary>
    /// Initialize popup list from container's children
    /// </summary>
    /// <param name="popupContainer"></param>
    public void InitializePopupList(GameObject popupContainer)
    {
        Clear();
        foreach (Transform child in popupContainer.transform) {
            popups.Add(child.gameObject.name, child.gameObject);
        }
        ready = true;
    }

    /// <summary>
    /// Check if its ready to be used
    /// </summary>
    /// <returns></returns>
    public bool IsReady() {
        return ready;
    }

    /// <summary>
    /// Get popup by name
    /// </summary>
    /// <param name="name">GameObjec name</param>
    /// <returns></returns>
    public GameObject GetPopup(string name) {
        if (popups.ContainsKey(name))
            return popups[name];
        else
            return null;
    }

    /// <summary>
    /// Enqueue popup to the stack
    /// </summary>
    /// <param name="go"></param>
    public void EnqueuePopup(PopupBaseController go) {
        if (openedPopups.IndexOf(go) == -1)
            openedPopups.Add(go);
    }

    /// <summary>
    /// Pop popup from the stack
    /// </summary>
    /// <param name="go"></param>
    public void DequeuePopup(PopupBaseController go) {
        openedPopups.Remove(go);
    }

    /// <summary>
    /// Pop last popup from the StackTrace
    /// </summary>
    /// <returns></returns>
    private bool DequeuePopup() {
        if (openedPopups.Count > 0) {
            PopupBaseController tempPopup = openedPopups[openedPopups.Count - 1];
            tempPopup.HidePopup();
            return true;
        }
        return false;
    }
    /// <summary>
    /// How many popups are open?
    /// </summary>
    /// <returns></returns>
    public int GetOpenPopupsAmount() {
        return openedPopups.Count;
    }

    /// <summary>
    /// Closes all popups
    /// </summary>
	public void CloseAllPopups() {
        if (openedPopups.Count == 0) {
            return;
        }
        for (int i = openedPopups.Count - 1; i >= 0; i--) {
            PopupBaseController tempPopup = openedPopups[i];
            tempPopup.HidePopup();
        }
    }

    private void Update() {
        //Close Last Popup if any
        if (Input.GetKeyDown(KeyCode.Escape)) {
            //If no popup, exit app
            if (!DequeuePopup()) {
                Util.ToggleQuitGamePopup();
            }
        }
    }
}
