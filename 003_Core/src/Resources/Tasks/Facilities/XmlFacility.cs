/*
 * Supplies XML tasks, each given an XmlFactory that creates the XML reading worker.
 */
using Core.Resources.Tasks.Factory;
using Core.Resources.Tasks.TaskTypes;

namespace Core.Resources.Tasks.Facilities
{
    internal class XmlFacility : ATaskFacility
    {
        protected override ATask CreateTask()
        {
            return new XmlTask(new XmlFactory());
        }
    }
}
