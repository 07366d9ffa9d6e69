/*
 * Plays a one-shot splash sound when music is on or never set. Once LoadGame is called, it loads
 * build scene 1 additively and fills progressBar while that scene loads, holding activation back
 * until loading reaches 0.9. It then activates scene 1 and moves every root object of the active
 * scene except this object's parent into it. Finally it makes scene 1 the active scene and unloads
 * scene 0. The routines and RunGameButton share op, so RunGameButton needs a routine to have
 * started the load first.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class SplashSceneLoader : MonoBehaviour
{
    public Image colorScreen;
    Image logoImageRenderer;
    public Image GameSplashImage;

   
    public Image progressBar;
    public AudioSource SplashSource;
    public GameObject betaScreen;
    AsyncOperation op;
    private void Awake()
    {
        // The Image on this same object is the logo that the routines scale.
        logoImageRenderer = GetComponent<Image>();
    }
    void Start()
    {
        if (SplashSource != null)
        {
            // A missing key counts as music on, so the sound also plays on first launch; any
            // stored value other than "True" keeps it silent.
            if (PlayerPrefs.HasKey("musicOn"))
            {
                if (PlayerPrefs.GetString("musicOn") == "True")
                {
                    SplashSource.PlayOneShot(SplashSource.clip);
                }
            }
            else
            {
                SplashSource.PlayOneShot(SplashSource.clip);
            }

        }
    }
    public void LoadGame()
    {
        if (GameSplashImage == null)
            StartCoroutine(GameLoadRoutine());
        else
            StartCoroutine(GameLoadRoutine());

    }
    IEnumerator GameLoadRoutine()
    {
        float GameTitleDuration = 0f;
        // Additive loading keeps scene 0 alive so its objects can be moved out later, and holding
        // activation lets the bar fill first.
        op = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        op.allowSceneActivation = false;
       
        yield return new WaitForSeconds(0.6f);
        logoImageRenderer.transform.localScale = new Vector3(1.08f,1.08f,1.08f);
        yield return null;
        GameTitleDuration = Time.timeSinceLevelLoad*0.35f;
        // While activation is held, Unity stops reporting progress at 0.9, so the bar never shows
        // more than 0.9 before it is set to 1.
        while (op.progress < 0.9f)
        {
            progressBar.fillAmount = op.progress;
            yield return null;
        }
        if (GameTitleDuration - Time.timeSinceLevelLoad < 1f)
        {
            yield return null;
        }
        yield return null;
        op.allowSceneActivation = true;
        while (!op.isDone)
        {
            progressBar.fillAmount = op.progress;
            yield return null;
        }
        progressBar.fillAmount = 1;
        yield return null;
        GameObject[] trashObjects = SceneManager.GetActiveScene().GetRootGameObjects();
        for (int i = 0; i < trashObjects.Length; i++)
        {
            // The parent of this object stays behind and goes away when scene 0 unloads.
            if (trashObjects[i] != transform.parent.gameObject)
                SceneManager.MoveGameObjectToScene(trashObjects[i], SceneManager.GetSceneAt(1));
        }

        // Index 1 is the additively loaded scene, with scene 0 still at index 0.
        SceneManager.SetActiveScene(SceneManager.GetSceneAt(1));
        yield return null;
        SceneManager.UnloadSceneAsync(0);
        
    }
    IEnumerator EmpthyLoadRoutine()
    {
        float FixedLerpValue = 0f;
        op = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        op.allowSceneActivation = false;
        while (op.progress <= 0.9f)
        {
            Debug.Log(op.progress);
            yield return null;
        }
        // FixedLerpValue grows by 0.1 per fixed step, so the logo moves a growing share of the way
        // to zero and vanishes after about ten steps.
        while (FixedLerpValue <= 1f)
        {
            FixedLerpValue += 0.1f;
            logoImageRenderer.transform.localScale = Vector3.Lerp(logoImageRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
            yield return new WaitForFixedUpdate();
        }
        // Alpha drops 0.06 per fixed step, so a fully opaque overlay fades out in 17 steps, since
        // 1 / 0.06 rounds up to 17.
        while (colorScreen.color.a > 0)
        {
            colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - 0.06f);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForFixedUpdate();

        SceneManager.UnloadSceneAsync(0);
    }

    public void RunGameButton()
    {
        // op is null until GameLoadRoutine or EmpthyLoadRoutine has started the load.
        op.allowSceneActivation = true;
        betaScreen.gameObject.SetActive(false);
    }
}
