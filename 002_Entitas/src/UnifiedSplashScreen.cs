/*
 * Drives the splash screen in two coroutines. Start plays the jingle, sends a one-time analytics
 * event, waits 2.25 s, clears notifications, waits for initialization and checks free disk space,
 * then sets startFinished. LoadGame, called separately, loads the next scene additively with
 * activation held back and animates the logo and overlays. With a title image present it activates
 * the scene only after loading reaches 0.9 and startFinished is set; without one it does not wait
 * for Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class UnifiedSplashScreen : MonoBehaviour {
    public AudioSource SplashSource;
    public Image colorScreen;
    public CanvasGroup gameSplashImage;
    public Image progressBar;
    public GameObject progressBG;

    /// <summary>
    /// Set when the low-disk popup opens. Start loops while it is true, so startFinished stays
    /// false and GameLoadRoutine keeps waiting.
    /// </summary>
    private bool freeSpaceWarn = false;

    [SerializeField]
    private PopupFreeDiskSpaceController PopupFreeSpace;

    private Image _logoRenderer;
    /// <summary>
    /// Looks up this object's Image once and caches it.
    /// </summary>
    private Image LogoRenderer {
        get {
            if (_logoRenderer == null) {
                _logoRenderer = GetComponent<Image>();
            }
            return _logoRenderer;
        }
    }
    private bool startFinished = false;
    IEnumerator Start()
    {
        startFinished = false;
        if (SplashSource != null) {
            // Music plays when the preference is missing or stored as the string "True". Any other
            // stored value keeps it silent.
            if (PlayerPrefs.HasKey("musicOn")) {
                if (PlayerPrefs.GetString("musicOn") == "True") {
                    SplashSource.PlayOneShot(SplashSource.clip);
                }
            } else {
                SplashSource.PlayOneShot(SplashSource.clip);
            }
        }
		// A PlayerPrefs flag limits the TUTORIAL_0 event to one send per set of saved preferences.
		if (PlayerPrefs.GetInt("IsAnalyticForNewPlayerSent", 0) == 0) {
			Analytics.CustomEvent("TUTORIAL_0", new Dictionary<string, object> ());
			PlayerPrefs.SetInt("IsAnalyticForNewPlayerSent", 1);
		}
		yield return new WaitForSeconds (2.25f);
        NotificationManager.ClearAll();
        NotificationManager.CancelAll();
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }
        // The threshold defaults to 100 when the config entry is absent. int.Parse throws if the
        // stored value is not an integer.
        var configDm = Config.GetConfig("minimum_free_space_disk");
        int freeSpace = 100;
        if (configDm != null) {
            freeSpace = int.Parse(configDm.value);
        }
        if (SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true) < freeSpace) {
            PopupFreeSpace.OpenPopup(freeSpace);
            freeSpaceWarn = true;
        }
        while (freeSpaceWarn) {
            yield return null;
        }
        startFinished = true;
    }

  

    public void LoadGame() {
        if (gameSplashImage == null) {
            StartCoroutine(EmpthyLoadRoutine());
        }
        else {
            StartCoroutine(GameLoadRoutine());
        }
    }

    private IEnumerator GameLoadRoutine() {
        float GameTitleDuration = 0;
        float FixedLerpValue = 0;
        // Unity holds progress at 0.9 while allowSceneActivation is false, which is why the later
        // loop waits for 0.9 rather than 1.
        AsyncOperation op = SceneManager.LoadSceneAsync("MainScene", LoadSceneMode.Additive);
        op.allowSceneActivation = false;
        yield return new WaitForSeconds(0.6f);
        gameSplashImage.gameObject.SetActive(true);
        LogoRenderer.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
        yield return new WaitForSeconds(0.1f);
        // The lerp factor rises by 0.1 per physics step while the scale moves from its current
        // value toward zero. After about ten steps the factor reaches roughly 1, and the logo ends
        // at zero scale.
        while (FixedLerpValue <= 1) {
            FixedLerpValue += 0.1f;
            LogoRenderer.transform.localScale = Vector3.Lerp(LogoRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
            yield return new WaitForFixedUpdate();
        }
        // Alpha drops by 0.1 per fixed step, so a fully opaque overlay clears in about ten steps
        // and may end slightly below zero.
        while (colorScreen.color.a > 0) {
            colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - 0.1f);
            yield return new WaitForFixedUpdate();
        }

        // Marks when the fades ended so the pause below can be measured from that point.
        GameTitleDuration = Time.timeSinceLevelLoad;

        while (op.progress < 0.9f) {
            progressBar.fillAmount = op.progress;
            yield return null;
        }

        // If loading completes within one second of the fades ending, an extra 0.6 s pause keeps
        // the title visible.
        if (Time.timeSinceLevelLoad - GameTitleDuration < 1f) {
            yield return new WaitForSeconds(0.6f);
        }

        // Holds scene activation until Start has finished its disk check.
        while (!startFinished) {
            yield return null;
        }

        progressBar.fillAmount = 1;
        // Removes the splash AudioListener just before activation, so two listeners are not active
        // together if the loaded scene brings its own.
        Destroy(this.gameObject.GetComponent<AudioListener>());
        op.allowSceneActivation = true;
		// Waits one frame after allowing activation before tearing down the progress UI.
		yield return null;
		Destroy(progressBar.gameObject);
		Destroy (progressBG);
        while (gameSplashImage.alpha > 0) {
            // Fades the title at 2 alpha per second, roughly half a second from fully opaque.
            gameSplashImage.alpha -= Time.deltaTime * 2;
            yield return null;
        }
        // Moves MainScene's objects into the first loaded scene, then destroys the splash
        // hierarchy through its parent.
        SceneManager.MergeScenes(SceneManager.GetSceneAt(0), SceneManager.GetSceneByName("MainScene"));
        
		Destroy (transform.parent.gameObject);
    }

    /// <summary>
    /// Used when there is no title image. It loads build index 1 rather than a named scene, never
    /// waits for startFinished, and exits quietly if LoadSceneAsync returns null.
    /// </summary>
    private IEnumerator EmpthyLoadRoutine() {
        float FixedLerpValue = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        if (op == null) {
            yield break;
        }
        op.allowSceneActivation = false;
        while (op.progress < 0.9f) {
            Debug.Log(op.progress);
            yield return null;
        }
        while (FixedLerpValue <= 1) {
            FixedLerpValue += 0.1f;
            LogoRenderer.transform.localScale = Vector3.Lerp(LogoRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
            yield return new WaitForFixedUpdate();
        }
        op.allowSceneActivation = true;
        while (colorScreen.color.a > 0) {
            // A smaller step of 0.06 means about seventeen fixed steps to clear a fully opaque
            // overlay.
            colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - 0.06f);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForFixedUpdate();
    }
}
