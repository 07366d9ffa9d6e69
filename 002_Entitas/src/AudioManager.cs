/*
 * Plays the game's sounds on the AudioSources that AudioController hands over in Init: sound
 * effects on the SFX sources in turn, sounds that must be stopped later on a unique source
 * (PlayUniqueSfx returns its channel for StopUniqueSfx), and looping music on the music sources.
 * Clips are loaded by name from Resources "Sounds/<name>". isMusicOn/isSfxOn follow PlayerPrefs
 * "musicOn"/"sfxOn": with sound effects off none is started, with music off the music plays muted.
 * PlayMusic's second argument is the music volume (quiet for a world that is not yet shown);
 * EaseMusicPlayback brings it back up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : Singleton<AudioManager>
{
    public bool isMusicOn = true;
    public bool isSfxOn = true;

    private List<AudioSource> sfxSources = new List<AudioSource>();
    private List<AudioSource> musicSources = new List<AudioSource>();
    private List<AudioSource> uniqueSfxSources = new List<AudioSource>();
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private int nextSfxChannel = 0;

    public void Init(AudioMixer mixer, List<AudioSource> sfx, List<AudioSource> music, List<AudioSource> uniqueSfx)
    {
        sfxSources = sfx;
        musicSources = music;
        uniqueSfxSources = uniqueSfx;
        nextSfxChannel = 0;

        ToggleMusic(isMusicOn);
        ToggleSfx(isSfxOn);
    }

    public void Reset()
    {
        StopAllCoroutines();
        sfxSources = new List<AudioSource>();
        musicSources = new List<AudioSource>();
        uniqueSfxSources = new List<AudioSource>();
        nextSfxChannel = 0;
    }

    public void PlaySfx(string sfxName, float pitch = 1f, bool loop = false)
    {
        if (!isSfxOn || sfxSources.Count == 0)
        {
            return;
        }

        // Sound effects take the sources in turn, so a new one never waits for a free source.
        Play(sfxSources[nextSfxChannel], sfxName, pitch, loop);
        nextSfxChannel = (nextSfxChannel + 1) % sfxSources.Count;
    }

    public int PlayUniqueSfx(string sfxName, float pitch = 1f, bool loop = false)
    {
        int channel = GetFreeChannel(uniqueSfxSources);
        if (!isSfxOn || channel < 0)
        {
            return -1;
        }

        Play(uniqueSfxSources[channel], sfxName, pitch, loop);
        return channel;
    }

    public void StopUniqueSfx(int channel)
    {
        if (channel >= 0 && channel < uniqueSfxSources.Count)
        {
            uniqueSfxSources[channel].Stop();
        }
    }

    public void PlayMusic(string musicName, float volume)
    {
        StopAllCoroutines();
        foreach (AudioSource source in musicSources)
        {
            source.volume = volume;
            if (source.clip != GetClip(musicName))
            {
                Play(source, musicName, 1f, true);
            }
            source.mute = !isMusicOn;
        }
    }

    public void ToggleMusic(bool on)
    {
        isMusicOn = on;
        foreach (AudioSource source in musicSources)
        {
            source.mute = !on;
        }
    }

    public void ToggleSfx(bool on)
    {
        isSfxOn = on;
        foreach (AudioSource source in sfxSources)
        {
            source.mute = !on;
        }
        foreach (AudioSource source in uniqueSfxSources)
        {
            source.mute = !on;
        }
    }

    public void EaseMusicPlayback()
    {
        StopAllCoroutines();
        StartCoroutine(EaseMusicVolume(1f, 1f));
    }

    private IEnumerator EaseMusicVolume(float targetVolume, float duration)
    {
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            foreach (AudioSource source in musicSources)
            {
                source.volume = Mathf.Min(targetVolume, source.volume + Time.deltaTime / duration);
            }
            yield return null;
        }

        foreach (AudioSource source in musicSources)
        {
            source.volume = targetVolume;
        }
    }

    private int GetFreeChannel(List<AudioSource> sources)
    {
        for (int i = 0; i < sources.Count; i++)
        {
            if (sources[i] != null && !sources[i].isPlaying)
            {
                return i;
            }
        }
        return -1;
    }

    private AudioClip GetClip(string clipName)
    {
        AudioClip clip;
        if (!clips.TryGetValue(clipName, out clip))
        {
            clip = Resources.Load<AudioClip>("Sounds/" + clipName);
            clips.Add(clipName, clip);
        }
        return clip;
    }

    private void Play(AudioSource source, string clipName, float pitch, bool loop)
    {
        source.clip = GetClip(clipName);
        source.pitch = pitch;
        source.loop = loop;
        source.Play();
    }
}
