/*
 * Splash screen flow: it logs a first-launch analytics event, animates the loading text until
 * initialization finishes, then checks free disk space against a configured minimum. If space is
 * short it opens a popup and waits for DismissFreeSpaceWarn before loading MainScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using SimpleDiskUtils;

public class SplashController : MonoBehaviour
{
    public Text loadingText;
    private float totalTimePassed;
    private float timePassed;
    private int ellipsisCounter;
    public float ellipsisAnimationWaitTime = 0.15f;
    /// <summary>
    /// Loading text without dots, restored after each full ellipsis cycle.
    /// </summary>
    private string originalText;

    /// <summary>
    /// Holds the splash until the free-space popup calls DismissFreeSpaceWarn.
    /// </summary>
    private bool freeSpaceWarn;
    [SerializeField] private PopupFreeDiskSpaceController PopupFreeSpace = null;

    // Use this for initialization
    IEnumerator Start()
    {
        originalText = loadingText.text;

        // The PlayerPrefs flag limits this event to the first launch on the device.
        if (PlayerPrefs.GetInt("IsAnalyticForNewPlayerSent", 0) == 0)
        {
            Analytics.CustomEvent("TUTORIAL_0", new Dictionary<string, object>
        {
        });
            PlayerPrefs.SetInt("IsAnalyticForNewPlayerSent", 1);
        }

        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            DrawTextEllipsis(loadingText, originalText);
            yield return null;
        }

        // The minimum comes from the minimum_free_space_disk config entry, and is 100 when that
        // entry is absent.
        var configDm = Config.GetConfig("minimum_free_space_disk");
        var freeSpace = 100;
        if(configDm != null)
        {
            freeSpace = int.Parse(configDm.value);
        }
        if (DiskUtils.CheckAvailableSpace(true) < freeSpace)
        {
            PopupFreeSpace.OpenPopup(freeSpace);
            freeSpaceWarn = true;
  
        }
        
        while(freeSpaceWarn)
        {
            yield return null;
        }
        
        LoadingSceneManager.LoadScene("MainScene");
    }
    
    /// <summary>
    /// Appends a dot every ellipsisAnimationWaitTime seconds and resets after three. At 0.15 the
    /// text goes "Loading", then "Loading.", "Loading..", "Loading...", then back to "Loading".
    /// </summary>
    private void DrawTextEllipsis(Text text, string originalText)
    {
        timePassed += Time.deltaTime;
        totalTimePassed += Time.deltaTime;

        if (timePassed > ellipsisAnimationWaitTime)
        {
            if (ellipsisCounter >= 3)
            {
                loadingText.text = originalText;
                ellipsisCounter = 0;
            }
            else
            {
                loadingText.text += ".";
                ellipsisCounter++;
            }

            timePassed = 0;
        }
    }

    public void DismissFreeSpaceWarn()
    {
        freeSpaceWarn = false;
    }
}
