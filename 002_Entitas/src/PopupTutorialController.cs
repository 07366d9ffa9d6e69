/*
 * When the tutorial story popup closes, it spawns the tutorial egg into the Entitas game context
 * if the tutorial step is from MOVE_STICK up to but not including CATCH_SECOND_EGG, logs the
 * close, and has Clawbert speak for six seconds.
 */
using UnityEngine;

public class PopupTutorialController : PopupBaseController {
    public override void ToggleVisibility () {
        base.ToggleVisibility ();

        if(!IsVisible()) {
            if(PlayerManager.Instance.GetTutorialStep() >= (int)GameTutorial.MOVE_STICK && PlayerManager.Instance.GetTutorialStep() < (int)GameTutorial.CATCH_SECOND_EGG) {
                Egg theEgg = System.Linq.Enumerable.FirstOrDefault(DAO.Instance.data.Items.Egg, x => x.id == "EGG_TUTORIAL");
                ItemsHelper.CreateEgg (theEgg, Entitas.Contexts.sharedInstance.game);
            }
            AnalyticsManager.Instance.TutorialSteps("TUTORIAL_STORY_POPUP_CLOSE");

            // clawbert
            Util.ClawbertSpeak(LocalizationManager.Instance.GetLocalizationText("tutorial_clawbert_look_an_egg"), 6f);
        }
    }     
}
