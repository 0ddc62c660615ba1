/*
 * Runs the three Core managers once against the 001_Actions folder and prints their results: a
 * demo task, the Example profile's player names and string 230 of the language file.
 */
using System;
using System.IO;
using Core.Localizator;
using Core.Profiler;
using Core.Resources;
using Core.Resources.Tasks;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Calls the three Core managers: a demo task, a profile and a line of the game's language file.
    /// </summary>
    public static class CoreExample
    {
        public static void Run()
        {
            // This resolves four levels up from the executable's folder; the language file path
            // below builds on it, so it is set first.
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../001_Actions"));

            // The callback reads the task from the event's Data.
            TaskManager.Instance.CreateTask(new TaskDescription(TaskType.Demo, "2", "3"),
                (sender, e) => Console.WriteLine("demo task: " + ((ATask)e.Data).Status + ", 2 + 3 = " + ((ATask)e.Data).DataHolding));

            ProfileManager.Instance.Initialize();
            ProfileManager.Instance.SwitchToProfile("Example");
            Console.WriteLine("profiles: " + string.Join(", ", ProfileManager.Instance.GameConfig.PlayersName));

            LocalizatorManager.Instance.Initialize(Application.dataPath + "/Resources/Language.xml");
            Console.WriteLine("line 230: " + LocalizatorManager.Instance.GetString(230));
        }
    }
}
