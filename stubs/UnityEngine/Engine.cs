// Stand-in for the Unity engine (not to be had here): the frame loop, box physics, input, GUI,
// PlayerPrefs and scene loading, plus the few calls the host makes (Load, Frame, input, drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float until;
        }

        public static (string name, Action build)[] scenes;
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> drawn = new List<string>();
        public static Vector2? click;
        public static string typed;
        public static bool quit;
        internal static int? pending;
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A fresh engine: clocks, input, time scale and random numbers as at start.</summary>
        public static void Reset()
        {
            Time.time = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.up.Clear();
            Input.touchCount = 0;
            Input.acceleration = default;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Random.generator = new System.Random(1);
            quit = false;
        }

        /// <summary>Keeps an object and its children out of the scene, to be instantiated.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            return g;
        }

        public static int SceneIndex(string name) => Array.FindIndex(scenes, s => s.name == name);

        public static void Load(int index)
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            pending = null;
            Application.loadedLevel = index;
            scenes[index].build();
            Debug.Log("scene " + scenes[index].name);
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            // deltaTime is always timeScale/60 instead of measured frame time, so a time scale of
            // 0 freezes Time.time, while realtimeSinceStartup still advances.
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += 1f / 60;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            SendAll(all.Where(b => b.started), "Update");
            // A routine whose object is inactive only pauses here, whereas Unity stops coroutines
            // when their object is deactivated. Any yielded value other than WaitForSeconds
            // resumes on the next frame.
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.owner.gameObject.activeInHierarchy && Time.time >= r.until)
                    Step(r);
            SendAll(Behaviours(), "LateUpdate");
            // Boxes run once a frame after LateUpdate. They get no collision response and no Stay
            // or Exit messages, and triggers fire without a Rigidbody; Unity needs one Rigidbody
            // and pushes solid colliders apart.
            Physics();
            drawn.Clear();
            SendAll(Behaviours(), "OnGUI");
            click = null;
            Input.up.Clear();
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            if (pending != null)
                Load(pending.Value);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c)
                c.gameObject.components.Remove(c);
            else if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (Transform child in g.transform.children.ToList())
                    Remove(child.gameObject);
                g.transform.parent = null;
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void SendAll(IEnumerable<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        static void Send(Component c, string message, object argument = null)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m != null)
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        internal static void Step(Routine r)
        {
            if (r.steps.MoveNext())
                r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            else
                routines.Remove(r);
        }

        /// <summary>Awake for every behaviour of an active object in the scene that has not had it.</summary>
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList())
                Wake(child.gameObject);
        }

        static void Physics()
        {
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                // Gravity builds up fall speed with no ground check, so a body keeps sinking
                // through every collider.
                body.fall = body.useGravity ? body.fall + 9.81f * Time.deltaTime : 0;
                body.transform.position -= new Vector3(0, body.fall * Time.deltaTime, 0);
            }
            List<Collider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                    if (Math.Abs(d.x) >= reach.x || Math.Abs(d.y) >= reach.y || Math.Abs(d.z) >= reach.z)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        {
                            if (a.isTrigger || b.isTrigger)
                                Send(script, "OnTriggerEnter", other);
                            else
                                Send(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                        }
                }
            touching = now;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, realtimeSinceStartup, timeScale = 1;
    }

    public enum KeyCode { UpArrow, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static int touchCount;
        public static Vector3 acceleration;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// The axis jumps straight to -1, 0 or 1, without the smoothing that Unity's input axes
        /// apply.
        /// </summary>
        public static float GetAxis(string axis) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => Engine.pending = Engine.SceneIndex(name);
        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280×720.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory, and in a file once the host names one.</summary>
    public static class PlayerPrefs
    {
        public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        static string file;

        public static void Use(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
                    values[f[0]] = Convert.ChangeType(f[2], Type.GetType("System." + f[1]), CultureInfo.InvariantCulture);
        }

        static void Set(string key, object value)
        {
            // Every Set writes the whole file at once, as tab-separated key, type and value; Unity
            // keeps prefs in platform storage and writes them on Save or quit.
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(v => $"{v.Key}\t{v.Value.GetType().Name}\t{Convert.ToString(v.Value, CultureInfo.InvariantCulture)}"));
        }

        static T Get<T>(string key) => values.TryGetValue(key, out object v) && v is T t ? t : default;
        public static int GetInt(string key) => Get<int>(key);
        public static float GetFloat(string key) => Get<float>(key);
        public static string GetString(string key) => Get<string>(key) ?? "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public class GUIStyle { }
    public class GUISkin { }

    /// <summary>Immediate mode: each call records what it draws; a button takes this frame's click.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static int depth;
        public static GUISkin skin;
        static Vector2 offset;

        static Rect Draw(string kind, Rect r, string text)
        {
            r.x += offset.x;
            r.y += offset.y;
            Engine.drawn.Add($"{kind} {r} {text}");
            return r;
        }

        public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, image?.name);
        public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text);
        public static void Label(Rect position, string text) => Draw("Label", position, text);

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            Rect r = Draw("Button", position, text);
            // A click counts on the same OnGUI call that draws the button, and the first button
            // that contains it consumes it.
            if (Engine.click is Vector2 c && r.Contains(c))
            {
                Engine.click = null;
                return true;
            }
            return false;
        }

        public static string TextField(Rect position, string text)
        {
            Draw("TextField", position, text = Engine.typed ?? text);
            Engine.typed = null;
            return text;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Draw("Window", clientRect, text);
            offset = new Vector2(clientRect.x, clientRect.y);
            func(id);
            offset = default;
            return clientRect;
        }
    }
}
