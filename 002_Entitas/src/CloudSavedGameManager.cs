/*
 * Keeps one save string in the plugin's cloud key-value store under a fixed key. isAvailable gates
 * Save and Load, and ready tells callers the store has settled. Init skips the cloud entirely when
 * "GooglePlayStatus" is 2. Otherwise it initialises and synchronises, and ready turns true either
 * when the synchronise event arrives or after a 3-second timeout that marks the store unavailable.
 * The event handlers are only attached while the status is not 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class CloudSavedGameManager : Singleton<CloudSavedGameManager>
{
    bool isAvailable = true;
    bool ready = false;
    private string SAVE_KEY;
    private string savedData;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (PlayerPrefs.GetInt("GooglePlayStatus", 0) == 2)
        {
            isAvailable = false;
            ready = true;
            return;
        }

        this.isAvailable = true;
        SAVE_KEY = "ClawbertSaveData";

        NPBinding.CloudServices.Initialise();

        NPBinding.CloudServices.Synchronise();
        StartCoroutine(MakeItReady());
    }

    IEnumerator MakeItReady()
    {
        // If no synchronise event has set ready within 3 seconds, saving and loading are switched
        // off until a later synchronise event turns them back on.
        yield return new WaitForSeconds(3f);
        if (ready)
        {
            yield break;
        }
        this.isAvailable = false;
        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("GooglePlayStatus", 0) != 2)
        {
            CloudServices.KeyValueStoreDidChangeExternallyEvent += OnKeyValueStoreChanged;
            CloudServices.KeyValueStoreDidSynchroniseEvent += OnKeyValueStoreDidSynchronise;
        }
    }

    void OnDisable()
    {
        if (PlayerPrefs.GetInt("GooglePlayStatus", 0) != 2)
        {
            CloudServices.KeyValueStoreDidChangeExternallyEvent -= OnKeyValueStoreChanged;
            CloudServices.KeyValueStoreDidSynchroniseEvent -= OnKeyValueStoreDidSynchronise;
        }
    }

    void OnKeyValueStoreDidSynchronise(bool _success)
    {
        // Runs whatever _success is, so even a failed synchronise makes Save and Load usable.
        this.isAvailable = true;
        ready = true;
    }

    void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
    {
    }

    public void Save(string savedData)
    {
        if (!this.isAvailable)
        {
            return;
        }

        NPBinding.CloudServices.SetString(SAVE_KEY, savedData);
        this.savedData = savedData;
    }

    public string Load()
    {
        // Returning null rather than an empty string tells the caller that no cloud data could be
        // read.
        if (!this.isAvailable)
        {
            return null;
        }

        savedData = NPBinding.CloudServices.GetString(SAVE_KEY);

        return savedData;
    }
}
