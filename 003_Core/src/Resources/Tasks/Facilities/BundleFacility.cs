/*
 * Supplies bundle tasks, each given a BundleFactory that creates its asset bundle worker.
 */
using Core.Resources.Tasks.Factory;
using Core.Resources.Tasks.TaskTypes;

namespace Core.Resources.Tasks.Facilities
{
    internal class BundleFacility : ATaskFacility
    {
        protected override ATask CreateTask()
        {
            return new BundleTask(new BundleFactory());
        }
    }
}
