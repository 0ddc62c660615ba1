/*
 * Plays CollapsePlace's video players, picking the player and movie length through GameHost's
 * Video and MovieSeconds. It asserts on the recorded GUI calls, the FSM's state, profile data and
 * audio. It also opens and closes HutFront's zoom zone through clicks. Play sets both statics
 * before loading the level, so the level builds the chosen player, and Dispose restores PlayVideo
 * and 3 seconds. The constructor routes every log message into _log, which tests search for
 * exceptions or given messages. Zone loads HutFront by index and returns the ZoomZone object,
 * which stays valid after it is deactivated.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G15: CollapsePlace's cut-scene players draw their movie with skip and subtitles and tell
    /// their FSM "Done". G13: HutFront's zoom zone opens from its activator, closes on a click
    /// outside, and the zone actions hide it and refresh the captured screen.
    /// </summary>
    public class VideoZoomTests : SceneTest
    {
        /// <summary>
        /// A fresh list per test, since xUnit builds a new instance for each fact.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public VideoZoomTests()
        {
            StartGame();
            // Only the message text is kept, not the stack or log type.
            Application.RegisterLogCallback((text, stack, type) => _log.Add(text));
        }

        // The host's player choice goes back to the level's own, for the tests that come after.
        public override void Dispose()
        {
            GameHost.Video = "PlayVideo";
            GameHost.MovieSeconds = 3f;
            base.Dispose();
        }

        /// <summary>
        /// The statics must be set before Load, or the level would build the previously chosen
        /// player.
        /// </summary>
        private static PlayMakerFSM Play(string video, float seconds)
        {
            GameHost.Video = video;
            GameHost.MovieSeconds = seconds;
            Load("CollapsePlace", 1);
            return GameObject.Find("Video").GetComponent<PlayMakerFSM>();
        }

        private static string[] Drawn()
        {
            // Tests compare these strings with expected strings built in the same format.
            return GUI.Drawn.Select(d => d.ToString()).ToArray();
        }

        // The movie as the 1x1 placeholder fits the screen: a square of its height, centred.
        private static string MovieAt(string name)
        {
            int side = Screen.height;
            // Integer division centres the square: on a 1024x768 screen, side is 768 and x is
            // (1024-768)/2 = 128, giving "at (128, 0, 768, 768)".
            return "DrawTexture \"" + name + "\" at (" + (Screen.width - side) / 2 + ", 0, " + side + ", " + side + ")";
        }

        private static void ClickGui(float x, float y)
        {
            // GUI y runs down from the top and screen y up from the bottom, so y is flipped.
            ClickScreen(new Vector3(x, Screen.height - y, 0f));
        }

        // In its last second the intro fades; Skip leaves the box only and sends "Done" again.
        [Fact]
        public void IntroDrawsMovieSkipAndCursorFadesAndSkipSendsDoneAgain()
        {
            var fsm = Play("PlayVideo", 3f);
            // With the 3-second intro, the FSM already reads Done right after load while the movie
            // is still drawn.
            Assert.Equal("Done", fsm.ActiveStateName);
            Input.SetMousePosition(new Vector3(100f, 200f, 0f));
            Engine.RunFrame();
            int w = Screen.width, h = Screen.height;
            // Expected draw order: a box overhanging every edge by 100 px, the movie, a 40x30 Skip
            // button 60 px from the right and 50 from the bottom, and a 64x64 cursor at the mouse,
            // with 200 flipped to h-200.
            Assert.Equal(new[] { "Box \"\" at (-100, -100, " + (w + 200) + ", " + (h + 200) + ")", MovieAt("intro"),
                "Button \"Skip\" at (" + (w - 60) + ", " + (h - 50) + ", 40, 30)", "DrawTexture \"cursor\" at (100, " + (h - 200) + ", 64, 64)" }, Drawn());
            Engine.RunFrames(95);
            Assert.Equal(1f, GUI.color.a);
            Engine.RunFrames(20);
            // The GUI alpha is still 1 after 95 frames and part-faded 20 frames later.
            Assert.InRange(GUI.color.a, 0.1f, 0.9f);

            // (w-40, h-35) lies inside the Skip rect, which spans w-60 to w-20 and h-50 to h-20.
            ClickGui(w - 40, h - 35);
            Engine.RunFrame();
            // After Skip only the covering box is drawn.
            Assert.Equal(new[] { "Box" }, GUI.Drawn.Select(d => d.kind));
            Assert.Equal("Done", fsm.ActiveStateName);
            Engine.RunFrames(4);
            Assert.Equal("Done again", fsm.ActiveStateName);
        }

        // Gap 2: lines 15 and 403 are clip 1's subtitles.
        [Fact]
        public void CutSceneOfClipOnePlaysItsTrackAndSubtitlesUntilSkipped()
        {
            var fsm = Play("PlayVideoNew", 17f);
            Assert.Equal(1, Services.SaveLoad.CurrentProfile.Hash["clipNo"]);
            Assert.False(Services.HUDCamera.enabled);
            Assert.True(Services.AudioPlayer.Music.mute);
            Assert.Equal("R01", Services.AudioPlayer.Ambient.clip.name);
            int w = Screen.width, h = Screen.height;
            // The subtitle label is drawn last, after the strip and a 64x30 Skip button, so
            // GUI.Drawn.Last() below reads the subtitle.
            Assert.Equal(new[] { "Box \"\" at (-100, -100, " + (w + 200) + ", " + (h + 200) + ")", MovieAt("clip1"),
                "DrawTexture \"strip\" at (0, " + (h - 120) + ", " + w + ", 120)", "Button \"Skip\" at (" + (w - 84) + ", " + (h - 40) + ", 64, 30)",
                "Label \"\" at (0, " + (h - 140) + ", " + w + ", 150)" }, Drawn());

            var subtitles = new List<string>();
            // Cumulative samples at frames 143, 153, 543, 553, 573 and 583 give blank, line one
            // twice, blank twice, then line two.
            foreach (int frames in new[] { 143, 10, 390, 10, 20, 10 })
            {
                Engine.RunFrames(frames);
                subtitles.Add(GUI.Drawn.Last().text);
            }
            Assert.Equal(new[] { "", "Subtitle one", "Subtitle one", "", "", "Subtitle two" }, subtitles);

            // (w-52, h-25) falls inside the Skip rect (w-84 to w-20, h-40 to h-10); the FSM is
            // still Playing at the click and reaches Done 5 frames later.
            ClickGui(w - 52, h - 25);
            Assert.Equal("Playing", fsm.ActiveStateName);
            Engine.RunFrames(5);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.False(Services.AudioPlayer.Music.mute);
        }

        // Gap 1: the first frame moves the quad to the movie's fitted, centred place.
        [Fact]
        public void RenderedVideoShowsOnItsQuadAndEnds()
        {
            NewGame();
            var fsm = Play("PlayRenderVideo", 1f);
            Assert.Equal("render", fsm.renderer.material.mainTexture.name);
            Assert.DoesNotContain(_log, l => l.Contains("Exception"));
            // The offset is divided as integers before becoming a float, so an odd width-height
            // difference rounds down.
            Assert.Equal(new Vector3((Screen.width - Screen.height) / 2, 0f, 0f), fsm.transform.localPosition);
            Engine.RunFrames(45);
            // The one-second movie is still Playing at frame 45 but has left that state by frame
            // 55.
            Assert.Equal("Playing", fsm.ActiveStateName);
            Engine.RunFrames(10);
            Assert.NotEqual("Playing", fsm.ActiveStateName);
        }

        private static GameObject Zone()
        {
            Application.LoadLevel(GameHost.LevelIndex("HutFront"));
            // GameObject.Find sees only active objects, so the zone is fetched before the two
            // frames that leave it inactive.
            GameObject zone = GameObject.Find("ZoomZone");
            Engine.RunFrames(2);
            return zone;
        }

        private static string Sparks()
        {
            // Single fails the test if the main camera holds no SparkHandler FSM or more than one.
            return Camera.main.GetComponents<PlayMakerFSM>().Single(f => f.FsmName == "SparkHandler").ActiveStateName;
        }

        private static void AssertOpen(GameObject zone)
        {
            Assert.True(zone.activeSelf);
            Assert.Equal(new Vector3(0f, 0f, 10f), zone.transform.position);
            Assert.Equal(Vector3.one, zone.transform.localScale);
        }

        [Fact]
        public void ActivatorOpensTheZoneAndAClickOutsideClosesIt()
        {
            GameObject zone = Zone();
            // Saved so closing can be checked to restore the mask that opening sets to 0.
            int layers = Camera.main.cullingMask;
            GameObject activator = GameObject.Find("Activator");
            Assert.False(zone.activeSelf);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(activator.transform.position));
            Engine.RunFrame();
            Assert.Equal(CursorIcon.Active, Services.Cursor.Icon);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrame();
            Assert.Equal(CursorIcon.Arrow, Services.Cursor.Icon);

            Click(activator);
            Assert.True(zone.activeSelf);
            Assert.Equal(0, Camera.main.cullingMask);
            Assert.Equal("Stop", Sparks());
            // 55 frames let the opening finish before its position and scale are checked.
            Engine.RunFrames(55);
            AssertOpen(zone);

            Click(zone);
            // Neither a click on the zone nor one at (0, -300) closes it.
            Click(new Vector3(0f, -300f, 0f));
            Engine.RunFrames(50);
            AssertOpen(zone);

            Click(new Vector3(300f, 150f, 0f));
            Engine.RunFrames(50);
            Assert.False(zone.activeSelf);
            Assert.Equal(Vector3.zero, zone.transform.localScale);
            // A click at (300, 150) closes it: the zone ends inactive with zero scale at (-300,
            // 150, 10), the mask is restored and the sparks are back in Activate.
            Assert.Equal(new Vector3(-300f, 150f, 10f), zone.transform.position);
            Assert.Equal(layers, Camera.main.cullingMask);
            Assert.Equal("Activate", Sparks());

            Click(activator);
            Engine.RunFrames(55);
            AssertOpen(zone);
        }

        [Fact]
        public void ZoneActionsRefreshTheCaptureAndHideTheZone()
        {
            GameObject zone = Zone();
            var actions = GameObject.Find("ZoneActions").GetComponent<PlayMakerFSM>();
            Click(GameObject.Find("Activator"));
            Engine.RunFrames(55);

            Material quad = GameObject.Find("RenderQuad").renderer.material;
            Texture capture = quad.mainTexture;
            Click(GameObject.Find("ZoneActionsRefresh"));
            // Refresh swaps the capture texture but leaves the camera culled and the zone open.
            Assert.NotSame(capture, quad.mainTexture);
            Assert.Equal(0, Camera.main.cullingMask);
            Assert.True(zone.activeSelf);

            Click(GameObject.Find("ZoneActionsHide"));
            Engine.RunFrames(20);
            // The hide passes through Hide for about 20 frames before the FSM returns to Idle with
            // the zone inactive.
            Assert.Equal("Hide", actions.ActiveStateName);
            Engine.RunFrames(20);
            Assert.False(zone.activeSelf);
            Assert.Equal("Idle", actions.ActiveStateName);

            Click(GameObject.Find("ZoneActionsMiss"));
            // Without a zoom zone to act on, the action only logs this message and the FSM stays
            // Idle.
            Assert.Contains("No ZoomZone component!", _log);
            Assert.Equal("Idle", actions.ActiveStateName);
        }
    }
}
