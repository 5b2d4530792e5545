using UnityEngine;

/// <summary>
/// One named clip entry with its playback settings; source is filled in when the sound is played.
/// </summary>
[System.Serializable]
public class Sound {
    public string name;
    public AudioClip clip;
    public float volume;
    public float pitch;

    public AudioSource source;

}
