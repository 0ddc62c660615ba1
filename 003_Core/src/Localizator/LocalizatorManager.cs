/*
 * Loads id-to-text localization strings from an XML file through a task and serves lookups by id.
 * Initialize queues an Xml task with the path and a LocalizatorProtocol and registers
 * TaskRespondHandle as its callback. On success the handler builds the dictionary, and GetString
 * reads it, answering "error" until then.
 */
using System.Collections.Generic;
using Core.Resources;
using Core.Resources.Tasks;
using Core.Resources.XmlProtocols;

namespace Core.Localizator
{
    public class LocalizatorManager
    {
        private static readonly LocalizatorManager _instance = new LocalizatorManager();
        public static LocalizatorManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Stays null until a successful Xml response arrives; GetString treats null as not yet
        /// loaded.
        /// </summary>
        private Dictionary<int, string> _book = null;
        
        public void Initialize(string path)
        {
            // The task data is the path first, then a LocalizatorProtocol instance.
            object[] data = new object[]{path, new LocalizatorProtocol()};
           TaskManager.Instance.CreateTask(new TaskDescription(TaskType.Xml, data), TaskRespondHandle);
        }
      

        public string GetString(int id)
        {
            // A missing book or unknown id gives the literal "error" rather than throwing, e.g.
            // GetString(5) before loading finishes.
            if (_book == null || !_book.ContainsKey(id))
                return "error";

            return _book[id];
        }
        
        private void TaskRespondHandle(object sender, Common.Observer.ERespond data)
        {
            ATask task = (ATask) data.Data;
            if (task.Status == TaskStatus.Success)
            {
                switch (task.Type)
                {
                    case TaskType.Xml:
                    {
                        var localizator = (LocalizatorProtocol) task.DataHolding;
                        
                        // A fresh dictionary replaces any earlier book, so a repeat load drops old
                        // strings; a duplicate id makes Add throw.
                        _book = new Dictionary<int, string>();
                        foreach (LocalizatorNode node in localizator.Line)
                        {
                            _book.Add(node.ID, node.Value);
                        }
                        
                        break;
                    }
                         
                }
            }
            else
            {
                // On failure the previous book, possibly still null, stays in use.
                UnityEngine.Debug.Log("task failed");
            }
        }
    }
}
