/*
 * Moves between scenes through a dedicated loading scene. LoadScene stores the target in a static
 * field and opens the loading scene. When that scene starts, this component hands the target to
 * TransitionSceneManager. LoadAsync loads a scene in the background with activation held back,
 * fades, activates it and then unloads the previous scene. DrawTextEllipsis animates dots on a
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour
{
    [SerializeField] private Image _fill;
    [SerializeField] private float fadeTime = 0.25f;
    [SerializeField] private CanvasGroup _canvasGroup;


	static string loadingSceneName = "LoadingScene";
    /// <summary>
    /// Name of the scene LoadAsync unloads once the next one is active; it is replaced by the new
    /// scene name afterwards.
    /// </summary>
    static string loadedScene;
    /// <summary>
    /// Static so the value survives the switch into the loading scene.
    /// </summary>
    public static string sceneToLoad;

    AsyncOperation operation;

	public Text loadingText;
    public float ellipsisAnimationWaitTime = 0.15f;
    private string originalText;
    private float timePassed;
    private int ellipsisCounter;

    IEnumerator DrawTextEllipsis(Text text, string originalText)
    {
        while (true)
        {
            timePassed += Time.deltaTime;
            // With the default 0.15 s, one dot is added each time the interval passes until there
            // are three. The next interval restores the original text, so the cycle repeats.
            if (timePassed > ellipsisAnimationWaitTime) {
                if (ellipsisCounter >= 3) {
                    text.text = originalText;
                    ellipsisCounter = 0;
                }
                else {
                    text.text += ".";
                    ellipsisCounter++;
                }
                timePassed = 0f;
            }
            yield return null;
        }
    }

    public static void LoadSceneAndClean(string levelName)
    {
        if (PopupManager.Instance != null)
        {
            // Popups are cleared first, but only when a PopupManager exists.
            PopupManager.Instance.Clear();
        }
        LoadScene(levelName);
    }

    public static void LoadScene(string levelName)
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;

        sceneToLoad = levelName;
        SceneManager.LoadScene(loadingSceneName, UnityEngine.SceneManagement.LoadSceneMode.Single);

        loadedScene = loadingSceneName;
    }


    void Start()
    {
        // Nothing happens if the loading scene is opened without going through LoadScene.
        if (sceneToLoad == null) return;
        TransitionSceneManager.Instance.DoTransitionToScene(sceneToLoad);
    }

    IEnumerator LoadAsync(string sceneToLoad, LoadSceneMode loadMode = LoadSceneMode.Single)
    {
        yield return null;

        //   Begin to load the Scene you specify
        operation = SceneManager.LoadSceneAsync(sceneToLoad, loadMode);
        //    Don't let the Scene activate until you allow it to
        operation.allowSceneActivation = false;

        // With activation held back, Unity's progress stops at 0.9 until activation is allowed, so
        // the loop below treats 0.9 as fully loaded.
        yield return new WaitForSeconds(fadeTime);

        //   Wait while the load is still in progress
        while (operation.progress < 0.9f)
        {
            yield return null;
        }
        FadeOut();

        yield return new WaitForSeconds(fadeTime);

        operation.allowSceneActivation = true;

        while (!operation.isDone)
        {
            yield return null;
        }

        // Unloads the scene recorded as loaded, then records the new one for the next transition.
        SceneManager.UnloadSceneAsync(loadedScene);
        loadedScene = sceneToLoad;
    }

    void FadeIn()
    {
		_canvasGroup.DOFade (1, fadeTime);
    }

    void FadeOut()
    {
		// Tweens the canvas group alpha to 1 over fadeTime, through getter and setter delegates.
		DOTween.To (() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1, fadeTime);
    }
}
