/*
 * Plays the L16, L19, L21 and L22 mini-games by hovering, clicking and dragging, checking scene
 * objects, profile entries and the level FSM's active state after each move. Level loads a scene
 * and returns the PlayMakerFSM on the object named after the scene, so each test reads the game's
 * state straight from it. GameHost.BlocksLayout decides which blocks the Blocks scene lays out.
 * The constructor clears it to an empty array, and the block tests set their own layout before
 * loading Blocks. With the empty default, the cogwheel only moves right.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Block = L19_Block.BlockType;

namespace Tests.Game
{
    /// <summary>
    /// G31-G35: L16's memory pairs, L19's photo scraps and blocks, L21's potter's wheel and L22's
    /// gold cups, clicked through the engine's mouse dispatch until their FSM hears Global_MGSkip.
    /// </summary>
    public class MiniGames3Tests : SceneTest
    {
        public MiniGames3Tests()
        {
            // Reset for every test, because a static value set by one block test would otherwise
            // carry over into the next test's Blocks scene.
            GameHost.BlocksLayout = new (Block, int, int)[0];
            StartGame();
        }

        private static PlayMakerFSM Level(string scene)
        {
            Load(scene);
            // The scene's root object bears the scene's name and holds the game's FSM.
            return GameObject.Find(scene).GetComponent<PlayMakerFSM>();
        }

        [Fact]
        public void MemoryPairsTurnBackAWrongPairAndClearARightOne()
        {
            PlayMakerFSM level = Level("MemoryPairs");
            GameObject[] tiles = Enumerable.Range(0, 3).Select(i => GameObject.Find("Tile" + i + "/tile")).ToArray();
            Renderer select = GameObject.Find("Tile0/select").renderer;
            // Hovering over tile 0 shows its select highlight; moving the mouse away to screen
            // zero hides it again.
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(tiles[0].transform.position));
            Engine.RunFrame();
            Assert.True(select.enabled);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrame();
            Assert.False(select.enabled);

            // A click turns the tile over, to 180 degrees about y.
            ClickAndWait(tiles[0]);
            Assert.Equal(180f, tiles[0].transform.parent.localEulerAngles.y, 3);
            // Tiles 0 and 1 are not a pair: both turn back to 0 degrees and keep their colliders
            // so they can be chosen again, and the game stays in Play.
            ClickAndWait(tiles[1]);
            Assert.All(tiles.Take(2), t => Assert.Equal(0f, t.transform.parent.localEulerAngles.y, 3));
            Assert.All(tiles.Take(2), t => Assert.True(t.collider.enabled));
            Assert.Equal("Play", level.ActiveStateName);

            // Tiles 0 and 2 are a pair: both are destroyed and a TileSparkle clone appears. This
            // match wins the game, after which Tile1 is gone too.
            ClickAndWait(tiles[0]);
            ClickAndWait(tiles[2]);
            Assert.Null(GameObject.Find("Tile0"));
            Assert.Null(GameObject.Find("Tile2"));
            Assert.Contains(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "TileSparkle(Clone)");
            Assert.Equal("Won", level.ActiveStateName);
            Assert.Null(GameObject.Find("Tile1"));
        }

        [Fact]
        public void PhotoScrapMissedGoesBackAndPlacedIsSaved()
        {
            PlayMakerFSM level = Level("PhotoScraps19");
            GameObject piece = GameObject.Find("Piece0/piece");
            // A drop at (200, 200) misses: the piece's parent goes back to (-200, 0, -7) and no
            // Slot0 has appeared.
            Drag(piece, new Vector3(200f, 200f, 0f));
            Assert.Equal(new Vector3(-200f, 0f, -7f), piece.transform.parent.localPosition);
            Assert.Null(GameObject.Find("Slot0"));

            // At (70, 110) the piece lands: Slot0 appears in its place, Piece0 is destroyed and
            // the profile records part 0 placed. This one placement wins.
            Drag(piece, new Vector3(70f, 110f, 0f));
            Assert.NotNull(GameObject.Find("Slot0"));
            Assert.Null(GameObject.Find("Piece0"));
            Assert.Equal(1, (int)Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_0"]);
            Assert.Equal("Won", level.ActiveStateName);
        }

        [Fact]
        public void CogwheelGoesRightToTheExitAndFullResetBringsItBack()
        {
            PlayMakerFSM level = Level("Blocks");
            GameObject wheel = GameObject.Find("Wheel");
            Vector3 start = wheel.transform.localPosition;
            // With no blocks, each click sends the wheel 142 to the right. Three clicks put it at
            // start.x + 426, and the game is still in Play.
            for (int i = 1; i <= 3; i++)
            {
                ClickAndWait(wheel);
                Assert.Equal(start.x + 142f * i, wheel.transform.localPosition.x, 3);
            }
            Assert.Equal("Play", level.ActiveStateName);
            // The fourth click carries it 245 further, to start.x + 671, and the game is Won;
            // Reset then returns it to its start.
            ClickAndWait(wheel);
            Assert.Equal(start.x + 142f * 3 + 245f, wheel.transform.localPosition.x, 3);
            Assert.Equal("Won", level.ActiveStateName);

            Click(GameObject.Find("Reset"));
            Assert.Equal(start, wheel.transform.localPosition);
        }

        [Fact]
        public void ABlockTurnsTheCogwheelUpAndTakesNoClickOffItsTargets()
        {
            // With one Single block laid out at (1, 2), the wheel's click sends it 140 up rather
            // than 142 right.
            GameHost.BlocksLayout = new[] { (Block.Single, 1, 2) };
            Level("Blocks");
            GameObject wheel = GameObject.Find("Wheel"), block = GameObject.Find("Block0");
            float y = wheel.transform.localPosition.y;
            ClickAndWait(wheel);
            Assert.Equal(y + 140f, wheel.transform.localPosition.y, 3);

            Vector3 at = block.transform.localPosition;
            // Cell19 is not one of the block's targets, so clicking it after choosing the block
            // leaves the block where it was, still on Cell7.
            ClickAndWait(block);
            ClickAndWait(GameObject.Find("Cell19"));
            Assert.Equal(at, block.transform.localPosition);
            Assert.Equal("Cell7", block.GetComponent<L19_Block>().cell1.name);
        }

        // Gap 1: a horizontal block sent down by a click on its right-hand target.
        [Fact]
        public void HorizontalBlockClickedOnItsRightTargetMovesWhole()
        {
            // A DoubleHor block laid out at (0, 2) takes two cells in one row, the ones GetCell(0,
            // 2) and GetCell(0, 3) report free after it moves.
            GameHost.BlocksLayout = new[] { (Block.DoubleHor, 0, 2) };
            Level("Blocks");
            L19_Block block = GameObject.Find("Block0").GetComponent<L19_Block>();
            // Choosing the block enables only its target cells' colliders: Cell1, Cell4, Cell7 and
            // Cell8. The names are sorted so the order FindObjectsOfType returns them in does not
            // matter.
            ClickAndWait(block.gameObject);
            Assert.Equal(new[] { "Cell1", "Cell4", "Cell7", "Cell8" },
                Object.FindObjectsOfType(typeof(L19_Cell)).Where(c => ((L19_Cell)c).collider.enabled).Select(c => c.name).OrderBy(n => n));

            // Clicking Cell8, the right-hand target, moves the block as a whole to Cell7's x and y
            // at z -15. It then occupies Cell7 and Cell8 and frees both cells it left.
            ClickAndWait(GameObject.Find("Cell8"));
            Vector3 target = GameObject.Find("Cell7").transform.localPosition;
            Assert.Equal(new Vector3(target.x, target.y, -15f), block.transform.localPosition);
            Assert.Equal(new[] { "Cell7", "Cell8" }, new[] { block.cell1.name, block.cell2.name });
            Assert.True(block.controller.GetCell(0, 2).isFree && block.controller.GetCell(0, 3).isFree);
        }

        [Fact]
        public void PottersWheelTurnsARingRoundAndWinsWhenAllAreHome()
        {
            PlayMakerFSM level = Level("PottersWheel");
            L21_Tile a = GameObject.Find("RingA").GetComponent<L21_Tile>(), b = GameObject.Find("RingB").GetComponent<L21_Tile>();
            // Each click turns ring B a quarter turn, so position 1 is 90 degrees. Four clicks
            // bring it round to position 0 and the identity rotation, and the game stays in Play.
            ClickAndWait(b.gameObject);
            Assert.Equal(1, b.position);
            Assert.Equal(90f, b.transform.localEulerAngles.z, 3);
            Assert.Equal("Play", level.ActiveStateName);
            for (int i = 0; i < 3; i++)
                ClickAndWait(b.gameObject);
            Assert.Equal(0, b.position);
            Assert.Equal(Quaternion.identity, b.transform.localRotation);

            // The click at world (150, 0) turns ring A; after its 40-frame turn A is at position 0
            // and the game is Won.
            Click(new Vector3(150f, 0f, 0f));
            Engine.RunFrames(40);
            Assert.Equal(0, a.position);
            Assert.Equal("Won", level.ActiveStateName);
        }

        [Fact]
        public void GoldCupsPourUpToCapacityAndFullResetRefillsAndFreesTheChosenCup()
        {
            PlayMakerFSM level = Level("GoldCups");
            L22_Tile a = GameObject.Find("CupA").GetComponent<L22_Tile>(), b = GameObject.Find("CupB").GetComponent<L22_Tile>();
            // The first click chooses cup A and shows its active sprite; a second click on the
            // chosen cup pours nothing, so A keeps 5.
            ClickAndWait(a.gameObject, 1);
            Assert.True(a.active.enabled);
            ClickAndWait(a.gameObject, 1);
            Assert.Equal(5, a.gold);
            // Reset with cup A chosen: A takes a click again.
            ClickAndWait("Reset", 20);
            ClickAndWait(a.gameObject, 1);
            Assert.True(a.active.enabled);

            // Pouring A into B moves 3 of A's 5, leaving B with 3 and A with 2. Each cup's digit
            // strip shows the sprite at the index equal to its gold, and the cups sit at y -30 and
            // -50.
            ClickAndWait(b.gameObject);
            Assert.Equal(new[] { 2, 3 }, new[] { a.gold, b.gold });
            Assert.Equal(new[] { 2, 3 }, new[] { a, b }.Select(c => System.Array.FindIndex(c.digits.digits, d => d.enabled)));
            Assert.Equal(new[] { -30f, -50f }, new[] { a.transform.localPosition.y, b.transform.localPosition.y });
            Assert.Equal("Won", level.ActiveStateName);

            // The full reset refills A to 5 and empties B.
            Click(GameObject.Find("Reset"));
            Assert.Equal(new[] { 5, 0 }, new[] { a.gold, b.gold });
        }
    }
}
