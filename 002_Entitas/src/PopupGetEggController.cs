/*
 * Shows an egg won. Init swaps in the egg's asset, toggles the popup and plays the show animation.
 * Closing it shows a tutorial hint for the current tutorial step.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Jalvinix.Common;
using JetBrains.Annotations;

public class PopupGetEggController : PopupBaseController
{
    #region inherited serialized fields
    #endregion
    #region own serialized fields

    [Header("Egg stuff")]
    [SerializeField] private PopupAnimationsBehaviour EggGO;
    [SerializeField] private GameObject eggImage;
    #endregion
    #region own privates
    #endregion

    public void Init(Egg egg)
    {
        Utils.RemoveAllChildren(eggImage.transform);
        Instantiate(Resources.Load(egg.assetPath) as GameObject, eggImage.transform, false);

        // Init toggles rather than shows, so it expects the popup to be hidden when called.
        ToggleVisibility();
        EggGO.Show();
    }

    public override void ToggleVisibility()
    {
        base.ToggleVisibility();

        // The hints run only on the hide half of the toggle.
        if (!IsVisible())
        {
            if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.SPEED_UP_SECOND_EGG)
            {
                GameObject.Find("/CanvasBottomUI/SlotsContainer").GetComponent<SlotsController>().ShowHideTutorialArrow(true);
                Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_clawbert_teach_speedup_coins"));
            }

            if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)GameTutorial.OPEN_FIRST_EGG)
            {
                Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.GetLocalizationText("tutorial_clawbert_now_we_wait"));
            }

        }
    }
}
