/*
 * Plays the L23, L24 and L25 mini-games by clicks and frame waits, checking the games' row,
 * column, position and colour fields and their FSM state. The constructor turns
 * GameHost.FifteenRandom off before StartGame, so the fifteen slider starts from the same layout
 * each time and its fixed move list can solve it. Slide clicks a tile and waits 30 frames for its
 * move, and AssertWon reads a game's FSM state. Shown picks the statues whose door symbols are
 * fully visible, and the statue test restarts the game until a chosen pair comes up.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G36-G39: the L23 fifteen slider, the L23 dice and turnstiles, the L24 colour links and the
    /// L25 statues, played by clicks to their Global_MGSkip.
    /// </summary>
    public class MiniGames4Tests : SceneTest
    {
        public MiniGames4Tests()
        {
            GameHost.FifteenRandom = false;
            StartGame();
        }

        private static void AssertWon(MonoBehaviour game)
        {
            Assert.Equal("Won", FsmState(game));
        }

        private static void Slide(L23_Controller game, int tile)
        {
            Click(game.tiles[tile].gameObject);
            Engine.RunFrames(30);
        }

        [Fact]
        public void FifteenSliderMovesOnlyNextToTheFreeCellAndIsWon()
        {
            var game = Load<L23_Controller>("FifteenSlider");

            // Tile 6 is not next to the free cell at (3, 3), so the click leaves it at (0, 0) and
            // the free cell where it was.
            Slide(game, 6);
            Assert.Equal(game.GetPosition(0, 0), game.tiles[6].transform.localPosition);
            Assert.Equal(new[] { 3, 3 }, new[] { game.freeRow, game.freeCol });

            // These 37 slides, in this order, solve the fixed starting layout. A change to that
            // layout or to which tiles may move invalidates the list.
            foreach (int tile in new[] { 8, 3, 1, 10, 7, 4, 5, 2, 11, 6, 13, 14, 0, 11, 6, 5, 2, 1, 10, 7, 4, 2, 1, 10, 7, 8, 3, 7, 11, 9, 7, 11, 10, 6, 5, 1, 2 })
                Slide(game, tile);

            AssertWon(game);
            // After the win the ESC block is lifted.
            Assert.False(Global("00Sys_isESCBlocked").Value);
        }

        // Gap 1: a click during a slide lands on the blocker, so no second tile takes the free cell.
        [Fact]
        public void FifteenSliderBlocksClicksDuringASlide()
        {
            var game = Load<L23_Controller>("FifteenSlider");

            // Tile 8 is clicked without a wait and moves into the free cell at (3, 3), leaving (3,
            // 2) free. The click on tile 1 comes during that slide and is taken by the blocker, so
            // tile 1 stays at (2, 3).
            Click(game.tiles[8].gameObject);
            Slide(game, 1);

            Assert.Equal(new[] { 2, 3 }, new[] { game.tiles[1].row, game.tiles[1].col });
            Assert.Equal(game.GetPosition(2, 3), game.tiles[1].transform.localPosition);
            Assert.Equal(new[] { 3, 2 }, new[] { game.freeRow, game.freeCol });
        }

        [Fact]
        public void DiceFollowTheTurnstilesUntilTheKeyIsOut()
        {
            var game = Load<L23_MgController>("DiceTurnstiles");
            L23_Cell[] cells = game.cells;
            // The other dice chosen, then the reset: it takes a click again.
            Click(game.dies[1].gameObject);
            Click(GameObject.Find("Reset"));
            // After Reset, the die chosen before it is no longer active and takes clicks again.
            Assert.True(game.dies[1].collider.enabled && !game.dies[1].isActive);

            // Choosing the key marks the cells it can reach: cell 1 gets a collider and 0.4 alpha,
            // but cell 5 does not. So the click on cell 5 does nothing, and the key stays on cell
            // 4.
            Click(game.key.gameObject);
            Assert.True(cells[1].collider.enabled);
            Assert.Equal(0.4f, cells[1].GetComponent<exSprite>().color.a);
            Assert.False(cells[5].collider.enabled);
            Click(cells[5].gameObject);
            Engine.RunFrames(30);
            Assert.Same(cells[4], game.key.pos);

            // Once die 1 is moved to cell 1, the key's move to cell 5 goes through. Lever 1 turns
            // to position 0 at 90 degrees, the key ends at (413, 8, -2) and the game is Won.
            Click(game.dies[1].gameObject);
            Click(cells[1].gameObject);
            Engine.RunFrames(30);
            Click(game.key.gameObject);
            Click(cells[5].gameObject);
            Engine.RunFrames(60);

            Assert.Equal(0, game.levers[1].pos);
            Assert.Equal(90f, game.levers[1].transform.eulerAngles.z, 3);
            Assert.Equal(new Vector3(413f, 8f, -2f), game.key.transform.localPosition);
            AssertWon(game);

            // Reset puts the key back on cell 4, both as its pos and in the world, and lever 1
            // back at position 1.
            Click(GameObject.Find("Reset"));
            Assert.Same(cells[4], game.key.pos);
            Assert.Equal(cells[4].transform.position, game.key.transform.position);
            Assert.Equal(1, game.levers[1].pos);
        }

        [Fact]
        public void ColourLinksDropUnfinishedPathsAndAreWonWithFourColours()
        {
            var game = Load<L24_Controller>("ColourLinks");
            L24_Tile[] tiles = game.tiles;

            // A path begun at base 4, through tile 14, then ended on base 0 is dropped: tile 14
            // goes back to white and inactive.
            Click(game.bases[4].gameObject);
            Click(tiles[14].gameObject);
            Click(game.bases[0].gameObject);
            Assert.Equal(Color.white, tiles[14].sprite.color);
            Assert.False(tiles[14].isActive);

            // These eight clicks lay the remaining links and win the game, leaving tiles 9 and 10
            // blue.
            foreach (GameObject piece in new MonoBehaviour[] { tiles[10], tiles[9], game.bases[3], tiles[2], game.bases[4], tiles[15], game.bases[7], tiles[4] }.Select(c => c.gameObject))
                Click(piece);

            AssertWon(game);
            Assert.Equal(Color.blue, tiles[9].sprite.color);
            Assert.Equal(Color.blue, tiles[10].sprite.color);
        }

        private static L25_Tile[] Shown(L25_Controller game)
        {
            // A symbol counts as shown only at alpha exactly 1, so symbols still fading in or out
            // are left out.
            return game.tiles.Where(t => game.doorSymbols[t.symbol].GetComponent<exSprite>().color.a == 1f).ToArray();
        }

        [Fact]
        public void StatuesResetOnAWrongOneAndAreWonInThreeRounds()
        {
            // Any two symbols can make the first pair: the game starts until 0 and 1 come up.
            L25_Controller game = null;
            // Reloads the scene, waiting 30 frames each time for the pair to fade in, until the
            // shown symbols are 0 then 1. game is null only before the first load, and after 80
            // loads without that pair the assertion below fails.
            for (int start = 0; start < 80 && (game == null || !Shown(game).Select(t => t.symbol).SequenceEqual(new[] { 0, 1 })); start++)
            {
                game = Load<L25_Controller>("Statues");
                Engine.RunFrames(30);
            }
            Assert.Equal(new[] { 0, 1 }, Shown(game).Select(t => t.symbol));
            // right is the first shown statue; wrong is the first statue whose symbol is not
            // shown.
            L25_Tile right = Shown(game)[0];
            L25_Tile wrong = game.tiles.Except(Shown(game)).First();

            // The wrong second click resets the round. After 5 frames the right statue takes
            // clicks again, its child marker is hidden and its door symbol is tinted with green
            // below 1.
            Click(right.gameObject);
            Click(wrong.gameObject);
            Engine.RunFrames(5);
            Assert.True(right.collider.enabled);
            Assert.False(right.transform.GetChild(0).renderer.enabled);
            Assert.True(game.doorSymbols[right.symbol].GetComponent<exSprite>().color.g < 1f);

            // 70 frames let that reset settle. Each of the three rounds then shows exactly two
            // statues, and clicking both makes that pair fade out during the 10 frames before the
            // next pair fades in.
            Engine.RunFrames(70);
            for (int round = 0; round < 3; round++)
            {
                L25_Tile[] shown = Shown(game);
                Assert.Equal(2, shown.Length);
                Click(shown[0].gameObject);
                Click(shown[1].gameObject);
                // The pair fades out before the next one fades in.
                Engine.RunFrames(10);
                Assert.Equal(shown.Select(t => t.symbol), game.tiles.Where(t => game.doorSymbols[t.symbol].GetComponent<exSprite>().color.a > 0f).Select(t => t.symbol));
                Engine.RunFrames(50);
            }
            // Three correct rounds win the game.
            AssertWon(game);
        }
    }
}
