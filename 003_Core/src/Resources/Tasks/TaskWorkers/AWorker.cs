/*
 * Base for workers that do a task's job: StartWork begins it, Data is set before a success event,
 * and Die releases what the worker holds.
 */
using System;
using Common.Observer;

namespace  Core.Resources.Tasks.TaskWorkers
{
    public abstract class AWorker : EObject
    {
        public object Data { get; protected set; }

        internal abstract void StartWork();
        internal abstract void Die();
        
        public override void OnEventHandler(object sender, ERespond e)
        {
            throw new NotImplementedException();
        }
    }
}
