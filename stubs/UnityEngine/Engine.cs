// Stand-in for Unity (UnityEngine): the player loop that a host drives, with time, input, screen, camera, physics,
// prefs, the console and the browser, and only the members the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's entry point: registers and loads scenes, runs frames, presses and releases the pointer.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static bool building;

        public static string SceneName { get; private set; }

        /// <summary>Registers a scene by name; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Destroys every object and forgets scenes, time, input and tweens; prefs are read from prefsFile, if named.</summary>
        public static void Reset(string prefsFile = null)
        {
            foreach (GameObject go in objects.ToArray()) Object.DestroyImmediate(go);
            scenes.Clear();
            toDestroy.Clear();
            touching.Clear();
            SceneName = null;
            SceneManager.pending = null;
            DG.Tweening.DOTween.tweens.Clear();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.down = Input.up = false;
            PlayerPrefs.Open(prefsFile);
        }

        /// <summary>Loads a scene now, as the first scene of a player is loaded.</summary>
        public static void LoadScene(string name) => Load(SceneManager.LoadSceneAsync(name));

        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
        }

        public static void Release() => Input.up = true;

        /// <summary>One frame: Start, FixedUpdate, triggers, Update, coroutines, tweens, then destroys and a scene load that is due.</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            // FixedUpdate runs exactly once per frame here, with fixedDeltaTime set to the frame's
            // scaled time. Unity runs it zero or more times per frame at a fixed step.
            Time.deltaTime = Time.fixedDeltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;

            foreach (MonoBehaviour b in Running())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (MonoBehaviour b in Running())
                if (Runs(b)) b.Send("FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in Running())
                if (Runs(b)) b.Send("Update");
            foreach (MonoBehaviour b in Running())
                foreach (MonoBehaviour.Routine r in b.routines.ToArray())
                    if (Runs(b) && b.routines.Contains(r) && r.frame < Time.frameCount && Time.time >= r.until) b.Resume(r);
            DG.Tweening.DOTween.Step(Time.deltaTime);

            foreach (Object o in toDestroy.ToArray()) Object.DestroyImmediate(o);
            toDestroy.Clear();
            // A pending load completes in one step at the end of the frame in which it is allowed,
            // whereas Unity spreads an asynchronous load over several frames.
            if (SceneManager.pending != null && SceneManager.pending.allowSceneActivation) Load(SceneManager.pending);
            Input.down = Input.up = false;
        }

        static bool Runs(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static void Load(AsyncOperation operation)
        {
            SceneManager.pending = null;
            Action build = scenes.Find(s => s.name == operation.sceneName).build;
            if (build == null)
            {
                Debug.Log("Scene '" + operation.sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            SceneName = operation.sceneName;
            operation.isDone = true;
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.transform.parent == null && go.activeInHierarchy) go.Enable();
        }

        /// <summary>Sends OnTriggerEnter to both objects when two box colliders begin to overlap on screen.</summary>
        static void Triggers()
        {
            // Unlike Unity, neither object needs a Rigidbody or isTrigger, only the first
            // BoxCollider of each object counts, boxes are compared in x and y alone, and
            // OnTriggerStay and OnTriggerExit are never sent.
            List<BoxCollider> colliders = new List<BoxCollider>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy && go.GetComponent<BoxCollider>() is BoxCollider box) colliders.Add(box);
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Trigger(a.gameObject, b);
                    Trigger(b.gameObject, a);
                }
            touching = now;
        }

        static void Trigger(GameObject go, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && Runs(b)) b.Send("OnTriggerEnter", other);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    /// <summary>The pointer as the host sets it: down and up each hold for one frame.</summary>
    public static class Input
    {
        internal static bool down, up;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 exists here, driven by Engine.Press and Release; Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels, while Unity reports the size of the actual
        /// display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>An orthographic camera looking along +z, without rotation.</summary>
    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5;
        public Color backgroundColor { get; set; }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfWidth, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Whether the point lies inside the box, seen along z.</summary>
        internal bool Contains(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)) - center;
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
        }

        internal bool Overlaps(BoxCollider other)
        {
            (Vector2 min, Vector2 max) a = Bounds(), b = other.Bounds();
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        (Vector2, Vector2) Bounds()
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
            foreach (float sx in new[] { -0.5f, 0.5f })
                foreach (float sy in new[] { -0.5f, 0.5f })
                {
                    Vector3 p = transform.TransformPoint(center + new Vector3(size.x * sx, size.y * sy));
                    min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                    max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
                }
            return (min, max);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider that a camera ray, along z, passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The ray's direction is never read. A box is hit when the origin's x and y fall
            // inside it, and the smallest z wins, whereas Unity follows the direction and tests
            // colliders of every shape.
            hitInfo = default;
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<BoxCollider>() is BoxCollider box && box.Contains(ray.origin)
                    && (hitInfo.collider == null || box.transform.position.z < hitInfo.collider.transform.position.z))
                    hitInfo.collider = box;
            return hitInfo.collider != null;
        }
    }

    /// <summary>Kept in memory and written to the file that the host names, so that a second start remembers them.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t');
                values[part[1]] = part[0] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture) : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every set writes the whole file at once, whereas Unity writes prefs to disk on Save
            // or when the application quits.
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add((kv.Value is int ? "int" : "float") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, lines);
        }
    }

    /// <summary>The stand-in's console.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The stand-in's browser prints the address it would open.</summary>
    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("browser: opens " + url);
    }

    public class AsyncOperation
    {
        internal string sceneName;

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeFieldAttribute : Attribute { }

    /// <summary>Easing curves are drawn linear by the tween stand-in.</summary>
    public class AnimationCurve { }

    public enum TextAnchor { LowerCenter }
}
