/*
 * Plays five more mini-games by dragging plugs and shards and by clicking rings, pipe fragments
 * and sliding tiles, reading each game's own fields and its FSM state after every move. Fixed
 * frame waits after clicks let animations finish before positions are compared. Some tests end by
 * clicking Reset to check that the game returns to its starting layout. Each test runs on a fresh
 * instance whose constructor starts the game.
 */
using System.Linq;
using L13MG;
using L15MG;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G26-G30: the wire plug-board, the L11 rings, the L13 potion pipes, the L14 zodiac slide and
    /// the L15 shield shards, played through the engine's input to the event their FSM waits for.
    /// </summary>
    public class MiniGames2Tests : SceneTest
    {
        /// <summary>
        /// World positions of the four sockets, in the same order as the plug colours Plugs
        /// returns: Red, Green, Blue, White.
        /// </summary>
        private static readonly Vector2[] Sockets = { new Vector2(-1382f, 211f), new Vector2(-1282f, 61f), new Vector2(-1331f, 158f), new Vector2(-1433f, 99f) };

        public MiniGames2Tests()
        {
            StartGame();
        }

        private static TranslateTarget[] Plugs()
        {
            // Finds each coloured plug by the name "Plug Wire" plus the colour and returns its
            // TranslateTarget, so index i in the result matches Sockets[i].
            return new[] { "Red", "Green", "Blue", "White" }.Select(c => GameObject.Find("Plug Wire" + c).GetComponent<TranslateTarget>()).ToArray();
        }

        [Fact]
        public void PlugsInTheirSocketsMoveTheCarOnce()
        {
            var board = Load<TranslateGame>("PlugBoard");
            TranslateTarget[] plugs = Plugs();

            for (int i = 0; i < 4; i++)
            {
                Assert.Equal("Play", FsmState(board));
                // Each plug is dropped 10 units off its socket on both axes. It must snap onto the
                // socket's x and y at z -5 and take the code its socket needs.
                Drag(plugs[i].gameObject, new Vector3(Sockets[i].x + 10f, Sockets[i].y + 10f, 0f));
                Assert.Equal(plugs[i].needCode, plugs[i].code);
                Assert.Equal(new Vector3(Sockets[i].x, Sockets[i].y, -5f), plugs[i].transform.position);
            }
            // After the fourth plug the board is finished and Won; a later press of the Check
            // button leaves it Won.
            Assert.True(board.finished);
            Assert.Equal("Won", FsmState(board));
            ClickAndWait("Check button", 30);
            Assert.Equal("Won", FsmState(board));
        }

        [Fact]
        public void RingOneTakesTheSignHomeOnlyWithTheClearTileOnAShare()
        {
            var rings = Load<L11_MgController>("Rings");
            L11_Tile sign = rings.elements[0], clear = rings.elements[1];
            Assert.False(sign.renderer.enabled);

            // Ring 3 carries the clear tile through positions 2, 6 and 9 and then back to 5, where
            // Reset also puts it. The position changes on the click itself, and the 52-frame wait
            // covers the turn.
            for (int turn = 0; turn < 4; turn++)
            {
                Click(GameObject.Find("Ring button 3"));
                Assert.Equal(turn == 3 ? 5 : new[] { 2, 6, 9 }[turn], clear.pos);
                Engine.RunFrames(52);
                Assert.Equal("Play", FsmState(rings));
            }

            // After the clear tile's full round, ring 1 takes the sign to position 0. During the
            // turn the sign rides as a child of ring 0. When the turn ends it is unparented and
            // shown at its win transform, and the game is Won.
            Click(GameObject.Find("Ring button 1"));
            Assert.Equal(0, sign.pos);
            Assert.Same(rings.rings[0].transform, sign.transform.parent);
            Engine.RunFrames(52);
            Assert.Null(sign.transform.parent);
            Assert.True(sign.renderer.enabled);
            Assert.Equal("Won", FsmState(rings));

            Assert.Equal(sign.winTransform.position, sign.transform.position);
            // Reset puts the sign back at 3 and the clear tile at 5 and hides the sign again.
            Click(GameObject.Find("Reset"));
            Assert.Equal(new[] { 3, 5 }, new[] { sign.pos, clear.pos });
            Assert.False(sign.renderer.enabled);
        }

        [Fact]
        public void StraightFragmentsOpenEachTubeThenThePipes()
        {
            var pipes = Load<L13_Controler>("PotionPipes");
            GameObject first = GameObject.Find("Fragment 1"), shared = GameObject.Find("Shared fragment"), third = GameObject.Find("Fragment 3");
            GameObject tube0 = GameObject.Find("Tube 0"), tube1 = GameObject.Find("Tube 1");

            // Fragment 3 is clicked here and once more at the end. Fragment 1 needs one click to
            // reach 0 degrees, and the shared fragment needs one click to complete tube 0.
            Click(third);
            Click(first);
            Engine.RunFrames(25);
            Assert.Equal(0f, first.transform.eulerAngles.z, 3);
            Click(shared);
            // A completed tube puts its own FSM in Won, turns off its fragments' colliders and
            // counts in tubesCount, while the game itself waits for both tubes.
            Assert.Equal("Won", FsmState(tube0.transform));
            Assert.False(first.collider.enabled || shared.collider.enabled);
            Assert.Equal(1, pipes.tubesCount);
            Assert.Equal("Play", FsmState(pipes));

            // Fragment 3's second click completes tube 1, and with both tubes done the game is
            // Won.
            Click(third);
            Assert.Equal("Won", FsmState(tube1.transform));
            Assert.Equal("Won", FsmState(pipes));
        }

        [Fact]
        public void TheStraySignSlidesIntoTheEmptySlot()
        {
            var zodiac = Load<L14_Controller>("ZodiacSlide");
            L14_Tile stray = zodiac.tiles[0], far = zodiac.tiles[3];

            // The far tile's collider is off, so clicking it leaves it in slot 4.
            Assert.False(far.collider.enabled);
            Click(far.gameObject);
            Engine.RunFrames(40);
            Assert.Equal(UtilsMG.L14_SlotPos(4), far.transform.localPosition);

            // The stray tile slides to (-357, 72, -10) and hides, and after that move every tile
            // is at its winPos and hidden.
            Click(stray.gameObject);
            Engine.RunFrames(38);
            Assert.Equal(new Vector3(-357f, 72f, -10f), stray.transform.localPosition);
            Assert.False(stray.renderer.enabled);
            Assert.Equal("Won", FsmState(zodiac));
            Assert.All(zodiac.tiles, t => Assert.False(t.pos != t.winPos || t.renderer.enabled));

            // Reset brings the stray tile back to slot 0 and restores the colliders, with tile 3
            // still left unclickable.
            Click(GameObject.Find("Reset"));
            Assert.Equal(UtilsMG.L14_SlotPos(0), stray.transform.localPosition);
            Assert.Equal(new[] { true, true, true, false, true }, zodiac.tiles.Select(t => t.collider.enabled));
        }

        [Fact]
        public void TheShardDroppedOnItsPlaceCompletesTheShield()
        {
            var shield = Load<L15_Controller>("ShieldShards");
            var shard = (L15_Tile)Object.FindObjectOfType(typeof(L15_Tile));
            GameObject place = shield.StaticPart[0];

            // A drop at (100, 0) is away from the shard's place: the shard's parent stays at that
            // point at z -7 and the place stays hidden.
            Drag(shard.gameObject, new Vector3(100f, 0f, 0f));
            Assert.True(Vector3.Distance(new Vector3(100f, 0f, -7f), shard.transform.parent.position) < 0.01f);
            Assert.False(place.activeSelf);

            // At (60, 110) the drop lands on the place. One more frame shows the place, destroys
            // the shard and records part 0 as placed in the profile, and the game is Won.
            Drag(shard.gameObject, new Vector3(60f, 110f, 0f));
            Engine.RunFrame();
            Assert.True(place.activeSelf);
            Assert.Null(GameObject.Find("Shard"));
            Assert.Equal(1, Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_0"]);
            Assert.Equal("Won", FsmState(shield));
        }
    }
}
