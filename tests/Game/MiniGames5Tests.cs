/*
 * Plays the L31 ball, the L32 piston, the picture puzzle, the packing box and the gate gears by
 * button presses, drags, grid clicks and a key press. It then checks positions, profile hash
 * entries, globals and FSM state. The last two games are entered from the Fork level, and each of
 * those tests ends by checking that the player is back there. Hash reads the current profile's
 * hash, where the puzzle and gear tests find strings stored under keys built from the current
 * level's name.
 */
using System.Collections;
using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G40-G44: the L31 ball and tiles, the L32 piston and crystals, the picture puzzle, the packing
    /// box and the gate gears, each played from its scene to its win.
    /// </summary>
    public class MiniGames5Tests : SceneTest
    {
        public MiniGames5Tests()
        {
            StartGame();
        }

        private static Hashtable Hash
        {
            get { return Services.SaveLoad.CurrentProfile.Hash; }
        }

        [Fact]
        public void BallRefusesTheBlockedSideAndCarriesBothTilesOut()
        {
            Load("BallTiles");
            var game = GameObject.Find("L31_Controller").GetComponent<L31_Controller>();
            // Up is the blocked side: the ball stays at (35, -5, 0) in row 1, the same row Reset
            // restores.
            ClickAndWait("ButtonUp", 30);
            Assert.Equal(new Vector3(35f, -5f, 0f), game._ball.transform.position);
            Assert.Equal(1, game._ball.row);

            // These four moves carry the ball and push tiles 2 and 3 out to (199, -170), which
            // wins the game.
            foreach (string button in new[] { "ButtonLeft", "ButtonDown", "ButtonRight", "ButtonRight" })
                ClickAndWait(button, 30);

            Assert.Equal("Won", FsmState("L31_Controller"));
            Assert.Equal(new Vector3(199f, -170f, 0f), game._tiles[2].transform.position);
            Assert.Equal(new Vector3(199f, -170f, 0f), game._tiles[3].transform.position);

            // Reset returns the ball to row 1, column 2 and tile 2 to row 2, column 1 at (-130,
            // -170).
            Click(GameObject.Find("Reset"));
            Assert.Equal(new[] { 1, 2, 2, 1 }, new[] { game._ball.row, game._ball.col, game._tiles[2].row, game._tiles[2].col });
            Assert.Equal(new Vector3(-130f, -170f, 0f), game._tiles[2].transform.position);
        }

        private static float[] Alphas(L32_Controller game)
        {
            // A crystal's lit state is the alpha of its first child's sprite: 1 when lit, 0 when
            // dark.
            return System.Array.ConvertAll(game.crystals, c => c.transform.GetChild(0).GetComponent<exSprite>().color.a);
        }

        [Fact]
        public void PistonTogglesThreeCrystalsAndAllLitWins()
        {
            Load("PistonCrystals");
            var game = GameObject.Find("L32_Controller").GetComponent<L32_Controller>();
            // One press at the start lights crystals 0, 2 and 6. A second press at the same place
            // turns the same three off again, leaving all eight dark, so a press toggles rather
            // than sets.
            ClickAndWait("ButtonEnter", 150);
            Assert.Equal(new[] { 1f, 0f, 1f, 0f, 0f, 0f, 1f, 0f }, Alphas(game));
            ClickAndWait("ButtonEnter", 150);
            Assert.Equal(new float[8], Alphas(game));
            Assert.Equal("Play", FsmState("L32_Controller"));

            // One press at each of the eight places, with a Left move between presses and none
            // after the last, lights every crystal.
            for (int pos = 0; pos < 8; pos++)
            {
                ClickAndWait("ButtonEnter", 150);
                if (pos < 7)
                    ClickAndWait("ButtonLeft", 30);
            }

            // Won, the level's FinalState keeps every crystal lit.
            Engine.RunFrames(80);
            Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f }, Alphas(game));
            // Crystal 5's own sprite is checked too, at full alpha.
            Assert.Equal(1f, game.crystals[5].GetComponent<exSprite>().color.a);
            Assert.Equal("Won", FsmState("L32_Controller"));
        }

        [Fact]
        public void PuzzlePieceSnapsToASlotAndAllHomeSolves()
        {
            Load("PicturePuzzle");
            FsmBool solved = Global(GameHost.PuzzleVariable);
            // Dropped 10 units off its slot at (200, 200), Piece0 snaps there. The profile stores
            // "200;200" under the current level's name plus ".PuzzlePiece0.PuzzleGame", and one
            // piece placed does not solve the puzzle.
            Drag(GameObject.Find("Piece0"), new Vector3(190f, 210f, 0f));
            Assert.Equal(new Vector3(200f, 200f, 0f), GameObject.Find("Piece0").transform.localPosition);
            Assert.Equal("200;200", Hash[Services.SaveLoad.CurrentProfile.CurrentLevel + ".PuzzlePiece0.PuzzleGame"]);
            Assert.False(solved.Value);

            // Piece0 moved on to (-90, 20) and Piece1 to (110, -30) solve it: the puzzle variable
            // turns true, PuzzleDone appears and the Puzzle object is gone.
            Drag(GameObject.Find("Piece0"), new Vector3(-90f, 20f, 0f));
            Drag(GameObject.Find("Piece1"), new Vector3(110f, -30f, 0f));

            Assert.True(solved.Value);
            Assert.NotNull(GameObject.Find("PuzzleDone"));
            Assert.Null(GameObject.Find("Puzzle"));
        }

        // A click on a grid cell [y][x] of the box at (-50,25), as the GUI camera shows it.
        private static void ClickCell(int y, int x)
        {
            // Columns step 25 to the right and rows 25 down from (-50, 25): ClickCell(0, 2) clicks
            // (0, 25), and ClickCell(2, 1) clicks (-25, -25).
            Click(new Vector3(-50f + 25f * x, 25f - 25f * y, 0f), Services.GUICamera);
        }

        [Fact]
        public void PackingBoxRefusesAnItemOverTheEdgeAndFillsToWin()
        {
            Enter("Fork", "PackingBox");
            GameObject c = GameObject.Find("Bar");
            // Both squares are named Square, so they are told apart by height, the higher one
            // first.
            GameObject[] squares = Object.FindObjectsOfType(typeof(QuadBoxItem)).Select(q => ((QuadBoxItem)q).gameObject)
                .Where(g => g.name == "Square").OrderByDescending(g => g.transform.position.y).ToArray();
            // The bar, picked up and clicked at cell [0][1], leaves its home but does not take
            // slot [0][1]; Escape then puts it back home at (250, -100).
            Click(c, Services.GUICamera);
            ClickCell(0, 1);
            Assert.NotEqual(new Vector3(250f, -100f, 0f), c.transform.position);
            Assert.False(QuadBox.Slots[0][1].IsTaken);
            Press(KeyCode.Escape);
            Assert.Equal(new Vector3(250f, -100f, 0f), c.transform.position);

            // The click takes only the square under it, not its namesake.
            Click(squares[0], Services.GUICamera);
            Assert.Equal(new Vector3(250f, 0f, 0f), squares[1].transform.position);
            ClickCell(0, 0);
            Engine.RunFrames(40);
            Assert.Equal(new[] { false, false, true, true, true, true }, new[] { QuadBox.Slots[0][0].IsTaken, QuadBox.Slots[0][1].IsTaken,
                QuadBox.Slots[1][0].IsTaken, QuadBox.Slots[1][1].IsTaken, QuadBox.Slots[2][0].IsTaken, QuadBox.Slots[2][1].IsTaken });
            // The second square goes to cell [0][2] and the bar to [0][0]. After that,
            // L05_isCuCarDone is true and the player is back in Fork.
            Click(squares[1], Services.GUICamera);
            ClickCell(0, 2);
            Engine.RunFrames(40);
            Click(c, Services.GUICamera);
            ClickCell(0, 0);

            Assert.True((bool)Hash["L05_isCuCarDone"]);
            AssertBackIn("Fork");
        }

        [Fact]
        public void DrivenGearsDoNotTurnAndTheDriverSolvesTheGate()
        {
            Enter("Fork", "GateGears");
            FsmBool completed = Global("gate_game_completed");
            Gear[] gears = GameObject.Find("GearsGame").GetComponentsInChildren<Gear>();
            // Gear 1 is driven: clicking it turns nothing, and every key stays 0.
            Click(gears[1].gameObject);
            Engine.RunFrames(60);
            Assert.Equal(new[] { 0, 0, 0 }, System.Array.ConvertAll(gears, g => g.key));

            // Gear 0 is the driver: one click sets the keys to 1, 1 and 5 and completes the gate
            // at once. After 50 frames gear 0 is at 60 degrees and gear 2 at 300, the same sixty
            // degrees the other way round, and the profile stores "1" for GearA.
            Click(gears[0].gameObject);
            Assert.Equal(new[] { 1, 1, 5 }, System.Array.ConvertAll(gears, g => g.key));
            Assert.True(completed.Value);
            Engine.RunFrames(50);
            Assert.Equal(60f, gears[0].transform.eulerAngles.z, 3);
            Assert.Equal(300f, gears[2].transform.eulerAngles.z, 3);
            Assert.Equal("1", Hash[Services.SaveLoad.CurrentProfile.CurrentLevel + ".GearA.GearGame"]);
            AssertBackIn("Fork");
        }
    }
}
