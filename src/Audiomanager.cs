using UnityEngine;

/// <summary>
/// Plays the Sound entries by name; each entry gets its own AudioSource the first time it plays.
/// </summary>
public class Audiomanager : MonoBehaviour
{
    public Sound[] sounds;

    public void Play(string name)
    {
        foreach (Sound s in sounds)
        {
            // Names are built by the scripts (e.g. _name + "jump"), so a name with no entry plays
            // nothing.
            if (s.name == name)
            {
                if (s.source == null)
                {
                    s.source = gameObject.AddComponent<AudioSource>();
                }
                s.source.clip = s.clip;
                s.source.volume = s.volume;
                s.source.pitch = s.pitch;
                s.source.loop = s.loop;
                s.source.Play();
                return;
            }
        }
    }
}
