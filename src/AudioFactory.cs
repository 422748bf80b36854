using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// The game's sound: one looping music source, one source for effects and one for voices. It
/// follows the active camera (GlobalParameters moves it there). Music and effects play only while
/// their switch is on.
/// </summary>
public class AudioFactory : MonoBehaviour
{
    //背景音乐开关
    public static bool m_bMusicPlay = true;

    //音效开关
    public static bool m_bSoundPlay = true;

    private static AudioFactory _i;

    /// <summary>
    /// Made on first use, kept across scene loads.
    /// </summary>
    public static AudioFactory i
    {
        get
        {
            if (_i == null)
            {
                GameObject go = new GameObject("AudioFactory");
                DontDestroyOnLoad(go);
                _i = go.AddComponent<AudioFactory>();
            }
            return _i;
        }
    }

    //背景音乐
    public AudioSource loopSrc;

    //音效
    private AudioSource soundSrc;

    //语音
    private AudioSource voiceSrc;

    public void Awake()
    {
        _i = this;
        loopSrc = gameObject.AddComponent<AudioSource>();
        loopSrc.loop = true;
        soundSrc = gameObject.AddComponent<AudioSource>();
        voiceSrc = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the music clip now on the loop source.
    /// </summary>
    public void PlayMusic()
    {
        if (!m_bMusicPlay || loopSrc.clip == null)
        {
            return;
        }
        loopSrc.loop = true;
        loopSrc.Play();
    }

    /// <summary>
    /// Loads the music at path and plays it in a loop.
    /// </summary>
    public void PlayMusic(string path)
    {
        AudioClip clip = UnityTools.GetResources<AudioClip>(path);
        if (clip == null)
        {
            return;
        }
        loopSrc.Stop();
        loopSrc.clip = clip;
        PlayMusic();
    }

    public void StopMusic()
    {
        loopSrc.Stop();
    }

    /// <summary>
    /// Plays the effect at path, once or in a loop (until StopSound).
    /// </summary>
    public void PlaySound(string path, bool isLoop = false)
    {
        StartPlay(path, soundSrc, isLoop);
    }

    public void StopSound()
    {
        soundSrc.Stop();
    }

    public void StopSound(AudioSource src)
    {
        if (src != null)
        {
            src.Stop();
        }
    }

    /// <summary>
    /// Plays the effect at path on the given source (a pet's own source).
    /// </summary>
    public void StartPlay(string path, AudioSource src, bool isLoop = false)
    {
        if (!m_bSoundPlay || src == null)
        {
            return;
        }
        AudioClip clip = UnityTools.GetResources<AudioClip>(path);
        if (clip == null)
        {
            return;
        }
        src.clip = clip;
        src.loop = isLoop;
        src.Play();
    }

    /// <summary>
    /// Plays a recorded voice; voices play even when effects are off.
    /// </summary>
    public void StartPlayVoice(AudioClip clip, bool isLoop = false)
    {
        if (clip == null)
        {
            return;
        }
        voiceSrc.Stop();
        voiceSrc.clip = clip;
        voiceSrc.loop = isLoop;
        voiceSrc.Play();
    }

    public void PlayBtnClickOk()
    {
        PlaySound(AudioConst.click_ok);
    }

    public void PlayBtnClickCancel()
    {
        PlaySound(AudioConst.tap);
    }
}
