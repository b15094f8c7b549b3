// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts and
// the start call, and a frame loop (PlayerLoop) that the host drives as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }
    public enum EventType { Layout, Repaint }
    public enum ScreenOrientation { LandscapeLeft }

    public class Object
    {
        // Fields
        public string name;
        internal bool destroyed;

        // Methods
        public static void Destroy(Object obj)
        {
            // Takes effect at once, removing the object from the scene or its component list,
            // where Unity destroys it only after the current Update loop.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                PlayerLoop.objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public class GameObject : Object
    {
        // Fields
        internal List<Component> components = new List<Component>();
        public Transform transform;

        // Methods
        public GameObject(string name)
        {
            base.name = name;
            this.transform = this.AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Calls no Awake or OnEnable, unlike Unity, which runs them during AddComponent; the
            // loop here never sends Awake.
            T component = new T { gameObject = this };
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => this.components.OfType<T>().ToArray();
        public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name);

        public void SendMessage(string methodName, params object[] value)
        {
            foreach (Component component in this.GetComponents<Component>())
            {
                // Components without the method are skipped silently, where Unity's default
                // SendMessage logs an error when nothing receives it.
                PlayerLoop.Call(component, methodName, value);
            }
        }

        // Properties
        public Renderer renderer => this.GetComponent<Renderer>();
    }

    public class Component : Object
    {
        // Fields
        public GameObject gameObject;
        internal bool started;

        // Methods
        public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();

        // Properties
        public Transform transform => this.gameObject.transform;
        public Renderer renderer => this.gameObject.renderer;
        public AudioSource audio => this.GetComponent<AudioSource>();
    }

    public class Transform : Component
    {
        // Fields
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        // Properties
        public Quaternion localRotation
        {
            set { this.rotation = this.parent == null ? value : this.parent.rotation * value; }
        }
    }

    public class MonoBehaviour : Component
    {
        // Methods
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);
    }

    /// <summary>
    /// Camera.main here is the first object holding a Camera, where Unity returns the first enabled
    /// camera tagged MainCamera.
    /// </summary>
    public class Camera : Component
    {
        // Methods
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Uses a fixed 60° vertical field of view, where Unity reads the camera's fieldOfView
            // (60 by default).
            float tan = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            N.Vector3 view = N.Vector3.Normalize(new N.Vector3((position.x - Screen.width / 2f) * tan, (position.y - Screen.height / 2f) * tan, 1));
            return new Ray { origin = base.transform.position, direction = base.transform.rotation * new Vector3(view.X, view.Y, view.Z) };
        }

        // Properties
        public static Camera main => PlayerLoop.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Renderer : Component
    {
        // Fields
        public bool enabled = true;
        public Material material = new Material();
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material
    {
        // Fields
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // Methods
        public void SetColor(string name, Color color) => this.colors[name] = color;
        public Color GetColor(string name) => this.colors.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // Fields
        public float volume = 1f;

        // Methods
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class Texture : Object
    {
        // Fields
        public int width, height;
    }

    public class Texture2D : Texture
    {
        // Methods
        public Texture2D(int width, int height)
        {
            base.width = width;
            base.height = height;
        }
    }

    public class WaitForSeconds
    {
        // Fields
        internal float seconds;

        // Methods
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector3
    {
        // Fields
        public float x, y, z;

        // Methods
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
    }

    public struct Quaternion
    {
        // Fields
        private N.Quaternion q;

        // Methods
        public static Quaternion Euler(Vector3 euler)
        {
            float radians = (float)(Math.PI / 180);
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            N.Vector3 turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        private static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

        // Properties
        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        public Vector3 eulerAngles
        {
            get
            {
                N.Quaternion r = this.q;
                double x = Math.Asin(Math.Clamp(-2 * (r.Y * r.Z - r.W * r.X), -1, 1));
                double y = Math.Atan2(2 * (r.X * r.Z + r.W * r.Y), 1 - 2 * (r.X * r.X + r.Y * r.Y));
                double z = Math.Atan2(2 * (r.X * r.Y + r.W * r.Z), 1 - 2 * (r.X * r.X + r.Z * r.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }
    }

    public struct Ray
    {
        // Fields
        public Vector3 origin, direction;
    }

    public struct Rect
    {
        // Fields
        public float x, y, width, height;

        // Methods
        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
        public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", this.x, this.y, this.width, this.height);
    }

    public struct Color
    {
        // Fields
        public float r, g, b, a;

        // Methods
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
        public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a);

        // Properties
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);
    }

    public static class Screen
    {
        // Fields
        public static int width, height;
        public static ScreenOrientation orientation;
    }

    public static class Input
    {
        // Fields
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        public static KeyCode keyDown;

        // Methods
        public static bool GetMouseButton(int button) => mouseButtons[button];
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Application
    {
        // Fields
        public static bool isPlaying = true;

        // Methods
        public static void Quit()
        {
            Console.WriteLine("quit");
            isPlaying = false;
        }
    }

    public static class Debug
    {
        // Methods
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        // Fields
        private static System.Random random = new System.Random();

        // Properties
        public static float value => (float)random.NextDouble();
    }

    public static class Time
    {
        // Fields
        public static float time;
        public static int frameCount = -1;
    }

    public class Event
    {
        // Fields
        public EventType type;
        public static Event current;
    }

    public static class GUI
    {
        // Fields
        public static Color color = Color.white;

        // Methods
        public static void DrawTexture(Rect position, Texture image)
        {
            if (Event.current.type == EventType.Repaint)
            {
                PlayerLoop.drawn.Add((image, position, color));
            }
        }
    }

    public static class Graphics
    {
        // Methods
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
        {
            // Ignores sourceRect and the four borders, which Unity uses to pick part of the
            // texture and keep its edges unscaled.
            PlayerLoop.drawn.Add((texture, screenRect, color));
        }
    }

    /// The Unity player's part: the scene's objects, their coroutines, and a frame of 1/30 s a call.
    public static class PlayerLoop
    {
        // Fields
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(Texture texture, Rect rect, Color color)> drawn = new List<(Texture, Rect, Color)>();
        private static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();

        // Methods
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Time.frameCount = -1;
            Input.mousePosition = new Vector3();
            Input.mouseButtons[0] = false;
            Application.isPlaying = true;
        }

        public static void RunFrame()
        {
            Time.time = ++Time.frameCount / 30f;
            Send(null);
            // Coroutines resume here, before Update, where Unity resumes yield null and
            // WaitForSeconds after Update and before LateUpdate.
            foreach (var routine in routines.ToArray())
            {
                if (Time.frameCount > routine.frame && Time.time >= routine.resumeAt && routines.Remove(routine) && !routine.owner.destroyed && !routine.owner.gameObject.destroyed)
                {
                    Step(routine.owner, routine.routine);
                }
            }
            Send("Update");
            Send("LateUpdate");
            drawn.Clear();
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                Send("OnGUI");
            }
        }

        /// Sends the message to every live component, after Start where it has not yet run.
        private static void Send(string message)
        {
            foreach (Component component in objects.ToArray().SelectMany(o => o.components.ToArray()))
            {
                if (component.destroyed || component.gameObject.destroyed)
                {
                    continue;
                }
                // Start goes to any component type that declares one, with no enabled check, where
                // Unity calls it only on enabled MonoBehaviours.
                if (!component.started)
                {
                    component.started = true;
                    if (Call(component, "Start") is IEnumerator start)
                    {
                        ((MonoBehaviour)component).StartCoroutine(start);
                    }
                }
                if (message != null)
                {
                    Call(component, message);
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds waits one frame, a yielded coroutine
                // included, where Unity waits for a yielded coroutine to finish.
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), Time.frameCount));
            }
        }

        /// Calls the named method, whatever its access, the most derived one winning.
        internal static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                }
            }
            return null;
        }
    }
}
