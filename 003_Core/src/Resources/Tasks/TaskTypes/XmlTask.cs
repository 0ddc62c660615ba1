/*
 * Task that reads an XML document. parameters[0] is the URL, and parameters[1] must be an
 * IProtocol instance whose runtime type decides how the document is deserialized; anything else
 * fails the cast during Configure.
 */
using Core.Resources.XmlProtocols;
using Core.Resources.Tasks.Factory;

namespace Core.Resources.Tasks.TaskTypes
{
    internal class XmlTask : ATask
    {
        private readonly ATaskFactory _factory;

        public XmlTask(ATaskFactory factory)
        {
            _factory = factory;
        }

        public override void Configure(int id, TaskType type, params object[] parameters)
        {
            Description = "Xml task";

            Type    = type;
            ID      = id;
            Status  = TaskStatus.Waiting;
            Worker  = _factory.Xml(parameters[0].ToString(),(IProtocol)parameters[1]);
        }       
    }
}
