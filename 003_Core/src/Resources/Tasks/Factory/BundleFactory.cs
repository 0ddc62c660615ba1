/*
 * Creates bundle workers for a file path; the other worker kinds still throw.
 */
using Core.Resources.Tasks.TaskWorkers;

namespace Core.Resources.Tasks.Factory
{
    public class BundleFactory : ATaskFactory
    {
        public override BundleWorker Bundle(string url)
        {
            return new BundleWorker(url);
        }
    }
}
