// Stand-in for the Unity engine.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool m_destroyed;
        public static implicit operator bool(Object obj) => obj != null && !obj.m_destroyed;
        /// <summary>
        /// The object turns false at once here, while Unity destroys it only at the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) => obj.m_destroyed = true;
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only components are copied, shallowly; Unity's Instantiate also clones children.
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            original.m_components.ForEach(component => clone.Add((Component)component.MemberwiseClone()));
            return clone;
        }
    }
    public class GameObject : Object
    {
        private static readonly List<GameObject> s_objects = new();
        internal readonly List<Component> m_components = new();
        private bool m_active = true;
        public Transform transform;
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            s_objects.Add(this);
        }
        /// <summary>
        /// Unlike Unity's GameObject.Find, this also returns inactive objects.
        /// </summary>
        public static GameObject Find(string name) => s_objects.Find(obj => obj && obj.name == name);
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        internal Component Add(Component component)
        {
            component.gameObject = this;
            m_components.Add(component);
            if (m_active)
            {
                component.Call("Awake");
            }
            return component;
        }
        public void SetActive(bool active)
        {
            if (active && !m_active)
            {
                // Awake runs again on every reactivation here, while Unity runs it once per
                // component.
                m_components.ForEach(component => component.Call("Awake"));
            }
            m_active = active;
        }
        public void SendMessage(string method, object value) => m_components.ForEach(component => component.Call(method, value));
        public T GetComponent<T>() where T : Component => m_components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.m_children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found);
    }
    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
        /// <summary>
        /// Only non-public methods are found, whereas Unity also calls public Awake and message
        /// handlers.
        /// </summary>
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
    }
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        internal readonly List<Transform> m_children = new();
        public Transform Find(string name) => m_children.Find(child => child.gameObject.name == name);
    }
    public class MonoBehaviour : Component { }
    public class Collider : Component { }
    public class AudioSource : Component { public object outputAudioMixerGroup; }
    public class AudioMixer : Object { public object outputAudioMixerGroup = new(); }
    public struct Vector3 { public float x, y, z; }
    public struct Quaternion { public static Quaternion identity; }
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, GameObject> m_objects = new();
        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            foreach (var line in new StreamReader(stream).ReadToEnd().Trim().Split('\n'))
            {
                var parts = line.Split(' ');
                var slash = parts[0].LastIndexOf('/');
                var obj = new GameObject(parts[0][(slash + 1)..]);
                if (slash >= 0)
                {
                    obj.transform.parent = bundle.m_objects[parts[0][..slash]].transform;
                    obj.transform.parent.m_children.Add(obj.transform);
                }
                foreach (var type in parts.Skip(1))
                {
                    obj.Add((Component)Activator.CreateInstance(Type.GetType(type)));
                }
                bundle.m_objects[parts[0]] = obj;
            }
            return bundle;
        }
        /// <summary>
        /// A missing name throws here; Unity's LoadAsset returns null.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object => m_objects[name] as T;
    }
}
