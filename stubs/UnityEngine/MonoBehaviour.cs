// Stand-in for UnityEngine's Behaviour and MonoBehaviour (the engine cannot be had): enabled, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        // A live script gets OnEnable/OnDisable when this changes.
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                    Engine.EnabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnabled;   // OnEnable sent, OnDisable not yet

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        // By name (any access level); such coroutines can be stopped by that name.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Pick(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object routine = Engine.Invoke(this, m, value);
            return Engine.StartCoroutine(this, routine as IEnumerator, methodName);
        }

        /// <summary>
        /// Only stopping by name exists here. Unity can also stop a single coroutine given its
        /// IEnumerator or the Coroutine that StartCoroutine returned.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddTimer(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddTimer(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelTimers(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelTimers(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A running coroutine: what it waits for, and who waits for its end.
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Nested
        }

        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal readonly string _name;
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();
        internal bool _done;
        internal Wait _wait;
        internal double _until;
        internal int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            _owner = owner;
            _routine = routine;
            _name = name;
        }
    }
}
