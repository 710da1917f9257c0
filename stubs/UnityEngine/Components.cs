// Stands in for the Unity engine: the built-in components the game's scripts touch. They hold
// their values and do nothing else; AudioSource keeps the one-shot clips it was asked to play so
// that the start can show them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public sealed class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }

        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public sealed class MeshRenderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public sealed class TrailRenderer : Component
    {
        public float time { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public sealed class Animator : Component
    {
    }
}
