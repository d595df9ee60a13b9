using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One looping music track on a persistent object, and sounds played on the objects that make
/// them. Settings "Sound" and "Music" at 0 mute effects or music.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager m_AudioManager;
    private static Dictionary<string, AudioClip> m_ClipList = new Dictionary<string, AudioClip>();
    private AudioSource m_music;
    private string m_musicname;

    public static AudioManager Instance
    {
        get
        {
            if (m_AudioManager == null)
            {
                GameObject go = new GameObject("AudioManager");
                m_AudioManager = go.AddComponent<AudioManager>();
                m_AudioManager.m_music = go.AddComponent<AudioSource>();
                m_AudioManager.m_music.loop = true;
                DontDestroyOnLoad(go);
                InitVolume();
            }
            return m_AudioManager;
        }
    }

    /// <summary>
    /// Reads the settings and applies them at once to the music that plays.
    /// </summary>
    public static void InitVolume()
    {
        if (m_AudioManager)
        {
            m_AudioManager.m_music.volume = PlayerPrefs.GetInt("Music") == 0 ? 0f : 1f;
        }
    }

    private static AudioClip LoadClip(string name)
    {
        AudioClip clip;
        if (!m_ClipList.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load("Sound/" + name) as AudioClip;
            m_ClipList[name] = clip;
        }
        return clip;
    }

    /// <summary>
    /// Replaces the music; the same track asked again keeps playing.
    /// </summary>
    public void PlayMusic(string name)
    {
        if (m_musicname == name)
        {
            return;
        }
        m_musicname = name;
        m_music.clip = LoadClip(name);
        InitVolume();
        m_music.Play();
    }

    public void PlayEffects(GameObject obj, string name)
    {
        PlayEffects(obj, name, 1f);
    }

    public void PlayEffects(GameObject obj, string name, float volume)
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            return;
        }
        GetSource(obj).PlayOneShot(LoadClip(name), volume);
    }

    public void PlaylongEffects(GameObject obj, string name, float volume)
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            return;
        }
        AudioSource source = GetSource(obj);
        source.clip = LoadClip(name);
        source.loop = true;
        source.volume = volume;
        source.Play();
    }

    private AudioSource GetSource(GameObject obj)
    {
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            source = obj.AddComponent<AudioSource>();
        }
        return source;
    }
}
