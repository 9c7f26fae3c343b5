// Stand-in for Unity's player loop, scene loading, time, application and JSON utility, written from
// the game's calls. Host has no Unity counterpart: it is how the host program (the example, the
// tests) runs frames, keeps prefabs out of the scene and starts afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object target, double due)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double now;
        internal static int levelLoaded = -1;

        /// <summary>
        /// An object kept out of the scene: it gets no messages and no scene load removes it.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.prefab = true;
            return prefab;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            routines.Clear();
            destroys.Clear();
            levelLoaded = -1;
            Time.timeScale = 1f;
            Application.loadedLevel = 0;
            CnControls.CnInputManager.Reset();
        }

        /// <summary>
        /// Runs that many frames of length seconds each, scaled by Time.timeScale.
        /// </summary>
        public static void Run(int frames, float length)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.frameCount++;
                Time.deltaTime = length * Time.timeScale;
                now += Time.deltaTime;
                if (levelLoaded >= 0)
                {
                    int level = levelLoaded;
                    levelLoaded = -1;
                    Broadcast("OnLevelWasLoaded", false, level);
                }
                foreach (MonoBehaviour behaviour in Behaviours(false))
                {
                    if (!behaviour.started && behaviour.gameObject.Live)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                }
                // FixedUpdate runs exactly once per frame here, with Time.deltaTime still the
                // frame's scaled length. Unity runs it zero or more times per frame on the
                // fixedDeltaTime step and reports fixedDeltaTime inside it.
                Broadcast("FixedUpdate", true);
                foreach (Rigidbody2D body in objects.Where(o => o.Live).SelectMany(o => o.components).OfType<Rigidbody2D>().ToArray())
                {
                    // Bodies only move by their velocity, with no gravity, drag or collision;
                    // Unity's Rigidbody2D falls under gravity by default.
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
                Broadcast("Update", true);
                foreach (Routine routine in routines.ToArray())
                {
                    if (now >= routine.due)
                    {
                        routines.Remove(routine);
                        Step(routine);
                    }
                }
                foreach ((Object target, double due) destroy in destroys.ToArray())
                {
                    if (now >= destroy.due)
                    {
                        destroys.Remove(destroy);
                        Remove(destroy.target);
                    }
                }
            }
        }

        static MonoBehaviour[] Behaviours(bool started)
        {
            return objects.Where(o => o.Live).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled && (b.started || !started)).ToArray();
        }

        static void Broadcast(string name, bool started, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours(started))
            {
                if (behaviour.gameObject.Live)
                {
                    Call(behaviour, name, args);
                }
            }
        }

        internal static void Step(Routine routine)
        {
            if (routine.owner && routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.due = now + (wait == null ? 0f : wait.seconds);
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Calls the instance method of that name and parameter count, as Unity's messages do.
        /// </summary>
        internal static void Call(Component component, string name, params object[] args)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(component, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        internal static GameObject Wake(GameObject go)
        {
            if (go.Live)
            {
                foreach (Component component in go.components.ToArray())
                {
                    Wake(component);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Wake(child.gameObject);
                }
            }
            return go;
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            if (!(component is Behaviour behaviour) || behaviour.enabled)
            {
                Call(component, "OnEnable");
            }
        }

        /// <summary>
        /// Copies the object with its children and components, pointing every reference inside the
        /// copy at the copy's own parts. Readonly fields are not serialized: the copy keeps its own.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component))
                {
                    continue;
                }
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
                    {
                        // Every non-readonly field is carried over, private or not, while Unity's
                        // Instantiate copies only serialized fields. A List is shared with the
                        // original rather than copied as Unity would copy it.
                        field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component own = (Component)Activator.CreateInstance(component.GetType());
                own.gameObject = copy;
                copy.components.Add(own);
                map[component] = own;
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is Array array)
            {
                Array own = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    own.SetValue(Map(array.GetValue(i), map), i);
                }
                return own;
            }
            if (value is Events.UnityEvent)
            {
                // A UnityEvent comes out empty, whereas Unity's Instantiate keeps its persistent
                // listeners.
                return new Events.UnityEvent();
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        /// <summary>
        /// The removed components get no OnDisable or OnDestroy message, which Unity sends when it
        /// destroys an object.
        /// </summary>
        internal static void Remove(Object target)
        {
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                go.transform.SetParent(null);
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
                objects.Remove(go);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d");

        public static event Action quitting;

        /// <summary>
        /// A folder the host may set; made when first asked for.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Only raises quitting and returns, so the process goes on where a Unity player would
        /// close.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json here also writes public properties and skips private SerializeField
        /// fields, unlike Unity's JsonUtility, which works on serialized fields only.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Removes the open scene's objects but those kept by DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Objects are removed at once, where Unity finishes loading a scene in the next frame.
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept && !go.prefab)
                {
                    Host.Remove(go);
                }
            }
            Application.loadedLevel = sceneBuildIndex;
            Host.levelLoaded = sceneBuildIndex;
        }
    }
}
