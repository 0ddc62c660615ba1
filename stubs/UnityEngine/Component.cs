// Stand-in for UnityEngine.Component (the engine cannot be had): the owning game object and its shortcuts.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject { get { return _go; } }

        public Transform transform { get { return _go != null ? _go.transform : null; } }

        public string tag { get { return _go.tag; } set { _go.tag = value; } }

        // Unity 4's shortcut properties.
        public Renderer renderer { get { return _go.renderer; } }
        public Collider collider { get { return _go.collider; } }
        public Rigidbody rigidbody { get { return _go.rigidbody; } }
        public Camera camera { get { return _go.camera; } }
        public Light light { get { return _go.light; } }
        public Animation animation { get { return _go.animation; } }
        public AudioSource audio { get { return _go.audio; } }

        public Component GetComponent(Type type)
        {
            return _go.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return _go.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return _go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return _go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return _go.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return _go.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _go.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            _go.SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _go.BroadcastMessage(methodName, parameter, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _go.SendMessageUpwards(methodName, value, options);
        }
    }
}
