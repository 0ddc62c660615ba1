// Stand-in for UnityEngine.Object (the engine cannot be had): Unity's null, Destroy, Instantiate, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        DontSave = 4,
        HideAndDontSave = 13
    }

    public class Object
    {
        private static int _lastId;
        private int _id = ++_lastId;
        private string _name = string.Empty;
        internal bool _destroyed;

        public HideFlags hideFlags { get; set; }

        // A component's name is its game object's name.
        public string name
        {
            get { Component c = this as Component; return c != null && (object)c._go != null ? c._go.name : _name; }
            set
            {
                Component c = this as Component;
                if (c != null && (object)c._go != null)
                    c._go.name = value;
                else
                    _name = value;
            }
        }

        // A copy made without running constructors gets its own identity.
        internal void Renew()
        {
            _id = ++_lastId;
            _destroyed = false;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (Object)other;
        }

        // Unity's null: a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        // Keeps the whole hierarchy the object belongs to through level loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target)._go : target as GameObject;
            if (go)
                go.transform.root.gameObject._dontDestroy = true;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        // Active scene objects and their components; the array has the asked element type, so
        // "as T[]" works as in Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.Scene.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go._components)
                    if (!c._destroyed && type.IsInstanceOfType(c))
                        found.Add(c);
            }
            Array result = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++)
                result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    // Instantiate copies an object tree with its components' serialized fields (public or
    // [SerializeField]; every field for the stand-ins' own types); references into the copied
    // tree point at the copies.
    internal static class Cloner
    {
        private static readonly Assembly Stubs = typeof(Object).Assembly;
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original is Component ? ((Component)original)._go : original as GameObject;
            if ((object)source == null)
            {
                var copy = (Object)NewLike(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var pairs = new List<Component>();
            GameObject clone = CopyTree(source, map, pairs);
            foreach (Component c in pairs)
                CopyFields(c, map[c], map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = place ? position : source.transform.position;
            clone.transform.localRotation = place ? rotation : source.transform.rotation;
            Engine.Place(clone);
            return (Object)map[original];
        }

        // The objects and their components, made outside the scene so that nothing wakes yet.
        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> pairs)
        {
            var go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.layer = source.layer;
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source._components)
                if (!(c is Transform) && !c._destroyed)
                {
                    Component copy = go.Attach(c.GetType());
                    if (c is Behaviour)
                        ((Behaviour)copy)._enabled = ((Behaviour)c)._enabled;
                    map[c] = copy;
                    pairs.Add(c);
                }
            foreach (Transform child in source.transform._children)
                CopyTree(child._go, map, pairs).transform.Reparent(go.transform, false);
            return go;
        }

        private static object NewLike(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            object o = RuntimeHelpers.GetUninitializedObject(t);
            if (o is Object)
                ((Object)o).Renew();
            return o;
        }

        // The fields declared below the engine's own base classes.
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object))
                    break;
                bool all = t.Assembly == Stubs;
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && (all || !f.IsNotSerialized && !f.IsInitOnly
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
                        f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        // What Unity serializes: plain values, objects, arrays and lists of them, [Serializable]
        // classes; the stand-ins' own classes as well.
        private static bool Serializable(Type t)
        {
            // Unlike Unity, this counts nested lists, arrays of arrays and any struct as
            // serializable. Unity needs [Serializable] on the game's own structs and does not
            // serialize nested collections.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsInterface || t.IsGenericType || System(t))
                return false;
            return t.IsValueType || StubDerived(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool System(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("System");
        }

        private static bool StubDerived(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                if (t.Assembly == Stubs)
                    return true;
            return false;
        }

        // Objects outside the copied tree stay shared (assets); collections and serializable
        // classes are copied deeply.
        private static object Copy(object value, Dictionary<object, object> map)
        {
            object mapped;
            // A null field of a serializable class stays null in the copy, whereas Unity's
            // serializer fills such a field with a new default instance.
            if (value == null)
                return null;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Type t = value.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                map[value] = dst;
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(Copy(src.GetValue(i), map), i);
                return dst;
            }
            if (t.IsGenericType && (value is IList || value is IDictionary))
            {
                object dst = Activator.CreateInstance(t);
                map[value] = dst;
                if (value is IList)
                    foreach (object item in (IList)value)
                        ((IList)dst).Add(Copy(item, map));
                else
                    foreach (DictionaryEntry e in (IDictionary)value)
                        ((IDictionary)dst)[Copy(e.Key, map)] = Copy(e.Value, map);
                return dst;
            }
            if (value is Object || t.IsValueType || System(t) || !StubDerived(t) && !t.IsDefined(typeof(SerializableAttribute), false))
                return value;
            object copy = NewLike(t);
            // Recording the copy in the map means a class instance reached from two fields becomes
            // one shared copy. Unity's plain serialization gives each field its own separate copy.
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
