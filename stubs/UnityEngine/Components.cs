// Stand-in for the Unity engine: the components, assets and services that the game's scripts use.
// Where a speaker or a browser would act, it prints one line of what it was asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An asset: a picture.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// An asset: a sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Draws a sprite in a colour.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// A 2D collider; the host reports its contacts.
    /// </summary>
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A round 2D collider.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
    }

    /// <summary>
    /// One collision, with the collider that was hit.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }
    }

    /// <summary>
    /// A 2D body: unless kinematic, each frame it gains gravity times gravityScale and moves by its
    /// velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        private const float gravity = -9.81f;

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;

        internal void Simulate()
        {
            if (!isKinematic)
            {
                velocity = new Vector2(velocity.x, velocity.y + gravity * gravityScale * Time.deltaTime);
                transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Keeps the animation parameters that the scripts set.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>
    /// A camera; main is the first of the active scene.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.ActiveComponents().OfType<Camera>().FirstOrDefault();
    }

    /// <summary>
    /// Plays sounds, unless muted, by printing them.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
            {
                Console.WriteLine("Sound: " + clip.name);
            }
        }
    }

    /// <summary>
    /// The console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The running player: never the editor; a link opened is printed.
    /// </summary>
    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static bool isEditor => false;

        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }

    /// <summary>
    /// Saved ints and strings, kept for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object value) ? (int)value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out object value) ? (string)value : string.Empty;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// A Java object of the Android app; Call hands on to the C# class of the same name in the
    /// Android side's stand-in.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly object target;

        public AndroidJavaObject(object target) => this.target = target;

        public void Call(string methodName, params object[] args) => target.GetType().GetMethod(methodName).Invoke(target, args);
    }

    /// <summary>
    /// A Java class of the Android app, found by its full name.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(className)).First(found => found != null);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI element drawn in a colour.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// A UI text.
    /// </summary>
    public class Text : Graphic
    {
        public string text { get; set; }
    }

    /// <summary>
    /// A UI picture.
    /// </summary>
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
