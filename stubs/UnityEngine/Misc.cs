// Stand-in for the Unity engine: Application, Cursor, QualitySettings, Resources, Animator (with events the
// host adds), and inert rendering and audio data holders.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Settings are plain fields. Animator replays the events the host added with AddEvent whenever
    /// SetTrigger names their trigger.
    /// </summary>
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath = "save";

        /// <summary>
        /// Only sets Engine.QuitRequested, whereas Unity's player closes the application.
        /// </summary>
        public static void Quit () { Engine.QuitRequested = true; }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Resources
    {
        /// <summary>Every live object of the type, inactive ones and prefabs included.</summary>
        public static T[] FindObjectsOfTypeAll<T> () where T : Object { return Engine.Find<T>(true, false).ToArray(); }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which moves the named texture's offset.
        /// </summary>
        public void SetTextureOffset (string name, Vector2 value) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        /// <summary>
        /// Returns the shared first material, whereas Unity returns a copy made for this renderer.
        /// </summary>
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object
    {
        public AudioClip (string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play () { isPlaying = true; }
        public void Stop () { isPlaying = false; }
        /// <summary>
        /// Plays nothing in this stub, unlike Unity.
        /// </summary>
        public void PlayOneShot (AudioClip clip) { }
    }

    /// <summary>Keeps, per trigger, the animation events the host gives it; SetTrigger schedules them in scaled time.</summary>
    public class Animator : Behaviour
    {
        [System.Serializable]
        class Event
        {
            public string trigger;
            public float delay;
            public string method;
            public object argument;
        }

        class Scheduled
        {
            public Animator animator;
            public double at;
            public Event e;
        }

        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        [SerializeField] List<Event> events = new List<Event>();

        /// <summary>After SetTrigger(trigger) and delay seconds, calls method (0 or 1 parameter) on every script of this object.</summary>
        public void AddEvent (string trigger, float delay, string method, object argument = null)
        {
            events.Add(new Event { trigger = trigger, delay = delay, method = method, argument = argument });
        }

        public void SetTrigger (string name)
        {
            if (!isActiveAndEnabled) return;
            foreach (Event e in events)
            {
                if (e.trigger == name) scheduled.Add(new Scheduled { animator = this, at = Engine.time + e.delay - 1e-5, e = e });
            }
        }

        internal static void Clear () { scheduled.Clear(); }

        internal static void FireEvents ()
        {
            int n = scheduled.Count;
            for (int i = 0; i < n; i++)
            {
                Scheduled s = scheduled[i];
                if (s.at > Engine.time) continue;
                s.at = double.MaxValue;
                if (s.animator.destroyed || !s.animator.isActiveAndEnabled) continue;
                foreach (Component c in s.animator.go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, s.e.method, s.e.argument);
                }
            }
            scheduled.RemoveAll(s => s.at == double.MaxValue || s.animator.destroyed);
        }
    }
}
