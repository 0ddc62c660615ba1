// Stand-in for UnityEngine.GameObject (the engine cannot be had): active state, components, tags, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;      // a prefab held outside the scene: nothing on it wakes
        internal bool _dontDestroy;
        private string _tag = "Untagged";
        private readonly Transform _transform;

        public GameObject() : this("New Game Object", false)
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            _isAsset = asset;
            _transform = (Transform)Attach(typeof(Transform));
            if (!asset)
                Engine.Scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return _transform; } }

        /// <summary>
        /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error for any
        /// other.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any name is taken here and null becomes Untagged; Unity throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; (object)t != null; t = t._parent)
                    if (!t._go._activeSelf || t._go._destroyed)
                        return false;
                return true;
            }
        }

        // Unity 4: reads activeInHierarchy, writes as SetActive.
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            var before = Engine.LiveSet(this);
            _activeSelf = value;
            Engine.ApplyLive(this, before);
        }

        public void SetActiveRecursively(bool state)
        {
            var before = Engine.LiveSet(this);
            foreach (GameObject go in Engine.Tree(this))
                go._activeSelf = state;
            Engine.ApplyLive(this, before);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // Creates the component without waking it.
        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _components.Add(c);
            return c;
        }

        // [RequireComponent] types come first; on an active scene object Awake and OnEnable run at once.
        // As the engine, the bare MonoBehaviour is no script: it is not added and null comes back.
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(MonoBehaviour))
            {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null)
                        AddComponent(need);
            Component c = Attach(componentType);
            if (Engine.Live(this))
                Engine.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component
        {
            return Collect<T>(typeof(T), false, true).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            List<T> all = Collect<T>(typeof(T), true, false);
            return all.Count > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Collect<T>(typeof(T), true, false).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Collect<T>(typeof(T), true, includeInactive).ToArray();
        }

        // This object's components, then its children's (depth first); inactive objects are
        // skipped unless asked for.
        private List<T> Collect<T>(Type type, bool children, bool includeInactive) where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in children ? Engine.Tree(this) : new List<GameObject> { this })
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                foreach (Component c in go._components)
                    if (!c._destroyed && type.IsInstanceOfType(c))
                        list.Add((T)c);
            }
            return list;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Message(new List<GameObject> { this }, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Message(Engine.Tree(this), methodName, parameter, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var chain = new List<GameObject>();
            for (Transform t = _transform; (object)t != null; t = t._parent)
                chain.Add(t._go);
            Engine.Message(chain, methodName, value, options);
        }

        // A name, or a path "A/B" ("/A/B" from a root); active scene objects only.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.Scene)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                    continue;
                Transform t = go._transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t._parent;
                    if (t == null || t._go.name != parts[i])
                        break;
                }
                if (i < 0 && (!rooted || t._parent == null))
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag no object carries gives an empty array here; Unity throws when the tag is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Scene)
                if (go._tag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }
    }
}
