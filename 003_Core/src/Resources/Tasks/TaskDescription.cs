/*
 * Pairs a task type, which picks the facility, with the parameters its task's Configure reads by
 * position.
 */
namespace Core.Resources.Tasks
{
    public class TaskDescription
    {
        public TaskDescription(TaskType type, params object[] parameters)
        {
            Type    = type;
            Parameters = parameters;
        }

        public TaskType Type { get; private set; }
        public object[] Parameters { get; private set; }
    }
}
