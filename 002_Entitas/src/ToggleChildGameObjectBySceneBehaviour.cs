/*
 * Waits until no scene transition is in progress, then activates or deactivates the inherited
 * target depending on whether the active scene's name appears in scenesOfInterest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ToggleChildGameObjectBySceneBehaviour : ToggleChildGameObjectBehaviour {

    [SerializeField]
    private List<string> scenesOfInterest = new List<string>();

    [SerializeField]
    private bool activateGOInThatScene = true;
    
    IEnumerator Start () {
        while (Singleton<TransitionSceneManager>.Instance.isTransitioning) {
            yield return null;
        }

        // A listed scene gets activateGOInThatScene and any other scene gets its opposite. With
        // the default of true, the target shows only in the listed scenes.
        gameObjectToToggle.SetActive((scenesOfInterest.IndexOf(SceneManager.GetActiveScene().name) != -1) ? activateGOInThatScene : !activateGOInThatScene);
    }
}
