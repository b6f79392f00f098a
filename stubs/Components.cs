// Stand-in for the Unity engine's built-in components (plain 2D physics, Animator, SpriteRenderer, AudioSource)
// and its assets (Sprite, AudioClip, RuntimeAnimatorController), art and sound being blank placeholders
// with names. Only what the game's scripts and the example host use. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool simulated { get; set; } = true;
        public float gravityScale { get; set; } = 1;

        /// <summary>A force over one fixed step, on a mass of 1.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    /// <summary>Every collider is a box, centred on its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal float Left => transform.position.x - size.x / 2;
        internal float Right => transform.position.x + size.x / 2;
        internal float Bottom => transform.position.y - size.y / 2;
        internal float Top => transform.position.y + size.y / 2;

        internal bool Overlaps(Collider2D o) => Left < o.Right && o.Left < Right && Bottom < o.Top && o.Bottom < Top;
    }

    public sealed class BoxCollider2D : Collider2D { }

    public sealed class RuntimeAnimatorController : Object { }

    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public sealed class AudioClip : Object { }

    /// <summary>The speaker's stand-in: a sound that starts prints one line naming its clip, unless muted then.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Engine.started.Add(this);
        }

        public void Stop() => isPlaying = false;

        internal override void OnEngineAwake()
        {
            if (playOnAwake && enabled) Play();
        }

        internal override Component Copy()
        {
            var copy = (AudioSource)base.Copy();
            copy.isPlaying = false;
            return copy;
        }
    }
}
