/*
 * Checks that text in the Fork and BridgeEdge levels reaches the screen: labels, buttons and text
 * meshes get their strings, and text-button labels change colour with the mouse. It also checks
 * how the dialog, message boxes, plaque, balloon and lips behave over time. Each test loads a
 * level and then drives the simulated engine through SceneTest's Engine, Input and Click helpers.
 * It then asserts on component state or on GUI.Drawn, the record of immediate-mode GUI calls made
 * that frame. Find and Boxes read components by object name and gather the text of every live
 * MessageBox.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G18: Fork's labels, text buttons and text meshes show their lines from the language files.
    /// G14: BridgeEdge's subtitled dialog, message boxes, plaque, speech balloon and lip frames.
    /// </summary>
    public class TextsTests : SceneTest
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test starts from a freshly started
        /// game.
        /// </summary>
        public TextsTests()
        {
            StartGame();
        }

        private static T Find<T>(string name) where T : Component
        {
            // GameObject.Find gives null when no active object has the name, so a wrong name fails
            // the test here with a null reference.
            return GameObject.Find(name).GetComponent<T>();
        }

        private static string[] Boxes()
        {
            // Takes the first TextMesh under each MessageBox; order follows FindObjectsOfType, so
            // callers only compare single-element results or emptiness.
            return Object.FindObjectsOfType(typeof(MessageBox)).Select(b => ((MessageBox)b).GetComponentInChildren<TextMesh>().text).ToArray();
        }

        [Fact]
        public void LabelsAndTextMeshesShowTheirLines()
        {
            Load("Fork", 1);

            Transform text = GameObject.Find("Label").transform.Find("Label_text");
            Assert.Equal("Skip", text.GetComponent<TextMesh>().text);
            Assert.Equal(new Vector3(5f, 6f, -1f), text.localPosition);
            // An empty label gets no text child at all, not an empty one.
            Assert.Equal(0, GameObject.Find("EmptyLabel").transform.childCount);
            // The same line is expected three ways: one word per CRLF-terminated line here,
            // wrapped after the 19 characters of "A label line longer" next, and left whole in the
            // third.
            Assert.Equal("A label\r\nline\r\nlonger\r\nthan\r\ntwenty\r\n", Find<SpriteText>("TextLabel").Text);
            Assert.Equal("A label line longer\r\nthan twenty\r\n", Find<exSpriteFont>("SetTextLabel").text);
            Assert.Equal("A label line longer than twenty", Find<exSpriteFont>("SetTextLabelWhole").text);
            Assert.Equal("First message", Find<exSpriteFont>("ExSpriteFontLocalized").text);
            Assert.Equal("Dialog line", Find<TextMesh>("TextMeshValue").text);
            // A value with no line in the language files is expected to show the literal "error".
            Assert.Equal("error", Find<TextMesh>("TextMeshValueMissing").text);
            Assert.Equal("Skip", Find<UIRadioBtn>("TextRadioBtn").spriteText.Text);
        }

        [Fact]
        public void TextButtonColoursFollowTheMouseAndGreyWhenDisabled()
        {
            Load("Fork", 1);
            UIButton button = Find<UIButton>("TextButton");
            SpriteText label = button.spriteText;
            Assert.Equal("Skip", label.Text);
            Assert.Equal(Color.white, label.color);

            Input.SetMousePosition(Camera.main.WorldToScreenPoint(button.transform.position));
            // Hover is expected after two frames, while the pressed red below takes only one.
            Engine.RunFrames(2);
            Assert.Equal(Color.yellow, label.color);
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.Equal(Color.red, label.color);
            Input.SetMouseButton(0, false);
            Engine.RunFrames(2);
            Assert.Equal(Color.yellow, label.color);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrames(2);
            Assert.Equal(Color.white, label.color);

            // The disabled button is grey with no input at all.
            Assert.Equal(Color.gray, Find<UIButton>("DisabledTextButton").spriteText.color);

            UIRadioBtn radio = Find<UIRadioBtn>("TextRadioBtn");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(radio.transform.position));
            Engine.RunFrame();
            // A single frame of hover is enough for the radio button's label.
            Assert.Equal(Color.yellow, radio.spriteText.color);
        }

        [Fact]
        public void DialogShowsItsSubtitleUntilSkippedThenEnds()
        {
            Load("BridgeEdge", 1);
            PlayMakerFSM fsm = Find<PlayMakerFSM>("Dialog");
            // The HUD camera stays off for the whole dialog and is expected back on only once the
            // FSM reaches Done.
            Assert.False(Services.HUDCamera.enabled);
            // Single also proves the skip button is the only Button drawn.
            GUI.Drawing skip = GUI.Drawn.Single(d => d.kind == "Button");
            Assert.Equal("Skip", skip.text);

            Engine.RunFrames(25);
            Assert.Contains(GUI.Drawn, d => d.kind == "Label" && d.text == "Dialog line");

            // GUI rects count y from the top and screen points from the bottom, so y is flipped;
            // the point lands 5 px inside the button's top-left corner.
            ClickScreen(new Vector3(skip.rect.x + 5f, Screen.height - skip.rect.y - 5f));
            Engine.RunFrames(25);
            // After skipping, the label is drawn empty while the FSM is still in Talk; Done comes
            // 25 frames later.
            Assert.Contains(GUI.Drawn, d => d.kind == "Label" && d.text == "");
            Assert.Equal("Talk", fsm.ActiveStateName);

            Engine.RunFrames(25);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.True(Services.HUDCamera.enabled);
        }

        // The FSM's box; a leaf's box replaces it, one for a missing line is not made; a box closes
        // on its own after 5 s, or on a key only once 2 s have passed.
        [Fact]
        public void MessageBoxesShowOneAtATimeAndClose()
        {
            Load("BridgeEdge", 1);
            // The box the FSM opens on load keeps a trailing CRLF.
            Assert.Equal(new[] { "Dialog line\r\n" }, Boxes());

            Press(KeyCode.M);
            Engine.RunFrames(4);
            Assert.Equal(new[] { "First message" }, Boxes());
            // The box is still there 244 frames after the key and gone by 284.
            Engine.RunFrames(240);
            Assert.Single(Boxes());
            Engine.RunFrames(40);
            Assert.Empty(Boxes());

            // Reloaded with a different second argument, the level's box is tested against Space:
            // the press after 30 frames leaves it, the press 60 frames later closes it.
            Load("BridgeEdge", 50);
            Press(KeyCode.Space);
            Engine.RunFrames(30);
            Assert.Single(Boxes());
            Engine.RunFrames(30);
            Press(KeyCode.Space);
            Engine.RunFrames(30);
            Assert.Empty(Boxes());
        }

        // Gap 2: the plaque of a level loaded again gets the text too.
        [Fact]
        public void PlaqueShowsItsTextAndHidesOnClickAlsoAfterAReload()
        {
            Load("BridgeEdge", 1);
            Animation clips = Find<Animation>("Plaque");
            Engine.RunFrame();
            // One frame after load the opening clip has already advanced.
            Assert.True(clips["msgPlashes"].time > 0f);
            Assert.Equal("Plaque text\r\n", GameObject.Find("Plaque").GetComponentInChildren<TextMesh>().text);

            Click(GameObject.Find("Plaque"));
            Assert.True(clips["msgPlashes1"].time > 0f);
            Assert.True(clips.isPlaying);

            // Reloading the same level must fill the plaque's text again.
            Load("BridgeEdge", 1);
            Assert.Equal("Plaque text\r\n", GameObject.Find("Plaque").GetComponentInChildren<TextMesh>().text);
        }

        // The balloon appears with the level and a click shows each next line, the last closing
        // it; a second quick click, while the line changes, is not taken (taken, it left the text
        // faded). The lips show one frame at a time, a click stops them and the next starts them.
        [Fact]
        public void BalloonStepsThroughItsLinesAndLipsShowOneFrameAtATime()
        {
            Load("BridgeEdge", 1);
            GameObject balloon = GameObject.Find("Balloon");
            TextMesh text = balloon.GetComponentInChildren<TextMesh>();
            // Sixty frames let both the balloon and its text reach full opacity.
            Engine.RunFrames(60);
            Assert.Equal(1f, balloon.renderer.material.color.a);
            Assert.Equal(1f, text.renderer.material.color.a);
            Assert.Equal("First message", text.text);
            // Click and ClickAndWait run back to back, so the second click falls while the line
            // changes and is dropped: the text is the second line, not the third.
            Click(balloon);
            ClickAndWait(balloon, 30);
            Assert.Equal("Second message", text.text);
            Assert.Equal(1f, text.renderer.material.color.a);
            // Three more spaced clicks step past the remaining lines, and the last closes the
            // balloon, leaving both alphas at 0.
            for (int i = 0; i < 3; i++)
                ClickAndWait(balloon, 70);
            Assert.Equal(0f, text.renderer.material.color.a);
            Assert.Equal(0f, balloon.renderer.material.color.a);

            Lipsing lips = Find<Lipsing>("Lips");
            for (int i = 0; i < 50; i++)
            {
                Engine.RunFrame();
                // Checked on every frame, so two frames shown together even briefly fails.
                Assert.True(lips.frames.Count(f => f.enabled) <= 1);
            }
            Click(lips.gameObject);
            // The frame pattern captured after the stopping click must stay the same for 50
            // frames.
            bool[] shown = lips.frames.Select(f => f.enabled).ToArray();
            Engine.RunFrames(50);
            Assert.Equal(shown, lips.frames.Select(f => f.enabled).ToArray());
            Click(lips.gameObject);
            Engine.RunFrames(50);
            // The second click restarts the lips.
            Assert.True(lips.play);
        }
    }
}
