/*
 * Task that adds two numbers; parameters 0 and 1 are parsed through ToString, so 3 and "3" both
 * work, while a non-numeric value throws FormatException during Configure.
 */
using System;
using Core.Resources.Tasks.Factory;

namespace Core.Resources.Tasks.TaskTypes
{
    internal class DemoTask : ATask
    {
        private readonly ATaskFactory _factory;

        public DemoTask(ATaskFactory factory)
        {
            _factory = factory;
        }

        public override void Configure(int id,TaskType type, params object[] parameters)
        {
            Description = "Demo task";

            Type    = type;
            ID      = id;
            Status  = TaskStatus.Waiting;
            Worker  = _factory.Demo(Int32.Parse(parameters[0].ToString()), Int32.Parse(parameters[1].ToString()));
        }
    }
}
