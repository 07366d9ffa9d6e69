/*
 * Shared show and hide logic for popups. Every path goes through _ShowPopup or _HidePopup, which
 * register with PopupManager's queue, play the animation and sound, and keep a static count across
 * all popups. OnPopupClose fires only from HidePopup on queueable popups, so closing with
 * ToggleVisibility does not raise it.
 */
using UnityEngine;

public class PopupBaseController : MonoBehaviour {
    #region Popup Closed Event

    public delegate void PopupClose();

    public static event PopupClose OnPopupClose;

    #endregion

    #region Popup Toggling For Parallax

    public delegate void PopupToggling(bool isShowing, GameObject gameObject);
    public static event PopupToggling OnPopupToggling;

    #endregion

    #region Properties
    /// <summary>
    /// Static, so it counts shows minus hides over every popup instance.
    /// </summary>
    private static int popupCount = 0;

    [SerializeField] private GameObject popup;
    [SerializeField] public bool queueable;
    [SerializeField] private PopupAnimationsBehaviour popupAnimationBehaviorObject;
    private bool visible;

    public bool IsVisible() {
        return visible;
    }

    #endregion

    public virtual void ToggleVisibility() {
        visible = !visible;
        if (IsVisible()) _ShowPopup();
        else _HidePopup();
    }

    public virtual void HidePopup() {
        visible = false;
        _HidePopup();
        if (queueable && OnPopupClose != null) {
            OnPopupClose();
        }
    }

    public virtual void ShowPopup() {
        visible = true;
        _ShowPopup();
    }

    private void _ShowPopup() {
        Singleton<PopupManager>.Instance.EnqueuePopup(this);

        popupAnimationBehaviorObject.Show();

        if (Singleton<AudioManager>.Instance != null) {
            Singleton<AudioManager>.Instance.PlaySfx("OpenPopup");
        }
        // Moving to the last sibling draws this popup above its siblings in the UI hierarchy.
        transform.SetAsLastSibling();
        popupCount++;

        if (OnPopupToggling != null)
            OnPopupToggling(true, gameObject);
    }

    private void _HidePopup() {
        visible = false;
        popupAnimationBehaviorObject.Hide(this);
        Singleton<PopupManager>.Instance.DequeuePopup(this);
        if (Singleton<AudioManager>.Instance != null) {
            Singleton<AudioManager>.Instance.PlaySfx("ClosePopup");
        }
        popupCount--;
    }

    /// <summary>
    /// Hide-side counterpart of the OnPopupToggling call in _ShowPopup. Nothing in this class calls
    /// it, so the event is raised only when another component calls this method.
    /// </summary>
    public void CallHideCallbcack() {
        if (OnPopupToggling != null)
            OnPopupToggling(false, gameObject);
    }
}
