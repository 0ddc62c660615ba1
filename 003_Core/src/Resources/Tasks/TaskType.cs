/*
 * Kinds of task; LocalizatorManager's Initialize requests the Xml kind.
 */
namespace Core.Resources.Tasks
{
    public enum TaskType
    {
        Xml = 0,
        Bundle = 1,
        Demo = 2
    }
}
