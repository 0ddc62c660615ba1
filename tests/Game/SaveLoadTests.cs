using System.Collections;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G4, by a new game's input: what the player changes in a level (FSM states and variables,
    /// saved objects, story flags) goes into the profile file as the level is left and is found
    /// again on return and after a restart; a spoilt file gives a fresh flagged profile.
    /// </summary>
    public class SaveLoadTests : SceneTest
    {
        public SaveLoadTests()
        {
            StartGame();
            NewGame();
        }

        private static PlayMakerFSM Fsm(string name)
        {
            return GameObject.Find(name).GetComponent<PlayMakerFSM>();
        }

        // The game quit and started again, then Play, which loads the saved level.
        private static void RestartAndPlay()
        {
            Restart();
            ClickAndWait("Splash", 2);
            ClickAndWait("PlayButton", 60);
        }

        // The flag FSM read the flags; the tree's flag test and the tree itself are done.
        private static void AssertFlagsRead()
        {
            PlayMakerFSM flags = Fsm("Flags");
            Assert.Equal("Read", flags.ActiveStateName);
            Assert.Equal(new[] { 3, 0 }, new[] { flags.FsmVariables.IntVariables[0].Value, flags.FsmVariables.IntVariables[1].Value });
            GameObject logic = GameObject.Find("Logic");
            Assert.Equal(ActionState.Complete, logic.GetComponent<GetFlag>().state);
            Assert.Equal(ActionState.Complete, logic.GetComponent<Sequence>().state);
        }

        // In Train2 the door clicked open (its states set its variables), to its checkpoint and
        // past it, and the crate clicked away. After a restart the story flags are in the profile;
        // in Train2 the door is at its checkpoint with its variables and the crate still hidden.
        [Fact]
        public void DoorCrateAndFlagsAreFoundAgainAfterARestart()
        {
            ClickAndWait("L2_Train2", 60);
            AssertFlagsRead();
            GameObject door = GameObject.Find("Door");
            foreach (string state in new[] { "Open", "Checkpoint", "Past" })
            {
                Click(door);
                Assert.Equal(state, FsmState(door.transform));
            }
            Click(GameObject.Find("Crate"));
            Assert.False(GameObject.Find("Crate").renderer.enabled);
            ClickAndWait("GoBack_L01", 60);

            RestartAndPlay();
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Hashtable hash = Services.SaveLoad.CurrentProfile.Hash;
            Assert.Equal(new object[] { true, 3, true }, new[] { hash["isCaneTaken"], hash["clipNo"], hash["L01.door"] });
            ClickAndWait("L2_Train2", 60);
            FsmVariables saved = Fsm("Door").FsmVariables;
            Assert.Equal("Checkpoint", FsmState("Door"));
            Assert.Equal((true, 7, 2.5f, "key"), (saved.BoolVariables[0].Value, saved.IntVariables[0].Value, saved.FloatVariables[0].Value, saved.StringVariables[0].Value));
            Assert.Equal((new Vector3(1f, 2f, 3f), Color.red), (saved.Vector3Variables[0].Value, saved.ColorVariables[0].Value));
            Assert.False(GameObject.Find("Crate").renderer.enabled);
            AssertFlagsRead();
        }

        // The player's HenrysCabinet as left: the cane taken, the tube gone, and in zone 1 (opened
        // and closed again) the screws but no knife, the knife in the bar.
        private static void AssertCabinetAsLeft()
        {
            Assert.Equal("Taken", FsmState("L01S0_CaneS0"));
            Assert.Null(GameObject.Find("L01S0_BlueprintTube"));
            ClickAndWait("ToS1_Desk", 1);
            Assert.Null(GameObject.Find("Zone1/L01S1_PaperKnife"));
            Assert.NotNull(GameObject.Find("Zone1/L01S1_Screws"));
            Transform bar = Services.HUD.TabInventory.transform.Find("Inventory");
            Assert.Equal((1, "L01S1_PaperKnife"), (bar.childCount, bar.GetChild(0).name));
            ClickAndWait("ExitButton1", 1);
        }

        // The cane, the tube and the knife taken (the screws left in zone 1): so after a trip to
        // Train2 and back, and after a restart.
        [Fact]
        public void CaneTubeAndKnifeStayTakenAfterATripAndARestart()
        {
            ClickAndWait("L01S0_CaneS0", 60);
            ClickAndWait("L01S0_BlueprintTube", 2);
            ClickAndWait("ToS1_Desk", 1);
            PickUp("L01S1_PaperKnife");
            ClickAndWait("ExitButton1", 1);
            ClickAndWait("L2_Train2", 60);
            ClickAndWait("GoBack_L01", 60);
            AssertCabinetAsLeft();

            RestartAndPlay();
            AssertCabinetAsLeft();
        }

        // The player's file spoilt on the disk: the next start gives a fresh profile of that name,
        // flagged corrupt.
        [Fact]
        public void CorruptProfileFileGivesAFreshFlaggedProfile()
        {
            string name = Services.SaveLoad.CurrentProfile.Name;
            File.WriteAllText(SaveLoad.GetSavePath() + "/" + name + ".save", "not a profile");
            Restart();
            Assert.Equal(name, Services.SaveLoad.CurrentProfile.Name);
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"]);
        }
    }
}
