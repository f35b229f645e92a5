// Stand-in for Unity's built-in components: Sprite, Material, SpriteRenderer, Animator,
// AudioSource, ParticleSystem, Camera, Rigidbody2D, and the Android bridge (no Android here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name = "Default") { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color v) ? v : Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material own;
        // As in Unity, material is the renderer's own copy, made on first use.
        public Material material
        {
            get => own ?? (own = new Material(sharedMaterial));
            set => own = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Marks the root of the UI: objects under it are placed in screen pixels.
    public class Canvas : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public bool isPlaying;
        /// <summary>
        /// Plays no sound and checks only enabled, not whether the GameObject is active or a clip
        /// is set. isPlaying then stays true until Stop, whereas in Unity it turns false once a
        /// non-looping clip has finished.
        /// </summary>
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// When no enabled camera is tagged MainCamera, this falls back to any camera, even an
        /// untagged or disabled one; Unity returns null in that case.
        /// </summary>
        public static Camera main =>
            Engine.AllComponents(false).OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled)
            ?? Engine.AllComponents(false).OfType<Camera>().FirstOrDefault();

        /// <summary>
        /// Both conversions ignore the camera's rotation and projection mode and always map as an
        /// orthographic camera facing +z, while Unity uses the camera's real view and projection.
        /// </summary>
        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
        }
    }

    // Parameters, and the events that a clip would fire: the host attaches a method name (and the
    // event's argument) to a parameter (set true or triggered) or to "" (the clip that plays when
    // the object becomes active), called by SendMessage after the delay; a repeating event loops
    // with its period.
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public List<AnimEvent> events = new List<AnimEvent>();
        public float speed = 1;

        public class AnimEvent
        {
            public string parameter;
            public float delay;
            public string method;
            public bool repeat;
            public object arg;
        }

        public void AddEvent(string parameter, float delay, string method, bool repeat = false, object arg = null) =>
            events.Add(new AnimEvent { parameter = parameter, delay = delay, method = method, repeat = repeat, arg = arg });

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was)
                Fire(name);
        }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        /// <summary>
        /// Fires at once and stores nothing, unlike Unity, where a trigger stays set until a
        /// transition consumes it or ResetTrigger clears it.
        /// </summary>
        public void SetTrigger(string name) => Fire(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;

        void Fire(string name)
        {
            foreach (AnimEvent e in events.Where(e => e.parameter == name).ToList())
                Schedule(e);
        }

        void Schedule(AnimEvent e)
        {
            // The clip plays at the Animator's speed (a Chronos Timeline sets it to its clock's).
            float left = e.delay;
            int frame = Time.frameCount;
            Action<float> tick = null;
            tick = dt =>
            {
                if (Time.frameCount != frame)
                    left -= dt * speed;
                if (destroyed || left > 1e-5f)
                    return;
                Engine.FrameTick -= tick;
                if (!gameObject.activeInHierarchy)
                    return;
                gameObject.SendMessage(e.method, e.arg);
                if (e.repeat)
                    Schedule(e);
            };
            Engine.FrameTick += tick;
        }

        internal static void Activated(GameObject g)
        {
            foreach (Animator a in g.components.OfType<Animator>())
                foreach (AnimEvent e in a.events.Where(e => e.parameter == ""))
                    a.Schedule(e);
        }
    }

    // No Android here: a call is printed, nothing else.
    public class AndroidJavaObject
    {
        protected string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T GetStatic<T>(string field)
        {
            Debug.Log("AndroidJava: " + className + "." + field);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default;
        }
        public void Call(string method, params object[] args) => Debug.Log("AndroidJava: " + className + "." + method + "()");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
