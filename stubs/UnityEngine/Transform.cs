// Stand-in for UnityEngine's Transform (the engine cannot be had): hierarchy, position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        // Assigning keeps the world position, rotation and scale, as in Unity.
        public Transform parent { get { return _parent; } set { Reparent(value, true); } }

        internal void Reparent(Transform p, bool worldPositionStays)
        {
            if ((object)p == _parent)
                return;
            for (Transform t = p; (object)t != null; t = t._parent)
                if (t == this)
                    return;
            var before = Engine.LiveSet(_go);
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if ((object)_parent != null)
                _parent._children.Remove(this);
            _parent = p;
            if ((object)p != null)
                p._children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            // Objects put under a prefab become part of it, outside the scene.
            bool asset = (object)p != null && p._go._isAsset;
            if (asset != _go._isAsset)
                Engine.SetAsset(_go, asset);
            Engine.ApplyLive(_go, before);
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t._parent != null)
                    t = t._parent;
                return t;
            }
        }

        public int childCount { get { return _children.Count; } }

        public int GetChildCount()
        {
            return _children.Count;
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own "Transform child out of bounds" exception.
        /// </summary>
        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // A child by name or by path "A/B" below this one, active or not.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t._children)
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }

        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Fix(value); } }

        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Vector3 position { get { return (object)_parent == null ? _localPosition : _parent.TransformPoint(_localPosition); } set { _localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); } }

        public Quaternion rotation { get { return (object)_parent == null ? _localRotation : _parent.rotation * _localRotation; } set { _localRotation = (object)_parent == null ? Fix(value) : Quaternion.Inverse(_parent.rotation) * Fix(value); } }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>
        /// Multiplies the local scales axis by axis up the chain and ignores rotation, so under a
        /// rotated, non-uniformly scaled parent it differs from Unity, which derives it from the
        /// world matrix.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _localScale;
                return (object)_parent == null ? s : Vector3.Scale(_parent.lossyScale, s);
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // An all-zero quaternion (as some callers pass) is taken as no rotation.
        private static Quaternion Fix(Quaternion q)
        {
            return q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f ? Quaternion.identity : q;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localRotation * Vector3.Scale(_localScale, point) + _localPosition;
            return (object)_parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (object)_parent == null ? point : _parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Div(p.x, _localScale.x), Div(p.y, _localScale.y), Div(p.z, _localScale.z));
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                _localRotation = _localRotation * q;
            else
                rotation = q * rotation;
        }

        // About an axis of the object's own frame.
        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }

        // Unity 4's two-argument form: turns about a world axis through the object itself.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
    }
}
