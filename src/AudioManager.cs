/*
 * Plays music, ambient and effect sounds through three AudioSources and keeps two volume settings
 * in PlayerPrefs. Each static method looks up the scene's AudioManager with FindObjectOfType, so
 * every call needs one in the scene. Clips load by path, a folder constant plus the enum name.
 * Start pushes the stored volumes onto the sources, and the volume setters both apply and persist
 * the value.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioSource fx;
    public AudioSource music;
    public AudioSource ambient;

    /// <summary>
    /// Defaults to 1, full volume, when nothing is stored, and the setter writes straight to
    /// PlayerPrefs.
    /// </summary>
    public static float musicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("musicVolume", 1);
        }
        set
        {
            PlayerPrefs.SetFloat("musicVolume", value);
        }
    }

    public static float fxVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("fxVolume", 1);
        }
        set
        {
            PlayerPrefs.SetFloat("fxVolume", value);
        }
    }
    /// <summary>
    /// Folder prefixes joined to an enum name, e.g. MUSIC_CLIPS plus MainMusic gives
    /// Audio\Music\MainMusic, which is passed to ResourcesManager.Load.
    /// </summary>
    public static string FX_CLIPS = @"Audio\Fx\";
    public static string MUSIC_CLIPS = @"Audio\Music\";
    public static string AMBIENT_CLIPS = @"Audio\Ambient\";
    // Use this for initialization
    public void Start () {
        SetMusicAndAmbienVolume(musicVolume);
        SetFxVolume(fxVolume);
    }

    public static void PlayMusic(MusicClip clip)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        AudioClip musicClip = ResourcesManager.Load<AudioClip>(MUSIC_CLIPS + clip.ToString());
        // When the loaded clip equals the one already assigned, playback is left alone, so
        // repeated calls with the same clip don't restart the track.
        if (instance.music.clip != musicClip)
        {
            StopMusic();
            instance.music.clip = musicClip;
            instance.music.loop = true;
            instance.music.Play();            
        }        
    }
    public static void StopMusic()
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        instance.music.Stop();
    }
    public static void StopAmbient()
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        instance.ambient.Stop();
    }
    public static void PlayAmbient(AmbientClip clip)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        AudioClip ambientClip = ResourcesManager.Load<AudioClip>(AMBIENT_CLIPS + clip.ToString());
        if (instance.ambient.clip != ambientClip)
        {
            StopAmbient();
            instance.ambient.clip = ambientClip;
            instance.ambient.loop = true;
            instance.ambient.Play();
        }        
    }
    /// <summary>
    /// Unlike the enum overload, this one restarts every time: the clip is swapped, then Stop and
    /// Play run even if the same clip was playing.
    /// </summary>
    public static void PlayAmbient(string clipName)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        instance.ambient.clip = ResourcesManager.Load<AudioClip>(AMBIENT_CLIPS + clipName);
        instance.ambient.loop = true;
        StopAmbient();
        instance.ambient.Play();
    }

    public static void SetMusicAndAmbienVolume( float vol)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        // Ambient plays at 65% of the music level, e.g. vol 0.8 gives ambient 0.52. Only the music
        // value is persisted.
        instance.ambient.volume = vol * 0.65f;
        instance.music.volume = vol;
        AudioManager.musicVolume = vol;
    }
    public static void SetFxVolume(float vol)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        instance.fx.volume = vol;
        AudioManager.fxVolume = vol;
    }

    public static void PlayFx(FxClip clip)
    {
        AudioManager instance = GameObject.FindObjectOfType<AudioManager>();
        // PlayOneShot layers the effect over any effect already playing on fx, so several effects
        // can overlap.
        instance.fx.PlayOneShot(ResourcesManager.Load<AudioClip>(FX_CLIPS + clip.ToString()));
    }
}

public enum FxClip {
    BallMoving,
    GetCoin,
    MediumWin,
    NormalTap,
    SmallWin,
    SpecialHit
}

public enum MusicClip {
    IngameMusic,
    MainMusic
}

public enum AmbientClip {
}
