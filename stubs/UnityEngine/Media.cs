// Stand-in for Unity (UnityEngine): sprites, sound and particles, with only the members the game calls.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object { }

    /// <summary>The stand-in's speaker: an unmuted sound prints its clip's name.</summary>
    public class AudioSource : Component
    {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute && clip) Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>Draws nothing; it keeps the time that it has been simulated to.</summary>
    public class ParticleSystem : Component
    {
        public float time { get; private set; }

        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }
}
