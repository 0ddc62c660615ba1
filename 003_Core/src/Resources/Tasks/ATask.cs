/*
 * Base for queued tasks wrapping a worker. Configure, written per task type, sets the id, type and
 * worker and leaves the status Waiting. Run marks the task Running and starts the worker, whose
 * reply sets Success with the worker's Data, or Failed, before a done event is dispatched.
 */
using System;
using Common.Observer;
using Core.Resources.Tasks.TaskWorkers;

namespace Core.Resources.Tasks
{
    public abstract class ATask : EObject
    {
        public string Description { get; protected set; }
        public int ID { get; protected set; }
        public TaskType      Type { get; protected set; }
        public TaskStatus    Status { get; protected set; }
        public object  DataHolding { get; private set; }

        protected AWorker Worker;


        public abstract void Configure(int id, TaskType type, params object[] parameters);

        
        public virtual void Dispose()
        {
            Worker.Die();
        }

        public virtual void Run()
        {
            Status = TaskStatus.Running;
            Worker.AddEventListener(OnEventHandler);
            Worker.StartWork();
        }

        public override void OnEventHandler(object sender, ERespond e)
        {
            ((EObject)sender).RemoveEventListener(OnEventHandler);
            // Every event type but success counts as failure; the listener was removed just above,
            // so only the first reply is handled.
            switch (e.Type)
            {
                case "success":
                    {
                        Status  = TaskStatus.Success;
                        DataHolding = ((AWorker)sender).Data;
                        break;
                    }

                default:
                    {
                        Status = TaskStatus.Failed;
                        break;
                    }
            }
            DispatchEvent(new ERespond("done"));
        }        
    }
}
