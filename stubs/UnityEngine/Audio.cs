// Stand-in for the Unity engine (UnityEngine): sound. Nothing is heard; what a speaker would play is
// printed as it starts. A plain replacement written for this project; it is not Unity.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float startedAt = -1;

        /// <summary>Turns false once a non-looping clip's length has passed.</summary>
        public bool isPlaying { get { return clip != null && startedAt >= 0 && (loop || Time.time - startedAt < clip.length); } }

        public void Play()
        {
            startedAt = Time.time;
            if (clip != null) Console.WriteLine($"[sound] {name} plays {clip.name}{(loop ? " (loop)" : "")}");
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogWarning("PlayOneShot was called with a null AudioClip");
            else Console.WriteLine($"[sound] {name} one-shot {clip.name}");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Console.WriteLine($"[sound] at {position} one-shot {clip.name}");
        }
    }
}
