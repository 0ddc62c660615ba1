/*
 * Tests a MonoService overlay through the scene harness: each test starts it with one frame, then
 * drives keys, scroll, mouse and log calls frame by frame and checks what GUI drew and what the
 * debug folder's files gained. A file's length read before an action lets an assertion see only
 * text added afterwards, since the working folder lasts the whole run.
 */
using System.IO;
using System.Linq;
using MonoServices;
using UnityEngine;
using Xunit;

namespace Tests.MonoServices
{
    public class MonoServiceTests : SceneTest
    {
        /// <summary>
        /// A bare subclass with an empty GUICall, so only the base class's drawing is under test.
        /// </summary>
        private class Overlay : MonoService
        {
            protected override void GUICall()
            {
            }
        }

        /// <summary>
        /// Empty text when the file is not there yet, so a length read before the first write is 0.
        /// </summary>
        private static string DebugFile(string name)
        {
            string path = Path.Combine("Debug(for_ELBENO)", name);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        private static string[] Shown()
        {
            return GUI.Drawn.Select(d => d.text).ToArray();
        }

        /// <summary>
        /// One frame lets the component start before a test logs or types.
        /// </summary>
        private static Overlay StartOverlay()
        {
            var overlay = new GameObject("Overlay").AddComponent<Overlay>();
            Engine.RunFrame();
            return overlay;
        }

        [Fact]
        public void TypingDShowsCapturedLinesAndTheWheelScrollsThem()
        {
            StartOverlay();
            Debug.Log("first line");
            Debug.Log("second line");
            Engine.RunFrame();
            // Captured lines stay hidden until "d" is typed.
            Assert.DoesNotContain(Shown(), t => t.Contains("first line"));

            Type("d");
            Assert.StartsWith("first line", Shown()[0]);

            // Scroll -1 for one frame, then 0: the first line leaves the top row to "......." with
            // the second line under it.
            Input.SetScroll(-1);
            Engine.RunFrame();
            Input.SetScroll(0);
            Engine.RunFrame();
            Assert.Equal(".......", Shown()[0]);
            Assert.StartsWith("second line", Shown()[1]);
        }

        [Fact]
        public void AnErrorFixesTheOverlayOpenAndGoesToTheErrorFile()
        {
            StartOverlay();
            int before = DebugFile("ERROR.txt").Length;

            Debug.LogError("broken pipe");
            Engine.RunFrame();

            Assert.StartsWith("broken pipe", Shown()[0]);
            // Substring(before) keeps only what this error appended.
            Assert.Contains("broken pipe", DebugFile("ERROR.txt").Substring(before));
        }

        [Fact]
        public void ClicksOnCollidersAreLoggedUntilDebugIsSwitchedOff()
        {
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>().orthographic = true;
            camera.transform.position = new Vector3(0, 0, -10);
            var child = new GameObject("Child");
            child.transform.parent = new GameObject("Parent").transform;
            child.AddComponent<BoxCollider>();
            var overlay = StartOverlay();
            int before = DebugFile("LOG.txt").Length;

            // The orthographic camera at z -10 looks along z, so the screen centre hits the
            // collider at the origin, logged by its hierarchy path.
            Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
            Assert.Contains("MOUSE DOWN: Parent/Child", DebugFile("LOG.txt").Substring(before));

            // With DebugON false, neither a log line nor a click adds to LOG.txt.
            overlay.DebugON = false;
            int after = DebugFile("LOG.txt").Length;
            Debug.Log("not written");
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.Equal(after, DebugFile("LOG.txt").Length);
        }

        [Fact]
        public void TypingAuthorShowsTheAuthorBoxOnlyWithoutOtherKeysBetween()
        {
            StartOverlay();

            // The stray "x" breaks the word, so nothing is drawn; typed straight, exactly one item
            // shows.
            Type("autxhor");
            Assert.Empty(Shown());

            Type("author");
            Assert.Single(Shown());
        }
    }
}
