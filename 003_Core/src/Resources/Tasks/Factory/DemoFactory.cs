/*
 * Creates demo workers from two integers; the other worker kinds still throw.
 */
using Core.Resources.Tasks.TaskWorkers;

namespace Core.Resources.Tasks.Factory
{
    public class DemoFactory : ATaskFactory
    {
        public override DemoWorker Demo(int a, int b)
        {
            return new DemoWorker(a, b);
        }
    }
}
