using UnityEngine;

public class SharkAudioCheck : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame so mute changes apply at once; values other than 0 or 1 change
        // nothing.
        if (PlayerStats.instance.soundEffectMute == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerStats.instance.soundEffectMute == 0)
        {
            gameObject.GetComponent<AudioSource>().mute = false;

        }
    }
}
