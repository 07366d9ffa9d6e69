/*
 * Second step for resolving a conflict between local and online save data. Init shows the
 * explanation and remembers which way to resolve it, Yes passes that choice to the player manager,
 * and No hides this step and reopens the first conflict popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupConflictingDataConfrimController : MonoBehaviour {

    [SerializeField] Text description;
    [SerializeField] GameObject PopupConflictingData;

    GameObject popup;

    bool replaceLocal;

    // Use this for initialization
    void Start() {
        // Init and PressNo both use the child found here, so it must be resolved before either
        // runs.
        popup = transform.Find("Popup").gameObject;
    }

    public void PressNo() {
        popup.SetActive(false);
        PopupConflictingDataController.Show();
    }

    public void PressYes() {
        Singleton<PlayerManager>.Instance.ReplacePlayerDataByUser(replaceLocal);
    }

    public void Init(string text, bool replaceLocal) {
        description.text = text;
        this.replaceLocal = replaceLocal;
        popup.SetActive(true);
    }
}
