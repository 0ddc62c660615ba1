/*
 * Builds a task in two steps: the subclass creates the concrete task, then it is configured with
 * the given id and the description's type and parameters.
 */
namespace Core.Resources.Tasks.Facilities
{
    internal abstract class ATaskFacility
    {
        public ATask GetTask(int id, TaskDescription description)
        {
            ATask task = CreateTask();
            task.Configure(id, description.Type, description.Parameters);
            return task;
        }

        protected abstract ATask CreateTask();

    }
}
