/*
 * Button handlers that leave for the world selection scene, first calling nc if one is assigned,
 * then starting the transition and saving the player. The two other entry points first set which
 * world that screen should show.
 */
using UnityEngine;

public class WorldSelectorButtonController : MonoBehaviour {

    [SerializeField]
    private NotifyController nc;

    public void OnButtonTap() {
        GoToWorldSelectorScene();
    }

    private void GoToWorldSelectorScene() {

        if ( nc != null ) {
            nc.OnClick();
        }

        Singleton<TransitionSceneManager>.Instance.DoTransitionToScene("WorldSelectorScene");
        Singleton<PlayerManager>.Instance.SavePlayer();
    }

    public void OnGoToWorldDirectlyTap() {
        Singleton<PlayerManager>.Instance.SetCurrentMachineToDisplay( Machine.GetMachineByUnlockToys().id );
        GoToWorldSelectorScene();
    }

    public void GoToSpecificWorld(string machineId) {
        Singleton<PlayerManager>.Instance.SetCurrentMachineToDisplay( machineId );
        GoToWorldSelectorScene();
    }
}
