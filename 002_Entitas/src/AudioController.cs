/*
 * Passes this object's mixer and audio sources to AudioManager once InitializationManager is
 * ready. Direct children are sorted into SFX, music and unique-SFX lists by name prefix, appended
 * to any sources set in the inspector, and the saved music and SFX toggles are restored before
 * AudioManager.Init is called. When this object is destroyed, the manager is reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour
{

	[SerializeField] private AudioMixer masterMixer;
	[SerializeField]private List<AudioSource> SFXSource = new List<AudioSource>();
	[SerializeField]private List<AudioSource> MusicSource = new List<AudioSource>();
    [SerializeField] private List<AudioSource> UniqueSFXsource = new List<AudioSource>();

    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        // Only direct children are scanned; a child whose name starts with none of the three
        // prefixes is ignored.
        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("SFX"))
            {
                SFXSource.Add(child.gameObject.GetComponent<AudioSource>());
            }
            if (child.name.StartsWith("Music"))
            {
                MusicSource.Add(child.gameObject.GetComponent<AudioSource>());
            }
            if (child.name.StartsWith("Unique")) {
                UniqueSFXsource.Add(child.gameObject.GetComponent<AudioSource>());
            }
        }

        // The toggles are saved as the strings True or False and count as on when never saved;
        // both are set on AudioManager before Init is called.
        Singleton<AudioManager>.Instance.isMusicOn = PlayerPrefs.GetString("musicOn", "True") == "True";
        Singleton<AudioManager>.Instance.isSfxOn = PlayerPrefs.GetString("sfxOn", "True") == "True";

        Singleton<AudioManager>.Instance.Init(masterMixer, SFXSource, MusicSource, UniqueSFXsource);
    }

    void OnDestroy()
    {
        // Skips the reset when the manager instance is already gone during teardown.
        if (Singleton<AudioManager>.Instance != null)
        {
            Singleton<AudioManager>.Instance.Reset();
        }
    }

}
