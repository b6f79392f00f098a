/*
 * Inspector-editable settings for one named sound clip, with volume limited to 0–100.
 */
using UnityEngine;

[System.Serializable]
public class Sounds {
    public AudioClip audioClip;
    public string name;
    [Range(0f,100f)]
    public float volume;
    [HideInInspector]
    public AudioSource source;
    public bool loop;
    public bool playOnAwake;
    public bool isSoundEffect;
}
