/*
 * Task lifecycle states; LocalizatorManager treats anything but Success as failure.
 */
namespace Core.Resources.Tasks
{
    public enum TaskStatus
    {
        Waiting = 0,
        Running = 1,
        Failed = 2,
        Success = 3
    }
    
}
