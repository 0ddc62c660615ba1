/*
 * Queues lists of actions and runs them in the Update of a MainMono component. The single
 * UnityThread instance creates that component on first access, on a GameObject kept across scene
 * loads. Assigning a list to Sync appends its actions to the pending list under a lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Unity.Threading
{
    /// <summary>
    /// Hands actions to the main thread: MainMono runs them in the engine's next Update.
    /// </summary>
    public class UnityThread
    {
        private static readonly UnityThread _instance = new UnityThread();
        private MainMono _mainMono;

        public static UnityThread GetInstance
        {
            get
            {
                return _instance;
            }
        }

        public MainMono MainMono
        {
            get
            {
                if (_mainMono == null)
                {
                    var holder = new GameObject("UnityThread");
                    UnityEngine.Object.DontDestroyOnLoad(holder);
                    _mainMono = holder.AddComponent<MainMono>();
                }
                return _mainMono;
            }
        }

        public List<Action> Sync
        {
            set
            {
                // Sync has only a setter: each assignment appends, never replaces.
                MainMono.Enqueue(value);
            }
        }
    }

    /// <summary>
    /// The main-thread runner that coroutines are started on.
    /// </summary>
    public class MainMono : MonoBehaviour
    {
        private readonly List<Action> _pending = new List<Action>();

        internal void Enqueue(List<Action> actions)
        {
            lock (_pending)
                _pending.AddRange(actions);
        }

        private void Update()
        {
            List<Action> actions;
            lock (_pending)
            {
                // Copying and clearing under the lock, then running outside it, lets an action
                // enqueue more; those wait for the next Update.
                actions = new List<Action>(_pending);
                _pending.Clear();
            }
            foreach (Action action in actions)
                action();
        }
    }
}
