// Stands in for Unity's audio and its UI slider.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// The speaker is a device, so playing writes the clip's name to the console.
        /// </summary>
        public void Play() => Console.WriteLine("sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A bar whose value stays within 0..maxValue.
    /// </summary>
    public class Slider : Component
    {
        float max = 1, current;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = MathF.Max(0, MathF.Min(value, max));
        }
    }
}
