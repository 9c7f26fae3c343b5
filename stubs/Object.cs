// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject), written from the game's calls; the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Host.Wake(Host.Copy(original));
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Host.Wake(copy);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Host.destroys.Add((obj, Host.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The whole root is kept, while Unity applies DontDestroyOnLoad only to root objects
            // or components on them.
            go.transform.root.gameObject.kept = true;
        }

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            Component[] found = Host.objects.Where(o => o.InScene).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        internal bool InScene
        {
            get { return !destroyed && !transform.root.gameObject.prefab; }
        }

        internal bool Live
        {
            get { return InScene && ActiveInHierarchy; }
        }

        bool ActiveInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.ActiveInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable, which Unity would send.
            if (activeSelf != value)
            {
                activeSelf = value;
                if (value && Live)
                {
                    Host.Wake(this);
                }
            }
        }

        /// <summary>
        /// A null List field becomes an empty list, as Unity's serializer leaves it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            if (Live)
            {
                Host.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        /// <summary>
        /// A message that no component takes is silently ignored; Unity's default options log an
        /// error for it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Host.Call(component, methodName);
            }
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                Host.Call(component, methodName, value);
            }
        }

        /// <summary>
        /// An undefined tag just matches nothing here and gives null, whereas Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.Live && o.tag == tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Routine { owner = this, body = routine });
        }
    }

    public class ScriptableObject : Object
    {
    }
}
