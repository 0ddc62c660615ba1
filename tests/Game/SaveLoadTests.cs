using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G4: with a named profile, a level's FSM states and variables, saved objects and story flags
    /// go into the profile file on a level change and come back on return.
    /// </summary>
    public class SaveLoadTests : SceneTest
    {
        private static readonly int Saved = GameHost.LevelIndex("Train2");
        private static readonly int Other = GameHost.LevelIndex("TrainStop");

        public SaveLoadTests()
        {
            StartGame();
        }

        private static PlayMakerFSM Fsm(string name)
        {
            return GameObject.Find(name).GetComponent<PlayMakerFSM>();
        }

        // The level and the frames its behaviour tree takes to finish.
        private static void Load(int level)
        {
            Application.LoadLevel(level);
            Engine.RunFrames(4);
        }

        // Leaves through the level loader (it saves), then rereads the file as Play does.
        private static void LeaveAndReread()
        {
            Services.LevelLoader.LoadLevel(Other);
            Engine.RunFrames(2);
            Services.SaveLoad.LoadCurrentProfile(false);
        }

        [Fact]
        public void FsmStateVariablesAndObjectComeBackFromTheFile()
        {
            GameHost.UseProfile("Anna");
            Load(Saved);
            PlayMakerFSM door = Fsm("Door");
            Assert.Equal("Closed", door.ActiveStateName);
            Click(door.gameObject);
            door.FsmVariables.BoolVariables[0].Value = true;
            door.FsmVariables.IntVariables[0].Value = 7;
            door.FsmVariables.FloatVariables[0].Value = 2.5f;
            door.FsmVariables.StringVariables[0].Value = "key";
            door.FsmVariables.Vector3Variables[0].Value = new Vector3(1f, 2f, 3f);
            door.FsmVariables.ColorVariables[0].Value = Color.red;
            GameObject.Find("Crate").transform.position = new Vector3(5f, 6f, 7f);
            GameObject.Find("Crate").renderer.enabled = false;

            LeaveAndReread();
            Assert.True(new FileInfo(SaveLoad.GetSavePath() + "/Anna.save").Length > 0);
            Assert.Equal(Other, Services.SaveLoad.CurrentProfile.CurrentLevel);
            Load(Saved);

            door = Fsm("Door");
            Assert.Equal("Open", door.ActiveStateName);
            Assert.True(door.FsmVariables.BoolVariables[0].Value);
            Assert.Equal(7, door.FsmVariables.IntVariables[0].Value);
            Assert.Equal(2.5f, door.FsmVariables.FloatVariables[0].Value);
            Assert.Equal("key", door.FsmVariables.StringVariables[0].Value);
            Assert.Equal(new Vector3(1f, 2f, 3f), door.FsmVariables.Vector3Variables[0].Value);
            Assert.Equal(Color.red, door.FsmVariables.ColorVariables[0].Value);
            GameObject crate = GameObject.Find("Crate");
            Assert.Equal(new Vector3(5f, 6f, 7f), crate.transform.position);
            Assert.False(crate.renderer.enabled);
            Assert.True(Services.SaveLoad.CurrentProfile.Hash.ContainsKey("Train2.Crate:TotalSaver"));
        }

        [Fact]
        public void DoorClickedToItsCheckpointIsFoundThereAfterARestart()
        {
            NewGame();
            ClickAndWait("L2_Train2", 60);
            GameObject door = GameObject.Find("Door");
            foreach (string state in new[] { "Open", "Checkpoint", "Past" })
            {
                Click(door);
                Assert.Equal(state, FsmState(door.transform));
            }
            ClickAndWait("GoBack_L01", 60);

            Restart();
            ClickAndWait("Splash", 2);
            ClickAndWait("PlayButton", 60);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            ClickAndWait("L2_Train2", 60);
            Assert.Equal("Checkpoint", FsmState("Door"));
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

        [Fact]
        public void StoryFlagsAreWrittenReadAndKeptInTheFile()
        {
            GameHost.UseProfile("Anna");
            Load(Saved);
            AssertFlagsRead();

            LeaveAndReread();
            System.Collections.Hashtable hash = Services.SaveLoad.CurrentProfile.Hash;
            Assert.Equal(true, hash["isCaneTaken"]);
            Assert.Equal(3, hash["clipNo"]);
            Assert.Equal(true, hash["L01.door"]);
            Load(Saved);
            AssertFlagsRead();
        }

        [Fact]
        public void CorruptProfileFileGivesAFreshFlaggedProfile()
        {
            var log = new List<string>();
            Application.RegisterLogCallback((text, stack, type) => log.Add(text));
            File.WriteAllText(SaveLoad.GetSavePath() + "/Bob.save", "not a profile");

            GameHost.UseProfile("Bob");

            Assert.Contains(log, line => line.StartsWith("Failed to deserialize"));
            Assert.Equal("Bob", Services.SaveLoad.CurrentProfile.Name);
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"]);
        }
    }
}
