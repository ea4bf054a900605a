// Stand-in for the Unity engine's built-in components and assets that the game's code uses:
// rendering, animation, particles, sound and 2D physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        internal override string Shows() => enabled ? "" : " hidden";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        internal override string Shows() => " sprite " + sprite?.name + base.Shows();
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play() => isPlaying = true;
        public void Emit(int count) => particleCount += count;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Playing prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;

        void Awake()
        {
            if (playOnAwake)
                Play();
        }

        public void Play()
        {
            if (clip != null)
                Console.WriteLine("sound " + clip.name);
        }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
        internal virtual float Extent => 0;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Extent => radius;
    }
}
