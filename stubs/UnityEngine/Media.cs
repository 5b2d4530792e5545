// Stand-in for the Unity engine, which can't run here: animation, effects, sound, UI and the Inspector's
// attributes. Nothing is drawn or heard; what the scripts set is kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Each clip played, in order, in place of the sound.
        /// </summary>
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public readonly float height;

        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Sound.cs names this namespace; nothing in it is called.
    /// </summary>
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1;
        private float value_;

        /// <summary>
        /// Kept inside minValue..maxValue.
        /// </summary>
        public float value
        {
            get { return value_; }
            set { value_ = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
