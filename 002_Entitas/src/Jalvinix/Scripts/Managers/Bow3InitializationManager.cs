/*
 * Start waits frame by frame for each subsystem in a fixed order, then starts online features,
 * marks itself ready and sets the frame rate. Internet access is judged by whether ironSource has
 * a rewarded video available, or is always true in the macOS editor. A full check also passes the
 * result to InitializationManager. When online, InitInternetFeatures starts in-app purchases. When
 * offline, it reports straight away, either to its own callback or to the one stored by IsReady.
 */
using UnityEngine;
using System.Collections;
using System;


namespace Jalvinix.Scripts.Managers {
public class Bow3InitializationManager : Singleton<Bow3InitializationManager> {
    bool internetConnected = false;
    bool ready = false;
    Action<bool> onFinishReadyCheck;
    float lastTimePlayedCheck = 0f;

    public event Action<bool> OnGoingOnline;

    private IEnumerator Start() {
        // Init has to run before the IsReady polling below, or the loop would wait on a DAO that
        // was never started.
        Singleton<DAO>.Instance.Init();
        Singleton<KiipManager>.Instance.SetKiip(new Kiip());
        // Wait for settings to be parsed...
        while (!Singleton<DAO>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<LocalizationManager>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<PreFetchAndCacheThings>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<CloudLoginManager>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<CloudSavedGameManager>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<RemoteNotificationManager>.Instance.IsReady()) {
            yield return null;
        }

        while (!Singleton<PlayerManager>.Instance.ready) {
            yield return null;
        }

        while (!Singleton<LocalNotificationManager>.Instance.IsReady()) {
            yield return null;
        }

       
        // Called with no callback, so an offline result goes to the callback stored by IsReady, if
        // there is one.
        InitInternetFeatures();

        ready = true;

        Application.targetFrameRate = 60;
    }

    public bool CheckInternetConnection(bool softCheck = false) {
        // A soft check returns a cached true without asking again, but a cached false is always
        // checked again.
        if (softCheck && internetConnected) {
            return true;
        }

        internetConnected = (Application.platform == RuntimePlatform.OSXEditor ?
            (true) :
            (IronSource.Agent.isRewardedVideoAvailable()));

        // Only full checks raise the going-online event, so soft checks never notify listeners.
        if ( ! softCheck && InitializationManager.Instance != null) {
            InitializationManager.Instance.TriggerOnGoingOnlineEvent(internetConnected);
        }

        return internetConnected;
    }

    public void InitInternetFeatures(Action<bool> onFinish = null) {
        if (CheckInternetConnection()) {
            StartCoroutine(_InitInternetFeatures(onFinish));
            return;
        }

        // A callback passed in here wins. The stored ready-check callback is used only when there
        // is none, and it is cleared after one use.
        if (onFinish != null) {
            onFinish(internetConnected);
        } else if (onFinishReadyCheck != null) {
            onFinishReadyCheck(internetConnected);
            onFinishReadyCheck = null;
        }
    }

    IEnumerator _InitInternetFeatures(Action<bool> onFinish = null) {
        // Purchase setup is skipped if IAPController is already usable. Otherwise it waits until
        // IAPController reports ready before calling back.
        if ( ! IAPController.Instance.IsAbleTouse()) {
            IAPController.Instance.Init();
            while ( ! IAPController.Instance.IsReady()) {
                yield return null;
            }
        }

        if (onFinish != null) {
            onFinish(internetConnected);
        }
    }

    /// <summary>
    /// Each call replaces the stored callback, even with null, so only the latest caller is told
    /// the offline result.
    /// </summary>
    public bool IsReady(Action<bool> onFinish = null) {
        onFinishReadyCheck = onFinish;
        return ready;
    }

    public void TriggerOnGoingOnlineEvent(bool online) {
        if (OnGoingOnline != null) {
            OnGoingOnline(online);
        }
    }

    /// <summary>
    /// Seconds played since the previous call (the first call counts from the start), so each save
    /// adds only the time since the last one.
    /// </summary>
    public double GetTimePlayed() {
        double timePlayed = Time.time - lastTimePlayedCheck;
        lastTimePlayedCheck = Time.time;
        return timePlayed;
    }
}
}
