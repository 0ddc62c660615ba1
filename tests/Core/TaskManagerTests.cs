/*
 * Sends task descriptions to the task manager and collects each finished task through the
 * completion callback. Demo and Xml tasks finish inside CreateTask, so their results are checked
 * at once. Bundle tasks finish only when engine frames run, and tasks queued behind them wait too,
 * then complete in queue order.
 */
using System.Collections.Generic;
using System.IO;
using Common.Observer;
using Core.Resources;
using Core.Resources.Tasks;
using Core.Resources.XmlProtocols;
using UnityEngine;
using Xunit;

namespace Tests.Core
{
    public class TaskManagerTests : SceneTest
    {
        /// <summary>
        /// Finished tasks, appended by the callback, so indexes follow completion order.
        /// </summary>
        private readonly List<ATask> _done = new List<ATask>();

        private void Queue(TaskType type, params object[] parameters)
        {
            TaskManager.Instance.CreateTask(new TaskDescription(type, parameters), (sender, e) => _done.Add((ATask)e.Data));
        }

        [Fact]
        public void DemoTaskAddsItsNumbers()
        {
            Queue(TaskType.Demo, "2", "3");

            Assert.Single(_done);
            Assert.Equal(TaskStatus.Success, _done[0].Status);
            // DataHolding holds 5, the sum of the string parameters "2" and "3".
            Assert.Equal(5, _done[0].DataHolding);
        }

        [Fact]
        public void XmlTaskFillsRoomProtocol()
        {
            string path = WriteFile("room.xml",
                "<Room><Broom count=\"3\" recoveryTime=\"60\"/><Tables><Table><Coords x=\"4\" y=\"7\"/></Table></Tables></Room>");

            Queue(TaskType.Xml, path, new RoomProtocol());
            // A path with no file still completes, with status Failed.
            Queue(TaskType.Xml, Path.Combine(Home, "missing.xml"), new RoomProtocol());

            var room = (RoomProtocol)_done[0].DataHolding;
            Assert.Equal(3, room.Broom.Count);
            Assert.Equal(60, room.Broom.RecoveryTime);
            Assert.Equal(4, room.Table[0].Coords.X);
            Assert.Equal(7, room.Table[0].Coords.Y);
            Assert.Equal(TaskStatus.Failed, _done[1].Status);
        }

        [Fact]
        public void BundleTaskLoadsOnTheMainThreadAndHoldsTheQueue()
        {
            string path = WriteFile("furniture.bundle", "table\nchair_upgrade1\n");

            Queue(TaskType.Bundle, path);
            Queue(TaskType.Demo, "1", "1");
            Queue(TaskType.Bundle, Path.Combine(Home, "missing.bundle"));
            // Nothing has finished yet, because the pending bundle holds the queue and the Demo
            // task waits behind it.
            Assert.Empty(_done);

            Engine.RunFrames(3);

            Assert.Equal(3, _done.Count);
            Assert.Equal(TaskStatus.Success, _done[0].Status);
            // The held object is named chair_upgrade1, the second line of the bundle file.
            Assert.Equal("chair_upgrade1", ((Object)_done[0].DataHolding).name);
            Assert.Equal(TaskType.Demo, _done[1].Type);
            Assert.Equal(TaskStatus.Failed, _done[2].Status);

            // A callback chaining the next task into the emptied queue: it runs and finishes once.
            var exceptions = Exceptions();
            // This Demo task's callback does not add to _done. It queues a Bundle task while
            // completion runs on the just-emptied queue, so the count of 4 comes from the chained
            // bundle alone.
            TaskManager.Instance.CreateTask(new TaskDescription(TaskType.Demo, "1", "1"), (sender, e) => Queue(TaskType.Bundle, path));
            Engine.RunFrames(3);
            Assert.Equal(4, _done.Count);
            Assert.Empty(exceptions);
        }
    }
}
