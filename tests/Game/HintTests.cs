using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G11: the hint button recharges by game mode and a click marks the next item, its tools or
    /// the exit toward it; the FSM actions keep the hint keys; a mini-game shows the skip button.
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

        private static HintAnimate Load(string scene, GameMode mode, bool full, int zone = 0)
        {
            Profile.GameMode = mode;
            Profile.IsFullHint = full;
            Profile.HintTime = 0;
            Application.LoadLevel(GameHost.LevelIndex(scene));
            FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value = zone;
            HintAnimate hint = Hint;
            Engine.RunFrame();
            return hint;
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

        [Fact]
        public void HintRechargesInThirtySecondsAndMarksTheFirstItem()
        {
            HintAnimate hint = Load("HenrysCabinet", GameMode.Casual, false);
            Assert.False(On(hint));

            Engine.RunFrames(750);
            Assert.Equal(15f, Profile.HintTime);
            Assert.Equal(new[] { 0, 1, 2 }, Shown(hint.steps));
            Assert.False(On(hint));

            Engine.RunFrames(750);
            Assert.True(On(hint));
            Assert.Equal(new[] { 4, 5 }, Shown(hint.steps));
            Assert.True(Profile.IsFullHint);
            Assert.Equal(30f, Profile.HintTime);

            Click(hint.button);
            Assert.Equal(new[] { At("L01S0_CaneS0") }, Effects());
            Assert.False(Profile.IsFullHint);
            Assert.Equal(0f, Profile.HintTime);
            Assert.False(On(hint));
            Engine.RunFrames(101);
            Assert.Empty(Effects());
        }

        [Fact]
        public void RechargeTimeFollowsTheGameModeAndAFullHintStartsFull()
        {
            HintAnimate hint = Load("HenrysCabinet", GameMode.Advanced, false);
            Engine.RunFrames(1500);
            Assert.False(On(hint));
            Engine.RunFrames(1500);
            Assert.True(On(hint));
            Assert.Equal(60f, Profile.HintTime);

            Load("HenrysCabinet", GameMode.Expert, false);
            Assert.False(On(hint));
            Engine.RunFrames(6);
            Assert.True(On(hint));

            Load("HenrysCabinet", GameMode.Casual, true);
            Assert.True(On(hint));
            Assert.Equal(30f, Profile.HintTime);
        }

        [Fact]
        public void AClickMarksTheItemsToolsOrTheWayIntoItsZone()
        {
            HintAnimate hint = Load("HenrysCabinet", GameMode.Casual, true, 2);
            Profile.PlayerItemList.AddRange(new[] { 100, 101, 102, 103 });
            Assert.Equal(new[] { At("ExitButton2") }, ClickHint(hint));
            Assert.True(Profile.IsFullHint);

            FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value = 0;
            Assert.Equal(new[] { At("ToS1_Desk") }, ClickHint(hint));

            FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value = 1;
            Assert.Equal(new[] { At("L01S1_PaperKnife"), At("L01S1_ConvertActivator") }, ClickHint(hint));
            Assert.False(Profile.IsFullHint);
            Assert.False(On(hint));

            hint = Load("HenrysCabinet", GameMode.Expert, true);
            Engine.RunFrames(6);
            Assert.Empty(ClickHint(hint));
            Assert.True(Profile.IsFullHint);
        }

        // Gap 1: TrainStop's neighbour L04 has no onward exits (a null map entry).
        [Fact]
        public void FromAnotherLocationTheMapPicksTheExitTowardTheItem()
        {
            HintAnimate hint = Load("TrainStop", GameMode.Casual, true);
            Assert.Equal(new[] { At("GoBack_L02") }, ClickHint(hint));
        }

        [Fact]
        public void FsmActionsAddAndRemoveHintKeys()
        {
            Load("HenrysCabinet", GameMode.Casual, true);
            PlayMakerFSM fsm = GameObject.Find("L01S0_CaneS0").GetComponent<PlayMakerFSM>();
            fsm.Fsm.Event("Take");
            Assert.Equal(new[] { 100 }, Profile.PlayerItemList);
            fsm.Fsm.Event("TakeTube");
            Assert.Equal(new[] { 100, 101 }, Profile.PlayerItemList);
            fsm.Fsm.Event("DropTube");
            fsm.Fsm.Event("TakeUnknown");
            Assert.Equal(new[] { 100 }, Profile.PlayerItemList);
            Assert.Equal("L01S0_BlueprintTube", HintsUtil.GetFirstItemName(true));

            fsm.Fsm.Event("Delay");
            Assert.Equal(1f, fsm.FsmVariables.FloatVariables.Single().Value);
            fsm.Fsm.Event("Refresh");
            Assert.True(fsm.Fsm.ActiveState.Actions.Single().Finished);
        }

        [Fact]
        public void MiniGameShowsTheSkipButtonWhileItsStateRuns()
        {
            HintAnimate hint = Load("Storage", GameMode.Casual, false);
            var skip = (SkipAnimate)Object.FindObjectOfType(typeof(SkipAnimate));
            Assert.False(hint.gameObject.activeInHierarchy);
            Assert.False(On(skip));
            Engine.RunFrames(2990);
            Assert.False(On(skip));
            Engine.RunFrames(20);
            Assert.True(On(skip));
            Assert.Equal(new[] { 4, 5 }, Shown(skip.steps));

            GameObject.Find("MiniGame").GetComponent<PlayMakerFSM>().Fsm.Event("Leave");
            Assert.False(skip.gameObject.activeInHierarchy);
            Assert.True(hint.gameObject.activeInHierarchy);
            Assert.False(On(hint));
            Engine.RunFrames(1510);
            Assert.True(On(hint));
        }
    }
}
