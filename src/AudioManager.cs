using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name, each through its own AudioSource on this object, so a
/// looping sound can be stopped by name. A name ending in Loop loops until Stop.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioSource _music;

    private Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        Instance = this;
        _music = gameObject.AddComponent<AudioSource>();
    }

    public static void Play(string clipName)
    {
        AudioSource source;
        if (!Instance._sources.TryGetValue(clipName, out source))
        {
            source = Instance.gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(clipName);
            Instance._sources[clipName] = source;
        }
        source.loop = clipName.EndsWith("Loop");
        source.Play();
    }

    public static void Stop(string clipName)
    {
        AudioSource source;
        if (Instance._sources.TryGetValue(clipName, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Music always loops, and a new piece replaces the one playing.
    /// </summary>
    public static void PlayMusic(string clipName)
    {
        Instance._music.Stop();
        Instance._music.clip = Resources.Load<AudioClip>(clipName);
        Instance._music.loop = true;
        Instance._music.Play();
    }

    public static void StopMusic()
    {
        Instance._music.Stop();
    }
}
