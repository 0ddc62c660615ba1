/*
 * Supplies demo tasks, each given a DemoFactory that creates the worker adding two numbers.
 */
using Core.Resources.Tasks.Factory;
using Core.Resources.Tasks.TaskTypes;

namespace Core.Resources.Tasks.Facilities
{
    internal class DemoFacility : ATaskFacility
    {
        protected override ATask CreateTask()
        {
            return new DemoTask(new DemoFactory());
        }
    }
}
