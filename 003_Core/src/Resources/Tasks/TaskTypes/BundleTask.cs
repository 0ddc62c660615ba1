/*
 * Task that loads an asset bundle; Configure reads parameters[0] as the bundle path, so at least
 * one parameter is required, and leaves the task Waiting.
 */
using Core.Resources.Tasks.Factory;

namespace Core.Resources.Tasks.TaskTypes
{
    internal class BundleTask : ATask
    {
        private readonly ATaskFactory _factory;

        public BundleTask(ATaskFactory factory)
        {
            _factory = factory;
        }

        public override void Configure(int id, TaskType type, params object[] parameters)
        {
            Description = "Bundle task";

            Type    = type;
            ID      = id;
            Status  = TaskStatus.Waiting;
            Worker  = _factory.Bundle(parameters[0].ToString());
        }

    }
}
