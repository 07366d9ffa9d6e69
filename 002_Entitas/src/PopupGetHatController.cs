/*
 * Shows a hat won. Init displays the hat's asset and localized texts, picks a button set, stores
 * optional callbacks and plays a sound. Equipping changes the hat through HatManager. It then
 * either updates the hat selector and closes, or runs the equip callback. Closing raises the hats
 * notification unless the hat was equipped, then runs the close callback once.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PopupGetHatController : PopupBaseController
{

    #region Serialized fields

    [SerializeField]
    private GameObject hatContainer;
    [SerializeField]
    private Text hatName;
    [SerializeField]
    private Text hatDescription;

    [SerializeField]
    private GameObject allButtonsContainer;
    [SerializeField]
    private GameObject onlyEquipButtonContainer;
    #endregion

    #region Privates
    private Hat theHat;
    private Action onEquipPressed;
    private Action onClosePressed;
    /// <summary>
    /// Set by either equip path and cleared on each hide, so it only affects the current showing.
    /// </summary>
    private bool equipedRightAway;
    #endregion
    public void Init(Hat hat, bool showAllButtons = true, Action _onEquipPressed = null, Action _onClosePressed = null)
    {
        theHat = hat;
        Jalvinix.Common.Utils.RemoveAllChildren(hatContainer.transform);
        Instantiate(Resources.Load(hat.uiAsset) as GameObject, hatContainer.transform, false);

        // Callbacks are replaced only when non-null, so one from an earlier Init survives an Init
        // that passes null.
        if (_onEquipPressed != null)
            onEquipPressed = _onEquipPressed;
        if (_onClosePressed != null)
            onClosePressed = _onClosePressed;

        //Loc keys 
        Util.AddUniqueComponent<LocalizeMe>(hatName.gameObject).UpdateLocalizationKey(hat.name);
        Util.AddUniqueComponent<LocalizeMe>(hatDescription.gameObject).UpdateLocalizationKey(hat.description);

        if (allButtonsContainer != null)
            allButtonsContainer.SetActive(showAllButtons);

        if (onlyEquipButtonContainer != null)
            onlyEquipButtonContainer.SetActive(!showAllButtons);

        ShowPopup();

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySfx("EggHatching");
        }
    }

    public void OnEquipTap()
    {
        equipedRightAway = true;
        HatManager.Instance.ChangeHat(theHat);
        // The shelf helper returns true whenever the selector component exists, even if nothing
        // was shown. In that case this popup closes and onEquipPressed is not called.
        if (ShowSelectedHatInShelfIfPossible(theHat))
        {
            ToggleVisibility();
        }
        else if (onEquipPressed != null)
        {
            onEquipPressed();
            onEquipPressed = null;
        }
    }

    public void EquipOutside()
    {
        equipedRightAway = true;
        HatManager.Instance.ChangeHat(theHat);
        ToggleVisibility();
    }

    public void OnGoToCollectionTap()
    {
        if (ShowSelectedHatInShelfIfPossible(theHat, openShelfIfNotVisible: true))
        {
            //it already sets the visibility inside..
            onClosePressed = null;
            ToggleVisibility();
        }
        else
        {
            // The fallback is a HatSelectorButtonController on this same object.
            HatSelectorButtonController hatSelectorButtonController = GetComponent<HatSelectorButtonController>();
            if (hatSelectorButtonController != null)
            {
                hatSelectorButtonController.OnButtonTap();
            }
        }
    }

    /// <summary>
    /// Returns false only when the PopupHatSelector object has no PopupHatSelectorController. A
    /// visible selector jumps to the hat, and a hidden one opens unfiltered only when asked.
    /// </summary>
    private bool ShowSelectedHatInShelfIfPossible(Hat theHat, bool openShelfIfNotVisible = false)
    {
        PopupHatSelectorController selector = Singleton<PopupManager>.Instance.GetPopup("PopupHatSelector").GetComponent<PopupHatSelectorController>();
        if (selector != null)
        {
            if (selector.IsVisible())
            {
                selector.Init(theHat.id);
                selector.SelectHatWithId(theHat.id);
            }
            else if (openShelfIfNotVisible)
            {
                selector.Init(null);
                selector.ToggleVisibility();
            }
            return true;
        }
        else { return false; }
    }

    public void SetOnCloseAction(Action _onClosePressed)
    {
        onClosePressed = _onClosePressed;
    }

    public override void ToggleVisibility()
    {
        base.ToggleVisibility();
        if (!IsVisible())
        {
            if (!equipedRightAway)
            {
                Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.HATS);
            }
            // Reset on each hide so the next showing starts unequipped. The close callback is
            // cleared after running so it fires only once.
            equipedRightAway = false;

            if (onClosePressed != null)
            {
                onClosePressed();
                onClosePressed = null;
            }
        }
    }
}
