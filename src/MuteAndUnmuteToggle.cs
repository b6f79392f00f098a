/*
 * Keeps the sound effect and music mute settings in step across a UI Toggle, AudioManager and
 * PlayerStats, and stores each choice in PlayerPrefs. The object's tag decides which setting it
 * controls. Awake sets the toggle from the stored value, and Update then applies the toggle state
 * every frame. The two public methods flip AudioManager's flag and apply it directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAndUnmuteToggle : MonoBehaviour
{
    private void Awake()
    {
        // Stored values use 1 for muted and 0 for unmuted. Any other value leaves the toggle as it
        // was.
        if (PlayerStats.instance.soundEffectMute == 1 && gameObject.tag == "Sound Effect Toggle")
        {
            gameObject.GetComponent<Toggle>().isOn = true;
        }

        if (PlayerStats.instance.soundEffectMute == 0 && gameObject.tag == "Sound Effect Toggle")
        {
            gameObject.GetComponent<Toggle>().isOn = false;
        }

        if (PlayerStats.instance.musicMute == 1 && gameObject.tag == "Music Toggle")
        {
            gameObject.GetComponent<Toggle>().isOn = true;
        }

        if (PlayerStats.instance.musicMute == 0 && gameObject.tag == "Music Toggle")
        {
            gameObject.GetComponent<Toggle>().isOn = false;
        }
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, not only when the toggle changes, so the mute call, the
        // PlayerPrefs write and the save repeat for as long as the toggle holds its state.
        if (gameObject.GetComponent<Toggle>().isOn == true && gameObject.tag == "Sound Effect Toggle")
        {
            AudioManager.instance.MuteAllSoundEffects();
            PlayerPrefs.SetInt("SoundEffectMute", 1);
            // Reading the value back from PlayerPrefs makes PlayerStats hold exactly what was
            // stored.
            PlayerStats.instance.soundEffectMute = PlayerPrefs.GetInt("SoundEffectMute");

            PlayerPrefs.Save();
        }

        if (gameObject.GetComponent<Toggle>().isOn == false && gameObject.tag == "Sound Effect Toggle")
        {
            AudioManager.instance.UnMuteAllSoundEffects();
            PlayerPrefs.SetInt("SoundEffectMute", 0);
            PlayerStats.instance.soundEffectMute = PlayerPrefs.GetInt("SoundEffectMute");

            PlayerPrefs.Save();
        }

        if (gameObject.GetComponent<Toggle>().isOn == true && gameObject.tag == "Music Toggle")
        {
            AudioManager.instance.MuteAllMusic();
            PlayerPrefs.SetInt("MusicMute", 1);
            PlayerStats.instance.musicMute = PlayerPrefs.GetInt("MusicMute");

            PlayerPrefs.Save();
        }

        if (gameObject.GetComponent<Toggle>().isOn == false && gameObject.tag == "Music Toggle")
        {
            AudioManager.instance.UnMuteAllMusic();
            PlayerPrefs.SetInt("MusicMute", 0);
            PlayerStats.instance.musicMute = PlayerPrefs.GetInt("MusicMute");

            PlayerPrefs.Save();
        }

    }

    public void MuteOrUnmuteSoundEffects()
    {
       // The AudioManager flag is flipped first, and the checks that follow apply the branch
       // matching its new value.
       AudioManager.instance.muteAllSoundEffects = !AudioManager.instance.muteAllSoundEffects;

       if(AudioManager.instance.muteAllSoundEffects == true)
       {
           AudioManager.instance.MuteAllSoundEffects();
           PlayerPrefs.SetInt("SoundEffectMute", 1);
           PlayerStats.instance.soundEffectMute = PlayerPrefs.GetInt("SoundEffectMute");

           PlayerPrefs.Save();
       }

       if(AudioManager.instance.muteAllSoundEffects == false)
        {
           AudioManager.instance.UnMuteAllSoundEffects();
           PlayerPrefs.SetInt("SoundEffectMute", 0);
           PlayerStats.instance.soundEffectMute = PlayerPrefs.GetInt("SoundEffectMute");

           PlayerPrefs.Save();
       }

    }

    public void MuteOrUnmuteMusic()
    {
        // Music uses the same flip-then-apply steps, with muteAllTracks and the MusicMute key.
        AudioManager.instance.muteAllTracks = !AudioManager.instance.muteAllTracks;

        if(AudioManager.instance.muteAllTracks == true)
        {
            AudioManager.instance.MuteAllMusic();
            PlayerPrefs.SetInt("MusicMute", 1);
            PlayerStats.instance.musicMute = PlayerPrefs.GetInt("MusicMute");

            PlayerPrefs.Save();
        }

        if(AudioManager.instance.muteAllTracks == false)
        {
            AudioManager.instance.UnMuteAllMusic();
            PlayerPrefs.SetInt("MusicMute", 0);
            PlayerStats.instance.musicMute = PlayerPrefs.GetInt("MusicMute");

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Maps 1 to true and every other value, such as 0, 2 or -1, to false.
    /// </summary>
    private bool IntToBool(int val)
    {
        if (val == 1)
        {
            return true;
        }

        return false;
    }
}
