/*
 * A process-wide registry of InvokedByTool callbacks: Register appends one, Tell calls each with
 * the given tool in registration order, and Clean empties the list.
 */
using System.Collections.Generic;

namespace HUD.QuestDevice.InventoryHandle
{
    public sealed class InvokerManager
    {
        private static InvokerManager instance;
        private List<InvokedByTool> _candidates = new List<InvokedByTool>();

        public InvokerManager() { }

        private static object syncRoot = new object();

        public static InvokerManager GetInstance
        {
            get
            {
                // The lock makes the lazy creation happen once, even if threads race on first
                // access.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new InvokerManager();
                    }
                }
                return instance;
            }
        }

        public void Register(InvokedByTool method)
        {
            // Duplicates are kept, so a delegate registered twice is invoked twice per Tell.
            _candidates.Add(method);
        }

        public void Tell(Tool tool)
        {
            // A callback that calls Register or Clean during this loop changes the list
            // mid-enumeration, which makes List throw InvalidOperationException.
            foreach (InvokedByTool method in _candidates)
            {
                method.Invoke(tool);
            }
        }

        public void Clean()
        {
            _candidates.Clear();
        }

    }
}
