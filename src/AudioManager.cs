using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name. Each scene has its own manager with its own list; sound effects
/// and music (every sound that is not a sound effect) are muted apart.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null;

    public Sounds[] sounds;

    //What is muted now
    public bool muteAllSoundEffects;
    public bool muteAllTracks;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Each sound gets its own source. The inspector volume runs from 0 to 100.
        foreach (Sounds s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.audioClip;
            s.source.volume = s.volume / 100;
            s.source.loop = s.loop;
            s.source.playOnAwake = s.playOnAwake;

            if (s.playOnAwake == true)
            {
                s.source.Play();
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The saved choices, 1 is muted.
        if (PlayerStats.instance.soundEffectMute == 1)
        {
            MuteAllSoundEffects();
        }
        if (PlayerStats.instance.musicMute == 1)
        {
            MuteAllMusic();
        }
    }

    Sounds Find(string name)
    {
        foreach (Sounds s in sounds)
        {
            if (s.name == name)
            {
                return s;
            }
        }
        Debug.Log("Sound: " + name + " not found!");
        return null;
    }

    public void Play(string name)
    {
        Sounds s = Find(name);
        if (s == null)
        {
            return;
        }
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sounds s = Find(name);
        if (s == null)
        {
            return;
        }
        s.source.Stop();
    }

    public void StopAllTracks()
    {
        foreach (Sounds s in sounds)
        {
            if (s.isSoundEffect == false)
            {
                s.source.Stop();
            }
        }
    }

    public void MuteAllSoundEffects()
    {
        SetMute(true, true);
        muteAllSoundEffects = true;
    }

    public void UnMuteAllSoundEffects()
    {
        SetMute(true, false);
        muteAllSoundEffects = false;
    }

    public void MuteAllMusic()
    {
        SetMute(false, true);
        muteAllTracks = true;
    }

    public void UnMuteAllMusic()
    {
        SetMute(false, false);
        muteAllTracks = false;
    }

    void SetMute(bool soundEffects, bool mute)
    {
        foreach (Sounds s in sounds)
        {
            if (s.isSoundEffect == soundEffects)
            {
                s.source.mute = mute;
            }
        }
    }
}
