/*
 * Drives five mini-games and the charged skip through simulated clicks, drags and frame runs, then
 * checks the scene objects, profile hash, globals and FSM state each move leaves behind. xUnit
 * makes a new instance for every test, so the constructor's StartGame and log hook run before each
 * one and _log only holds that test's output. The disc test reads _log to see which numbers the
 * disc reported, and HudShowsMiniGame checks the HUD before and after a game. The Ended table
 * gives the skip theory one end-state check per game name. Most checks wait a fixed number of
 * frames after a click, so a move's animation has finished before its result is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using L04MG;
using L13MG;
using UnityEngine;
using Xunit;

using Object = UnityEngine.Object;

namespace Tests.Game
{
    /// <summary>
    /// G21-G25: the L01 disc, the L04 lock pick, safe dials and photo scraps and the L07 fuse
    /// panel, played through the engine's input to the event their level's FSM waits for; and the
    /// charged skip (G11) ending the games whose end the code offers, entered from their levels.
    /// </summary>
    public class MiniGames1Tests : SceneTest
    {
        /// <summary>
        /// Collects every message Unity logs during the test; the disc test compares the entries
        /// starting with "num" against the numbers it expects, so a change to that log text breaks
        /// it.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public MiniGames1Tests()
        {
            StartGame();
            // Registered after StartGame, so messages logged while the game starts are not
            // collected, only what the test itself triggers.
            Application.RegisterLogCallback((text, stack, type) => _log.Add(text));
        }

        private static bool HudShowsMiniGame()
        {
            // Both must hold: the HUD panel's collider is off, which is why the disc and note
            // tests can click where it lay, and the skip button exists.
            return !GameObject.Find("__Services/__HUD/panel").collider.enabled && GameObject.Find("__Services/__HUD/skipButton") != null;
        }

        [Fact]
        public void DiscDialsItsFourNumbersInOrder()
        {
            // The first lamp is already off here because the disc's start has put it out.
            var disc = Load<L01_Controller>("Disc");
            // The level's first state: the disc's StartGame puts out the first loupe, the HUD
            // panel's collider goes off and the skip button shows.
            Assert.False(disc.lamps[0].enabled);
            Assert.True(HudShowsMiniGame());
            // One step back from 1 is 20; the reset control turns the disc home again.
            ClickAndWait("Turn -1", 55);
            Assert.Equal("num = 20", _log.Last());
            // 342 is 360 minus 18, so it is one of twenty equal steps of 18 degrees, turned the
            // negative way.
            Assert.Equal(342f, disc.disc.transform.localEulerAngles.z, 2);
            // After Reset the disc reads 1 again, which is why the +5 turns below log 6, 11, 16
            // and then 1.
            Click(GameObject.Find("Reset"));
            Assert.Equal(0f, disc.disc.transform.localEulerAngles.z, 2);
            // A click on the turn button's lower part, where the panel's collider lay.
            Vector3 lowerPart = GameObject.Find("Turn 5").transform.position + new Vector3(0f, -35f, 0f);

            // Each pass turns the disc five numbers: from 1 that gives 6, 11, 16 and 21, which
            // wraps to 1. Each stop puts out lamp i together with its child's renderer.
            for (int i = 0; i < 4; i++)
            {
                Click(lowerPart);
                // During the first turn ESC is blocked and a BlockAllPrefab clone exists. The
                // extra click below lands on that blocker, and the log check at the end proves it
                // turned nothing, since only four +5 turns appear.
                if (i == 0)
                {
                    Assert.True(Global("00Sys_isESCBlocked").Value);
                    Assert.NotNull(GameObject.Find("BlockAllPrefab(Clone)"));
                    Click(lowerPart);
                }
                // The state is read before the 55-frame wait, so even on the fourth pass it is
                // still Play; Won comes only after that turn finishes.
                Assert.Equal("Play", FsmState(disc));
                Engine.RunFrames(55);
                Assert.False(disc.lamps[i].enabled || disc.lamps[i].transform.GetChild(0).renderer.enabled);
            }

            // One "num" line per finished turn: the -1 turn first, then the four +5 turns, with
            // the wrap from 16 to 1 last.
            Assert.Equal(new[] { "num = 20", "num = 6", "num = 11", "num = 16", "num = 1" }, _log.Where(l => l.StartsWith("num")));
            // The win keeps the HUD in mini-game mode but lifts the ESC block and removes the
            // blocker.
            Assert.Equal("Won", FsmState(disc));
            Assert.True(HudShowsMiniGame());
            Assert.False(Global("00Sys_isESCBlocked").Value);
            Assert.Null(GameObject.Find("BlockAllPrefab(Clone)"));
        }

        // What each skipped game shows at its end, as its win would.
        private static readonly Dictionary<string, Func<bool>> Ended = new Dictionary<string, Func<bool>>
        {
            ["LockPick"] = () => ((L04_Controller)Object.FindObjectOfType(typeof(L04_Controller))).tiles.All(t => Mathf.Abs(t.element.transform.localPosition.y - 8.84f) < 0.001f),
            ["PotionPipes"] = () => Object.FindObjectsOfType(typeof(L13_Fragment)).All(f => Mathf.Abs(((L13_Fragment)f).transform.localEulerAngles.z) < 0.001f),
            ["PicturePuzzle"] = () => Global(GameHost.PuzzleVariable).Value && GameObject.Find("PuzzleDone") != null,
            ["GateGears"] = () => Global("gate_game_completed").Value,
            ["SpotDifference"] = () => Global("difference_found").Value && GameObject.Find("Win") != null,
            ["Circuit"] = () => (bool)Services.SaveLoad.CurrentProfile.Hash["L09_isGeneratorOff"] && !GameObject.Find("lamp4").GetComponent<exSprite>().enabled,
            ["KeyPad"] = () => Global("dancing_hall_opened").Value,
            ["KeySafe"] = () => Global("key_safe_completed").Value && GameObject.Find("KeySafe") == null,
            ["ShootingGallery"] = () => Global("tir_game_completed").Value,
            ["PottersWheel"] = () => GameObject.Find("RingA").transform.localEulerAngles.z == 0f,
            ["FifteenSlider"] = () => ((L23_Controller)Object.FindObjectOfType(typeof(L23_Controller))).tiles.All(t => t.transform.localPosition == t.controller.GetPosition(t.initRow, t.initCol))
        };

        // In a new game whose mode the menu's control picked, the skip button takes no click until
        // it has charged; then it ends the game as its win does and the player goes back.
        [Theory]
        [InlineData("EngineerHouse", "LockPick"), InlineData("Hut", "PotionPipes"), InlineData("Funicular", "PicturePuzzle")]
        [InlineData("Fork", "GateGears"), InlineData("Tunnel", "SpotDifference"), InlineData("CollapsePlace", "Circuit")]
        [InlineData("Hall", "KeyPad"), InlineData("Train2", "KeySafe"), InlineData("Fork", "ShootingGallery")]
        [InlineData("Pottery", "PottersWheel"), InlineData("Temple", "FifteenSlider")]
        public void ChargedSkipEndsTheGameAsItsWinDoes(string level, string game)
        {
            // Each InlineData pairs the level the game is entered from with its key into Ended.
            // Fork appears twice because both GateGears and ShootingGallery are entered from it.
            NewGame();
            Enter(level, game);
            // The test takes the first PlayMakerFSM that has a Back state as the game's FSM, so a
            // level where some other FSM also has Back would read the wrong one.
            var fsm = (PlayMakerFSM)Object.FindObjectsOfType(typeof(PlayMakerFSM)).First(f => ((PlayMakerFSM)f).Fsm.GetState("Back") != null);
            // A skip before the button has charged is ignored, so the FSM is still in Play.
            Skip();
            Assert.Equal("Play", fsm.ActiveStateName);
            // 3000 frames is the wait the test allows for the charge; if the charge took longer,
            // the second skip would be ignored too.
            Engine.RunFrames(3000);
            Skip();
            // The charged skip moves the FSM to Won at once, the same state a real win reaches.
            Assert.Equal("Won", fsm.ActiveStateName);
            Assert.True(HudShowsMiniGame());
            // 50 frames let the win's effects finish before Ended checks the game's end picture,
            // such as every lock pin at y 8.84 or every pipe fragment at 0 degrees.
            Engine.RunFrames(50);
            Assert.True(Ended[game]());
            AssertBackIn(level);
        }

        [Fact]
        public void LockPickRaisesThePinsInTheirOrder()
        {
            var pick = Load<L04_Controller>("LockPick");

            // The pins are raised in the order 2, 0, 4, 1, 3. Each click lifts its pin to y 8.84
            // and turns off its collider so it takes no second click, and only the fifth pin
            // brings Won.
            foreach (int pin in new[] { 2, 0, 4, 1, 3 })
            {
                Assert.Equal("Play", FsmState(pick));
                ClickAndWait("Pin " + pin, 60);
                Assert.Equal(8.84f, pick.tiles[pin].element.transform.localPosition.y, 4);
                Assert.False(pick.tiles[pin].collider.enabled);
            }
            Assert.Equal("Won", FsmState(pick));
        }

        [Fact]
        public void SafeDialsOpenOnceTheCodeIsRead()
        {
            var safe = Load<L04Safe_Controller>("SafeDials");
            // The note's lower part, where the HUD panel's collider lay.
            Click(GameObject.Find("Code note").transform.position + new Vector3(0f, -40f, 0f));
            Assert.True((bool)Services.SaveLoad.CurrentProfile.Hash["L04_isCode"]);

            // Dial 0 twice and Dial 1 once keep the game in Play; the fourth click, Dial 1's
            // second, is the one that wins.
            foreach (string dial in new[] { "Dial 0", "Dial 0", "Dial 1" })
            {
                ClickAndWait(dial, 1);
                Assert.Equal("Play", FsmState(safe));
            }
            ClickAndWait("Dial 1", 1);
            Assert.Equal("Won", FsmState(safe));

            // A further turn of dial 1 after the win shows only the first of its four digits, and
            // its Check then fails.
            ClickAndWait("Dial 1", 1);
            Assert.Equal(new[] { true, false, false, false }, safe.elements[1].digits.Select(d => d.renderer.enabled));
            Assert.False(safe.elements[1].Check());
        }

        // The scrap pressed, held while the mouse moves to a world point, and released there.
        private static void Drag(L04_PaperController photo, int scrap, Vector3 to)
        {
            // The move to the scrap, the press and the move away each get their own frames, so the
            // game sees the mouse over the scrap, then the button down, then the drag.
            L04_PaperTile held = photo.RecordParts[scrap];
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(held.transform.position));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(to));
            Engine.RunFrames(2);
            // While a scrap is held, StaticPartFixed is shown and only the held scrap keeps its
            // collider, so no other scrap can be picked up mid-drag. Scraps already placed are
            // null in RecordParts and are skipped.
            Assert.True(photo.StaticPartFixed.activeSelf);
            Assert.All(photo.RecordParts.Where(t => t != null), t => Assert.Equal(t == held, t.collider.enabled));
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
        }

        [Fact]
        public void PhotoScrapsSnapToTheirAnchors()
        {
            var photo = Load<L04_PaperController>("PhotoScraps");

            // (10, 95) is scrap 0's anchor. One extra frame after the release lets the snap
            // finish: the anchor's StaticPart shows, the scrap object is destroyed and the profile
            // records the record as saved with part 0 placed.
            Drag(photo, 0, new Vector3(10f, 95f, 0f));
            Engine.RunFrame();
            Assert.True(photo.StaticPart[0].activeSelf);
            Assert.Null(GameObject.Find("Scrap 0"));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_Saved"]);
            Assert.Equal(1, Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_0"]);
            Assert.Equal("Play", FsmState(photo));

            // Dropping scrap 1 at (100, 100) is enough to bring Won.
            Drag(photo, 1, new Vector3(100f, 100f, 0f));
            Assert.Equal("Won", FsmState(photo));
        }

        [Fact]
        public void FusePanelSortsTheFuses()
        {
            var panel = Load<L07_Controller>("FusePanel");
            // fuse[n] below is wins[n], while panel.fuses is the slot list. The reset check at the
            // end shows that the slots start as wins 2, 3, 0, 1, 4, 5.
            GameObject[] fuse = panel.wins.ToArray();
            Vector3[] start = fuse.Select(f => f.transform.position).ToArray();

            // Four Up moves bring the grabber to y 380, its top stop; a fifth Up leaves it there.
            for (int i = 0; i < 4; i++)
                ClickAndWait("Up", 30);
            Assert.Equal(380f, panel.grabber.transform.localPosition.y, 3);
            ClickAndWait("Up", 30);
            Assert.Equal(380f, panel.grabber.transform.localPosition.y, 3);

            // At the top, Take lifts the fuses in slots 0 and 1, which are wins 2 and 3: they
            // become children of the grabber and their slots empty.
            ClickAndWait("Take", 80);
            Assert.Same(panel.grabber.transform, fuse[2].transform.parent);
            Assert.Same(panel.grabber.transform, fuse[3].transform.parent);
            Assert.Null(panel.fuses[0]);
            Assert.Null(panel.fuses[1]);
            Assert.Equal("Play", FsmState(panel));

            // Two Down moves reach slots 2 and 3. Take there puts down wins 2 and 3 (now
            // unparented) and picks up wins 0 and 1, swapping the pairs.
            ClickAndWait("Down", 30);
            ClickAndWait("Down", 30);
            ClickAndWait("Take", 80);
            Assert.Equal(new[] { null, null, fuse[2], fuse[3], fuse[4], fuse[5] }, panel.fuses);
            Assert.Null(fuse[2].transform.parent);
            Assert.Same(panel.grabber.transform, fuse[0].transform.parent);
            Assert.Same(panel.grabber.transform, fuse[1].transform.parent);

            // Back up at slots 0 and 1, the last Take puts wins 0 and 1 down. With every pair
            // sorted, all fuse renderers go off and the FSM reaches Won.
            ClickAndWait("Up", 30);
            ClickAndWait("Up", 30);
            ClickAndWait("Take", 80);
            Assert.True(fuse.All(f => !f.renderer.enabled));
            Assert.Equal("Won", FsmState(panel));

            // Reset shows the fuses again, returns each one to its starting position and restores
            // the starting slot order.
            Click(GameObject.Find("Reset"));
            Assert.True(fuse.All(f => f.renderer.enabled));
            Assert.Equal(start, fuse.Select(f => f.transform.position));
            Assert.Equal(new[] { fuse[2], fuse[3], fuse[0], fuse[1], fuse[4], fuse[5] }, panel.fuses);
        }

    }
}
