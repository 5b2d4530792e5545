/*
 * Serializable settings for one named clip, with Inspector ranges for volume and pitch, plus a
 * runtime AudioSource slot.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound {
    public string name;
    public AudioClip clip;
    [Range(0f, 3f)]
    public float volume;
    [Range(0.1f, 3f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;

    public bool loop;

}
