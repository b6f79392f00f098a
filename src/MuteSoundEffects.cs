/*
 * Four UI handlers that pass mute and unmute requests for sound effects or music to the shared
 * AudioManager. Each one also relabels its button to the opposite action.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
public class MuteSoundEffects : MonoBehaviour
{
    //Button text indicates if audio is muted
    public Text muteSoundEffectText;
    public Text muteMusicText;
    

    private void Start() 
    {
        

    }

    private void Update() 
    {
        
    }

    public void MuteSoundEffect() 
	{
        AudioManager.instance.MuteAllSoundEffects();
        // The label names the next action, so a muted state shows "Unmute".
        muteSoundEffectText.text = "Unmute";
	}

    public void UnMuteSoundEffect()
    {
        AudioManager.instance.UnMuteAllSoundEffects();
        muteSoundEffectText.text = "Mute";
    }


    public void MuteAllMusic()
    {
        AudioManager.instance.MuteAllMusic();
        muteMusicText.text = "Unmute";
    }

    public void UnMuteAllMusic()
    {
        AudioManager.instance.UnMuteAllMusic();
        muteMusicText.text = "Mute";
    }

}
