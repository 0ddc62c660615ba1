/*
 * Lazily created single instance guarded by double-checked locking. Test sends one message through
 * Unity's log, where a registered Debuger records it as a Log entry.
 */
using UnityEngine;

namespace MonoServices
{
    public sealed class ToDelete
    {
        #region Singleton

        private static volatile ToDelete _instance;
        private static readonly object syncRoot = new object();

        private ToDelete()
        {
        }

        public static ToDelete Instance
        {
            get
            {
                // The outer check skips the lock after creation. The inner check stops two racing
                // threads from both constructing.
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new ToDelete();
                    }
                }

                return _instance;
            }
        }

        #endregion

        public void Test()
        {
            Debug.Log("this is a test");
        }
    }
}
