/*
 * Switches scenes in one coroutine. It loads a loading-animation scene additively, saves player
 * state and resets minigames, and unloads the current scene. It then loads the target with
 * activation held back, merges the animation scene into the target, plays the exit animation and
 * destroys the animation's objects. isTransitioning is true for the whole run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches scenes through an additive loading scene
/// </summary>
public class TransitionSceneManager : Singleton<TransitionSceneManager>
{
    AsyncOperation operation = null;
    public bool isTransitioning = false;

    public string transitionSceneName = "LoadingAnimationScene";

    public void DoTransitionToScene(string sceneToLoad) {
        StartCoroutine(LoadAsync(sceneToLoad));
    }

    IEnumerator LoadAsync(string sceneToLoad) {
        isTransitioning = true;

        Scene sceneToUnload = SceneManager.GetActiveScene();

        yield return null;

        operation = SceneManager.LoadSceneAsync(transitionSceneName, LoadSceneMode.Additive);

        while (!operation.isDone) {
            yield return null;
        }

        // A fixed pause of 0.29 s after the loading scene appears, before the old scene is saved
        // and unloaded.
        yield return new WaitForSeconds(0.29f);

        PreExitScene();

        operation = SceneManager.UnloadSceneAsync(sceneToUnload);

        while (!operation.isDone) {
            yield return null;
        }

        operation = SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Additive);
        //asynchronous load
        Scene loadedScene = SceneManager.GetSceneByName(sceneToLoad);

        // With activation held back, Unity stops the load's progress at 0.9, which the loop below
        // waits for.
        operation.allowSceneActivation = false;
        Scene transitionScene = SceneManager.GetSceneByName(transitionSceneName);
        // The loading scene is made active while the old scene is gone and the target isn't
        // activated yet.
        SceneManager.SetActiveScene(transitionScene);
        GameObject[] rootGameObjects = transitionScene.GetRootGameObjects();

        LoadingAnimationController myLoadingAnimationController = null;
        // Takes the first root object that carries a LoadingAnimationController; if none has one,
        // the exit animation is skipped.
        foreach (GameObject gameObj in rootGameObjects) {
            myLoadingAnimationController = gameObj.GetComponent<LoadingAnimationController>();
            if (myLoadingAnimationController != null) {
                break;
            }
        }

        while (operation.progress < 0.9f) {
            yield return null;
        }

        operation.allowSceneActivation = true;

        while (!operation.isDone) {
            yield return null;
        }

        // MergeScenes moves the loading scene's objects into the loaded scene and removes the
        // loading scene. The roots collected earlier therefore live in the target and are
        // destroyed there after the 0.69 s exit animation.
        SceneManager.MergeScenes(transitionScene, loadedScene);

        if (myLoadingAnimationController != null) {
            myLoadingAnimationController.DoTransitionOutAnimation();
        }

        yield return new WaitForSeconds(0.69f);

        foreach (GameObject rootObj in rootGameObjects) {
                Destroy(rootObj);
            }

        isTransitioning = false;
    }

    


    private void PreExitScene()
    {
        PlayerManager.Instance.SavePlayer();

        //After salvage cleanup to a fresh start
        MachineManager.Instance.lastQueriedTimeLimitedMachine = 0;

		//reset Minigame singleton
		GameObject game_ctrl = GameObject.Find ("/GameController");
		// A leading '/' makes Find match only root objects with that name; each minigame is reset
		// only if its object and component are found.
		if (game_ctrl != null) {
			GameController gc = game_ctrl.GetComponent<GameController> ();
			if (gc != null) {
				gc.ResetMinigame ();
			}
		}

		game_ctrl = GameObject.Find ("/GameMimicController");
		if (game_ctrl != null) {
			GameMimicController gmc = game_ctrl.GetComponent<GameMimicController> ();
			if (gmc != null) {
				gmc.ResetMinigame ();
			}
		}
    }
}
