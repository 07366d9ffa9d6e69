/*
 * Captures the main camera view and hands it to the share service. Start waits for initialization
 * before reading the share text and link from config. A tap starts one Share coroutine at a time,
 * and the coroutine handle is the guard against overlapping captures.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System.Linq;

public class ShareScreenshotBehaviour : MonoBehaviour
{
  [SerializeField] private GameObject screenShotButton = null;
  [SerializeField] private GameObject photobombOverlay = null;

  private NativeShare nativeShare;
  private Coroutine shareCoroutine = null;
  private string screenShotPath;
  private const string screenShotName = "screenshot.png";

  private string shareMessage;
  private string shareUrl;

  /// <summary>
  /// The config lookups only run after InitializationManager reports ready.
  /// </summary>
  IEnumerator Start()
  {
    while (!Singleton<InitializationManager>.Instance.IsReady())
    {
      yield return null;
    }

    screenShotPath = Application.persistentDataPath + "/" + screenShotName;
    nativeShare = gameObject.GetComponent<NativeShare>();

    shareUrl = Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "share_message_url").value;
    shareMessage = Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "share_message").value;
  }

  /// <summary>
  /// The button is hidden and the overlay shown before the end-of-frame wait, so the capture
  /// includes the overlay but not the button.
  /// </summary>
  private IEnumerator Share()
  {
    ShowElement(screenShotButton, false); // to hide button

    ShowElement(photobombOverlay, true);// to add overplay

    yield return new WaitForEndOfFrame();

    // Renders the main camera into a screen-sized texture instead of reading the back buffer.
    RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
    Camera.main.targetTexture = rt;
    Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
    Camera.main.Render();
    yield return new WaitForEndOfFrame();
    // ReadPixels reads from RenderTexture.active, so it is set before the read and cleared
    // afterwards, along with the camera target.
    RenderTexture.active = rt;
    screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
    Camera.main.targetTexture = null;
    RenderTexture.active = null;
    Destroy(rt);

    photobombOverlay.SetActive(false);

    Singleton<ShareManager>.Instance.Share(shareMessage, shareUrl, screenShot);

    ShowElement(screenShotButton, true);
    ShowElement(photobombOverlay, false);

    // Clearing the handle allows the next tap to start a new share.
    shareCoroutine = null;
  }

  private void ShowElement(GameObject element, bool show)
  {
    if (element != null)
        element.SetActive(show);
  }

  /// <summary>
  /// Ignores taps while a share is still running.
  /// </summary>
  public void OnShareButtonTap()
  {
    if (shareCoroutine != null)       
        return;

    shareCoroutine = StartCoroutine("Share");
  }
  
  /// <summary>
  /// Does nothing for a null, empty or nonexistent path.
  /// </summary>
  public void DeleteScreenshot(string path)
  {
    if (string.IsNullOrEmpty(path))
        return;

    if (File.Exists(path))
      File.Delete(path);
  }

  public string GetScreenshotPath()
  {
    return screenShotPath;
  }

  /// <summary>
  /// Clears the handle too, so a tap after re-enabling is not blocked.
  /// </summary>
  void OnDisable()
  {
    if (shareCoroutine != null)
    {
      StopCoroutine(shareCoroutine);
      shareCoroutine = null;
    }
  }
}
