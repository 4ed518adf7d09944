// Stand-in for the Unity engine: rendering, sound, animation and particles. Nothing is drawn or
// heard: each type keeps the state that the scripts set, so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder picture of a size in world units (1 x 1 by default).</summary>
    public class Sprite : Object
    {
        public Vector2 size = new Vector2(1, 1);
        public Sprite() { }
        public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; size = new Vector2(width, height); }
    }

    public class Renderer : Component
    {
        [SerializeField] private int m_SortingOrder;
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>The sprite's size (1 x 1 with none) under the object's scale, around its position.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector2 size = m_Sprite != null ? m_Sprite.size : new Vector2(1, 1);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        [SerializeField] private float m_LengthScale = 2f;
        public float lengthScale { get { return m_LengthScale; } set { m_LengthScale = value; } }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        private bool m_Playing;

        /// <summary>Every clip that PlayOneShot played, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>Every clip that PlayClipAtPoint played, in order, with its volume.</summary>
        public static readonly List<KeyValuePair<AudioClip, float>> playedAtPoint = new List<KeyValuePair<AudioClip, float>>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = m_Clip != null; }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { playedAtPoint.Add(new KeyValuePair<AudioClip, float>(clip, volume)); }
    }

    /// <summary>Keeps its parameters; no clip plays, so no animation event fires.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private float m_SimulationSpeed = 1f;
        [SerializeField] private Color m_StartColor = Color.white;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>Writes through to its particle system, as Unity's module does.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float simulationSpeed { get { return system.m_SimulationSpeed; } set { system.m_SimulationSpeed = value; } }
            public MinMaxGradient startColor { get { return new MinMaxGradient(system.m_StartColor); } set { system.m_StartColor = value.color; } }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }
    }

    /// <summary>Editor drawing: never runs in play.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
