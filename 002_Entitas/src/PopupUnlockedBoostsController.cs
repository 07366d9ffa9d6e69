/*
 * Announces boosts as they unlock. Each time the egg-collecting popup closes, one action per boost
 * from Boost.GetBoostForAmountOfToys is queued and the first runs at once; each later close of
 * this popup runs the next. An action whose boost is still locked grants its free amount, marks it
 * unlocked, fills the icon, title, description and count, and shows this popup. Once every boost
 * is unlocked, the handler unsubscribes.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections.Generic;

using System.Linq;

using Jalvinix.Common;



public class PopupUnlockedBoostsController : PopupBaseController {

    #region PRIVATES
    // Inspector  
    [SerializeField]
    private Transform boostIcons;

    [SerializeField]
    private Text title;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Text amountOfFreeBoosts;

    #endregion PRIVATES

    #region PUBLICS
    #endregion PUBLICS
    /// <summary>
    /// Pending announcements, run front first; an action whose boost is already unlocked shows
    /// nothing, so the next action waits for another close of either popup.
    /// </summary>
    private List<System.Action> queue = new List<System.Action>();
    private System.Collections.IEnumerator Start () {

        while (!InitializationManager.Instance.IsReady()) {
            yield return null;

        }



        // If every boost is already unlocked, the handler is never attached.
        if (CheckIfAllUnlocked()) yield break;

        PopupBaseController.OnPopupToggling += PopupBaseController_OnPopupToggling;

    }

    private void PopupBaseController_OnPopupToggling(bool isShowing, GameObject gameObject) {

        if (!isShowing && gameObject.name == "PopupCollectEgg") {

            foreach (var boost in Boost.GetBoostForAmountOfToys()) {

                queue.Add(() => {
                    // Checked when the action runs, not when it is queued, so a boost unlocked in
                    // between is skipped.
                    if (boost != null && !PlayerManager.Instance.IsUnlocked(boost.id)) {

                        PlayerManager.Instance.GiveInGameCurrency(boost.currencyName, boost.freeAmount);


                        PlayerManager.Instance.SetUnlockable(boost.id);

                        boostIcons.HideAllChildren();

                        boostIcons.ShowAChildren(boost.id);

                        title.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.title_key);
                        description.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.description_key);
                        amountOfFreeBoosts.text = boost.freeAmount.ToString();


                        ToggleVisibility();

                    }

                    if (CheckIfAllUnlocked()) {

                        PopupBaseController.OnPopupToggling -= PopupBaseController_OnPopupToggling;
                    }

                });





            }

            if (queue != null && queue.Count > 0) {

                queue[0]();

                queue.RemoveAt(0);

            }

        }


        if (!isShowing && gameObject.name == "PopupUnlockedBoosts") {
            if (queue != null && queue.Count > 0) {
                queue[0]();
                queue.RemoveAt(0);
            }
        }

    }


    /// <summary>
    /// True only when each boost is unlocked; with no boosts at all it returns true.
    /// </summary>
    public bool CheckIfAllUnlocked() {

        bool result = true;

        foreach (var boostId in Boost.GetAllBoosts().Select(x => x.id)) {
            result = result && PlayerManager.Instance.IsUnlocked(boostId);
        }

        return result;

    }
    // Destructor  
    void OnDestroy () {

        PopupBaseController.OnPopupToggling -= PopupBaseController_OnPopupToggling;

    }
    #region DELEGATE METHODS
    #endregion
}
