/*
 * Creates XML workers from a URL and a protocol object; the other worker kinds still throw.
 */
using Core.Resources.Tasks.TaskWorkers;
using Core.Resources.XmlProtocols;

namespace Core.Resources.Tasks.Factory
{
    public class XmlFactory : ATaskFactory
    {
        public override XmlWorker Xml(string url, IProtocol protocol)
        {
            return new XmlWorker(url, protocol);
        }
    }
}
