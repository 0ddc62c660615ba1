using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G11, by a new game's input: the hint button recharges and a click marks the next item, its
    /// tools, the way into or out of its zone or the exit toward its level, as the player takes
    /// and puts back items and opens the zone; a mini-game shows the skip button.
    /// </summary>
    public class HintTests : SceneTest
    {
        public HintTests()
        {
            StartGame();
        }

        private static ProfileSaveData Profile
        {
            get { return Services.SaveLoad.CurrentProfile; }
        }

        private static HintAnimate Hint
        {
            get { return GameObject.Find("__Services/__HUD/hintButton/hint").GetComponent<HintAnimate>(); }
        }

        private static bool On(HintAnimate hint)
        {
            Assert.Equal(hint.button.collider.enabled, hint.lightObject.collider.enabled);
            return hint.button.collider.enabled;
        }

        private static bool On(SkipAnimate skip)
        {
            Assert.Equal(skip.button.collider.enabled, skip.lightObject.collider.enabled);
            return skip.button.collider.enabled;
        }

        // The steps showing (alpha near 1), by number.
        private static int[] Shown(exSprite[] steps)
        {
            return Enumerable.Range(0, steps.Length).Where(i => steps[i].color.a > 0.99f).ToArray();
        }

        // The effects' positions, left to right.
        private static Vector3[] Effects()
        {
            return Object.FindObjectsOfType(typeof(HintParticle)).Select(e => ((HintParticle)e).transform.position).OrderBy(p => p.x).ToArray();
        }

        // A click on the hint button, then the effects it placed; they are gone 2 s after.
        private static Vector3[] ClickHint(HintAnimate hint)
        {
            Click(hint.button);
            Vector3[] effects = Effects();
            Engine.RunFrames(105);
            Assert.Empty(Effects());
            return effects;
        }

        private static Vector3 At(string name)
        {
            Vector3 position = GameObject.Find(name).transform.position;
            return new Vector3(position.x, position.y, 0f);
        }

        // A new game's hint (charged) marks the cane and recharges in 30 s (Casual); the cane taken (its key
        // kept after the hint's delay), the tube; the tube taken, the desk's way into zone 1
        // (the hint stays charged); in the zone, the knife; the knife and screws taken, the
        // activator with the knife in the bar, the bar brought in; the cane put back, the zone's
        // exit, then, out of the zone, the cane.
        [Fact]
        public void HintsLeadFromTheCaneIntoTheZoneToTheToolsAndBack()
        {
            NewGame();
            var exceptions = Exceptions();
            HintAnimate hint = Hint;
            Assert.True(On(hint));
            Assert.Equal(new[] { At("L01S0_CaneS0") }, ClickHint(hint));
            Assert.False(On(hint));

            ClickAndWait("L01S0_CaneS0", 45);
            Assert.Equal("Delay", FsmState("L01S0_CaneS0"));
            ClickAndWait("L01S0_CaneS0", 10);
            Assert.Equal("Taken", FsmState("L01S0_CaneS0"));
            Assert.Equal(new[] { 100 }, HintsUtil.PlayerItemList);
            Engine.RunFrames(1500);
            Assert.Equal(new[] { At("L01S0_BlueprintTube") }, ClickHint(hint));

            ClickAndWait("L01S0_BlueprintTube", 1500);
            Assert.Equal(new[] { At("ToS1_Desk") }, ClickHint(hint));
            Assert.True(On(hint));
            ClickAndWait("ToS1_Desk", 1);
            Assert.Equal(new[] { At("L01S1_PaperKnife") }, ClickHint(hint));

            PickUp("L01S1_PaperKnife");
            PickUp("L01S1_Screws");
            Engine.RunFrames(1500);
            Transform knife = Services.HUD.TabInventory.transform.Find("Inventory/L01S1_PaperKnife");
            Vector3[] effects = ClickHint(hint);
            Assert.Equal(new[] { (Vector3)(Vector2)knife.position, At("L01S1_ConvertActivator") }, effects);

            ClickAndWait("L01S0_CaneS0", 1500);
            Assert.Equal(new[] { 101, 102, 103 }, HintsUtil.PlayerItemList.OrderBy(k => k));
            Assert.Equal(new[] { At("ExitButton1") }, ClickHint(hint));
            ClickAndWait("ExitButton1", 1);
            Assert.Equal(new[] { At("L01S0_CaneS0") }, ClickHint(hint));
            Assert.Empty(exceptions);
        }

        // A new expert game (the mode window's "Hard") shows the hint charged at once; a click only
        // tells why it marks nothing.
        [Fact]
        public void InExpertModeTheHintShowsChargedAndOnlyTellsWhy()
        {
            NewGame("Hard");
            HintAnimate hint = Hint;
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Shown(hint.steps));
            Assert.True(On(hint));
            Click(hint.button);
            Engine.RunFrames(2);
            Assert.Empty(Effects());
            Assert.Equal("Expert mode", ((MessageBox)Object.FindObjectOfType(typeof(MessageBox))).GetComponentInChildren<TextMesh>().text.Trim());
        }

        // Away from the item's level the charged hint marks the way back, in Train2 (reached by the
        // cabinet's way on), TrainStop and Fork (by TrainStop's); Fork's way back leads to TrainStop.
        // In Train2's search, off the level map and with no way back before its end, it marks nothing.
        [Fact]
        public void AwayFromTheItemsLevelTheHintMarksTheWayBackThatLeadsThere()
        {
            NewGame();
            var exceptions = Exceptions();
            foreach (var (exit, back) in new[] { ("L2_Train2", "GoBack_L01"), ("L3_TrainStop", "GoBack_L02"), ("L5_Fork", "GoBack_L03") })
            {
                ClickAndWait(exit, 60);
                Assert.Equal(new[] { At(back) }, ClickHint(Hint));
            }
            ClickAndWait("GoBack_L03", 60);
            Assert.Equal("TrainStop", Application.loadedLevelName);
            ClickAndWait("GoBack_L02", 60);
            ClickAndWait("Enter TrainHO", 60);
            Assert.Empty(ClickHint(Hint));
            Assert.Empty(exceptions);
        }

        // A mini-game entered from its level hides the hint and shows the skip button, which
        // charges in 60 s (Casual); skipped, the game ends (the hint's place takes no click), and
        // the level's hint is back, charged, and marks the way back.
        [Fact]
        public void MiniGameShowsTheSkipButtonUntilItEnds()
        {
            NewGame();
            var exceptions = Exceptions();
            HintAnimate hint = Hint;
            Enter("Hut", "PotionPipes");
            var skip = (SkipAnimate)Object.FindObjectOfType(typeof(SkipAnimate));
            Assert.False(hint.gameObject.activeInHierarchy);
            Assert.False(On(skip));
            Engine.RunFrames(2990);
            Assert.False(On(skip));
            Engine.RunFrames(20);
            Assert.True(On(skip));
            Assert.Equal(new[] { 4, 5 }, Shown(skip.steps));

            Skip();
            Click(hint.button, Services.HUDCamera);
            Assert.Empty(Effects());
            AssertBackIn("Hut");
            Assert.False(skip.gameObject.activeInHierarchy);
            Assert.True(hint.gameObject.activeInHierarchy);
            Assert.True(On(hint));
            Assert.Equal(new[] { At("GoBack_L12") }, ClickHint(hint));
            Assert.Empty(exceptions);
        }
    }
}
