/*
 * Runs tasks one at a time in the order they are queued. CreateTask picks a facility by task type,
 * and BuildTask queues the configured task and starts it if the queue was empty. When a task
 * reports done, OnEventHandler removes it, calls its callback, disposes it and starts the next
 * waiting one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Resources.Tasks;
using Core.Resources.Tasks.Facilities;
using Common.Observer;

namespace Core.Resources
{
    public class TaskManager : EObject
    {
        private struct TaskHolder
        {
            public ATask Task;
            public ChangedEventHandler CallOnDone;
            public int ID;
        }


        private readonly static TaskManager _instance = new TaskManager();
        public static TaskManager Instance
        {
            get
            {
                return _instance;
            }
        }

        
        private readonly List<TaskHolder> _tasksPool = new List<TaskHolder>();
        public void CreateTask(TaskDescription taskDescription, ChangedEventHandler onDoneCall)
        {
            // A type with no case here creates nothing, and the callback is never called.
            switch (taskDescription.Type)
            {
                case TaskType.Demo:
                    {
                        BuildTask(new DemoFacility(), taskDescription, onDoneCall);
                        break;
                    }

                case TaskType.Bundle:
                    {
                        BuildTask(new BundleFacility(), taskDescription, onDoneCall);
                        break;
                    }
                case TaskType.Xml:
                    {
                        BuildTask(new XmlFacility(), taskDescription, onDoneCall);
                        break;
                    }
            }
        }


        private void BuildTask(ATaskFacility facility, TaskDescription taskDescription, ChangedEventHandler onDoneCall)
        {
            // Ids follow the last queued task, so they grow while the queue is busy and restart at
            // 0 once it empties, e.g. 0, 1, 2, then 0 again.
            int id = _tasksPool.Count == 0 ? 0 : _tasksPool[_tasksPool.Count - 1].Task.ID + 1;
            _tasksPool.Add(new TaskHolder 
            {
                Task        = facility.GetTask(id, taskDescription),
                CallOnDone  = onDoneCall,
                ID          = id
            });

            // Id 0 means the queue was empty, so nothing is running and this task must start
            // itself.
            if (id == 0)
                RunNextTask();
        }

        private void RunNextTask()
        {
            // The head may already run: a task a callback queues into the emptied queue starts at once.
            if (_tasksPool.Count == 0 || _tasksPool[0].Task.Status != TaskStatus.Waiting)
                return;

            ATask task = _tasksPool.First().Task;

            task.AddEventListener(OnEventHandler);            
            task.Run();
        }
        
        public override void OnEventHandler(object sender, ERespond e)
        {
            ATask       task        = (ATask)sender;
            // The callback is taken from the head before removal shifts the list; the finished
            // task is the head because only the head is started.
            TaskHolder  holder      = _tasksPool[0];


            foreach (TaskHolder item in _tasksPool.Where(item => item.ID == task.ID))
            {
                _tasksPool.Remove(item);
                // Stopping after the first removal avoids continuing an enumeration over a list
                // that has just changed, which would throw.
                break;
            }


            // The callback runs before Dispose so it can still read the task's DataHolding.
            holder.CallOnDone(this, new ERespond("task done", task));

            task.Dispose();
            
            RunNextTask();
        }

        public override string ToString()
        {
            return "--> Task Manager: ";
        }
    }
}
