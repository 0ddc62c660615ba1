using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty scene, with HOME in a fresh temporary folder; the working
    /// folder (where the debug overlay writes) is one temporary folder for the whole run.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        private static readonly string WorkFolder = Directory.CreateTempSubdirectory("game-work").FullName;
        protected readonly string Home;

        protected SceneTest()
        {
            Directory.SetCurrentDirectory(WorkFolder);
            Engine.Reset();
            Home = Directory.CreateTempSubdirectory("game-home").FullName;
            Environment.SetEnvironmentVariable("HOME", Home);
        }

        public virtual void Dispose()
        {
            Engine.Reset();
        }

        protected static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            Engine.RunFrame();
            Input.SetKey(key, false);
            Engine.RunFrame();
        }

        protected static void Type(string keys)
        {
            foreach (char c in keys)
                Press((KeyCode)Enum.Parse(typeof(KeyCode), c.ToString().ToUpperInvariant()));
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(Home, name);
            File.WriteAllText(path, text);
            return path;
        }
    }
}
