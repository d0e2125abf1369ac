// Stand-in for Unity's plain built-in components: Camera, Animator, ParticleSystem, AudioSource,
// AudioClip, renderers, Material, TextMesh, and the Android device bridge (AndroidJavaObject).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    /// <summary>Remembers the state played and the parameters set.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        public readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public float speed = 1f;
        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        public void SetTrigger(string name) { state = name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Output("[particle] " + name); }
        public void Stop() { isPlaying = false; }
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
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake;
        public bool mute;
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

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) Engine.Output("[sound] " + oneShot.name);
        }

        public void Stop() { endsAt = -1f; }
        public void Pause() { endsAt = -1f; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public void SetTextureOffset(string name, Vector2 offset) { mainTextureOffset = offset; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>Device bridge: there is no Android device here, so nothing real comes back.</summary>
    public class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }
}
