// Stand-in for Unity's plain built-in components: Camera, Animator, ParticleSystem, AudioSource,
// AudioClip, SpriteRenderer, Material, TextMesh, and the Android device bridge (AndroidJavaObject).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    /// <summary>Remembers the state played and the parameters set.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        public readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void Play(string stateName) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { Engine.Output("[particle] " + name); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip of the given length, for placeholders.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Prints "[sound] clip" when it starts; playing until the clip's length has run.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        float endsAt = -1f;

        public bool isPlaying { get { return endsAt >= 0 && (loop || Time.realtimeSinceStartup < endsAt); } }

        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.realtimeSinceStartup + clip.length;
            Engine.Output("[sound] " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() { endsAt = -1f; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Device bridge: there is no Android device here, so nothing real comes back.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }
}
