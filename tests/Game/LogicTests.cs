/*
 * These tests load a scene through the SceneTest helpers and drive it with simulated clicks, key
 * presses and frame runs. Each test then reads the state of logic nodes it finds by hierarchy
 * path, along with the side effects those nodes leave on sprites, renderers, colliders, the cursor
 * and the profile's flag hash. Node, States and Hover are the lookups shared by every test, and
 * each test loads its scene before using them.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static ActionState;

namespace Tests.Game
{
    /// <summary>
    /// G19: scene behaviour trees run from their root and the click helpers answer clicks, in
    /// Quarter (the job's Sequence, taken through a click) and Pottery (a tree per rule).
    /// </summary>
    public class LogicTests : SceneTest
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so StartGame runs before each test and no
        /// test starts in another's scene.
        /// </summary>
        public LogicTests()
        {
            StartGame();
        }

        /// <summary>
        /// GameObject.Find takes a path such as "Logic/Click"; when nothing matches it returns
        /// null, and the GetComponent call then fails the test with a NullReferenceException.
        /// </summary>
        private static T Node<T>(string path) where T : Component
        {
            return GameObject.Find(path).GetComponent<T>();
        }

        /// <summary>
        /// Paths are joined as tree + "/" + node, so States("Logic", "Wait", "Click") reads
        /// Logic/Wait and then Logic/Click, in argument order, which is why the arrays can be
        /// compared position by position.
        /// </summary>
        private static ActionState[] States(string tree, params string[] nodes)
        {
            return nodes.Select(n => Node<LogicAction>(tree + "/" + n).state).ToArray();
        }

        /// <summary>
        /// The mouse is placed at the target's screen point as seen by the main camera, and one
        /// frame runs so the cursor can react before the caller checks it.
        /// </summary>
        private static void Hover(GameObject target)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position));
            Engine.RunFrame();
        }

        [Fact]
        public void ClickedSequenceHidesRingsDestroysAndSetsTheFlag()
        {
            Load("Quarter", 1);
            GameObject button = GameObject.Find("Button");
            BoxCollider box = button.GetComponent<BoxCollider>();
            // The first click starts the Wait node and leaves Click inactive, and the button's
            // collider is shrunk to zero size while the wait runs.
            Click(button);
            Assert.Equal(new[] { Running, Inactive }, States("Logic", "Wait", "Click"));
            Assert.Equal(Vector3.zero, box.size);
            Engine.RunFrames(25);
            // After the 25 frames the wait has to be over, because hovering the button must show
            // the active cursor icon again.
            Hover(button);
            Assert.Equal(CursorIcon.Active, Services.Cursor.Icon);
            Click(button);
            Assert.Equal(Complete, Node<ClickDetection>("Logic/Click").state);
            // The collider size is still zero after the second click completes the detection node.
            Assert.Equal(Vector3.zero, box.size);

            Engine.RunFrames(10);
            exSprite sprite = button.GetComponent<exSprite>();
            // The sprite must be fully transparent, with both the sprite and the renderer turned
            // off.
            Assert.Equal((0f, false, false), (sprite.color.a, sprite.enabled, button.renderer.enabled));
            Assert.Equal(1, Node<Bell>("Bell").Pings);
            Assert.Null(GameObject.Find("Box"));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["L01.door"]);
            Assert.All(GameObject.Find("Logic").GetComponentsInChildren<LogicAction>(), a => Assert.Equal(Complete, a.state));
        }

        // From a new game, Quarter's tree finished by the click: after the popup strip's trip to the
        // menu and Play it is still done (a click rings nothing) and the Button it hid stays hidden.
        [Fact]
        public void FinishedTreeAndTheButtonItHidAreKeptAfterATrip()
        {
            NewGame();
            // NewGame resets the profile, so the flag and the node states checked after the trip
            // can only come from this run's click.
            Load("Quarter", 30);
            Click(GameObject.Find("Button"));
            Engine.RunFrames(10);

            MenuTrip();
            Assert.Equal("Quarter", Application.loadedLevelName);
            GameObject button = GameObject.Find("Button");
            Click(button);
            Engine.RunFrames(10);
            Assert.Equal(0, Node<Bell>("Bell").Pings);
            // The Button found after the trip belongs to the reloaded scene, yet its renderer is
            // off, so the hidden state was restored rather than rebuilt.
            Assert.False(button.renderer.enabled);
            Assert.All(GameObject.Find("Logic").GetComponentsInChildren<LogicAction>(), a => Assert.Equal(Complete, a.state));
        }

        // Mine's four click trees, one finished by a find, each come back in their own state after
        // a trip: each node is saved under its own id.
        [Fact]
        public void EachTreeOfALevelKeepsItsOwnStateAfterATrip()
        {
            NewGame();
            Load("Mine", 60);
            ClickAndWait("Cup", 60);
            MenuTrip();
            // GetComponents returns the four detection nodes in component order on the one Logic
            // object, and the expected array follows that order.
            Assert.Equal(new[] { Complete, Running, Running, Running }, Node<Transform>("Location/Logic").GetComponents<ClickDetection>().Select(c => c.state));
        }

        [Fact]
        public void SelectorTakesTheKeyReleasedWithItsModifier()
        {
            Load("Pottery", 1);
            Press(KeyCode.B);
            // B pressed without its modifier leaves the selector and both children running.
            Assert.Equal(new[] { Running, Running, Running }, States("Keys", "Selector", "A", "B"));

            Input.SetKey(KeyCode.LeftControl, true);
            Press(KeyCode.B);
            // Two frames let the selector see that B completed; A, the branch not taken, drops to
            // inactive.
            Engine.RunFrames(2);
            Assert.Equal(new[] { Complete, Inactive, Complete }, States("Keys", "Selector", "A", "B"));
        }

        [Fact]
        public void ParallelWaitsForLoopAndDelayOrFailsWithItsFlagAndFailureLoopForTheFade()
        {
            Load("Pottery", 1);
            Engine.RunFrames(8);
            // After eight frames the loop has finished but the parallel is still waiting on its
            // delay, while the gate's parallel has already failed along with its Door child.
            Assert.Equal(new[] { Complete, Running }, States("Loops", "Loop", "Parallel"));
            Assert.Equal(new[] { ActionState.Failure, ActionState.Failure, Running }, States("Gate", "Parallel", "Door", "Wait"));
            Engine.RunFrames(4);
            Assert.Equal(new[] { Complete, Complete }, States("Loops", "Wait", "Parallel"));
            // The gong has to ring exactly three times by the time the loop and the wait have both
            // completed.
            Assert.Equal(3, Node<Bell>("Gong").Pings);

            Engine.RunFrames(85);
            // The failure loop stays running for as long as the camera fade is incomplete, and it
            // completes together with the fade.
            Assert.Equal((false, Running), (CameraFade.isComplete, Node<FailureLoop>("Ready/FailureLoop").state));
            Engine.RunFrames(10);
            Assert.Equal((true, Complete), (CameraFade.isComplete, Node<FailureLoop>("Ready/FailureLoop").state));
        }

        [Fact]
        public void TimedLeavesFadeAnimateActivateAndDarkenTheScreen()
        {
            Load("Pottery", 1);
            // The chest lid has to exist at load, before any timed leaf acts on it.
            Assert.NotNull(GameObject.Find("Chest/Lid"));
            Engine.RunFrames(19);
            Assert.Equal(new[] { Running, Running }, States("Leaves", "Animate", "Sprite"));
            Engine.RunFrames(6);
            Assert.Equal(new[] { Complete, Complete }, States("Leaves", "Animate", "Sprite"));
            // Alpha in 0.4 to 0.6 means the fade is about halfway done once the Animate and Sprite
            // leaves finish.
            Assert.InRange(Node<exSprite>("Glass").color.a, 0.4f, 0.6f);
            Assert.InRange(Node<Renderer>("Smoke").material.color.a, 0.4f, 0.6f);

            Engine.RunFrames(30);
            Assert.Equal(Complete, Node<Parallel>("Leaves/Parallel").state);
            Assert.Equal(1f, Node<exSprite>("Glass").color.a);
            Assert.Equal((0f, false), (Node<Renderer>("Smoke").material.color.a, Node<Renderer>("Smoke").enabled));
            // A Blackout prefab instance has to exist by now, and its material must be opaque
            // black.
            Assert.Equal(new Color(0f, 0f, 0f, 1f), Node<Renderer>("Blackout(Clone)").material.color);
        }

        [Fact]
        public void NoteFadesOnAKeyAndRockCollapsesOnlyOnceEnabled()
        {
            Load("Pottery", 1);
            Press(KeyCode.Space);
            Engine.RunFrames(10);
            // Ten frames after Space, the note line's alpha must be part way through its fade.
            Assert.InRange(Node<exSprite>("Note/Line").color.a, 0.3f, 0.7f);
            Engine.RunFrames(15);
            Assert.Null(GameObject.Find("Note"));

            GameObject rock = GameObject.Find("Rock");
            Click(rock);
            // Unity's bool conversion of an object is false once it is destroyed, so this shows
            // the first click left the rock alone.
            Assert.True(rock);
            Press(KeyCode.E);
            Engine.RunFrames(2);
            Click(rock);
            // Once E has enabled it, the same click destroys the rock.
            Assert.False(rock);
        }

        [Fact]
        public void ItemRestingOnThePlaceIsTakenByAClickThatLightsTheLamp()
        {
            Load("Pottery", 1);
            Click(GameObject.Find("Shelf"));
            // The click on the shelf takes the vase off it at once.
            Assert.Null(GameObject.Find("Vase"));
            Renderer lamp = Node<Renderer>("Lamp");
            Engine.RunFrames(50);
            // The lamp is about half lit 50 frames after the click and fully lit 55 frames later.
            Assert.InRange(lamp.material.color.a, 0.4f, 0.6f);
            Engine.RunFrames(55);
            Assert.Equal(1f, lamp.material.color.a);
        }
    }
}
