/*
 * Worker that adds its two integers and reports success at once, e.g. 2 and 3 give Data 5; it
 * holds nothing, so Die does nothing.
 */
using Common.Observer;

namespace  Core.Resources.Tasks.TaskWorkers
{
    public class DemoWorker : AWorker
    {
        private readonly int _a;
        private readonly int _b;

        public DemoWorker(int a, int b)
        {
            _a = a;
            _b = b;
        }

        internal override void StartWork()
        {
            Data = _a + _b;
            DispatchEvent(new ERespond("success"));
        }

        internal override void Die()
        {
            
        }
    }
}
