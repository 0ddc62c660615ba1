using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The level whose state the profile keeps (G4), built as Train2: a door whose FSM (saved by its
    /// Savable; each click takes it a state on) holds one variable of each saved type, set as it
    /// opens, and a checkpoint state, an exit back to HenrysCabinet, a crate a click hides, kept by
    /// its TotalSaver, an FSM that writes and reads story flags, and a behaviour tree that sets and
    /// tests a level flag. Everything is built under inactive objects and woken together.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildTrain2()
        {
            SceneCamera();

            // Closed -click-> Open -click-> Checkpoint (SaveCheckPoint) -click-> Past.
            var door = new GameObject("Door");
            door.SetActive(false);
            door.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
            var fsm = door.AddComponent<PlayMakerFSM>();
            fsm.FsmName = "Door";
            fsm.FsmVariables.Add(new FsmBool("opened"), new FsmInt("count"), new FsmFloat("weight"),
                new FsmString("word"), new FsmVector3("spot"), new FsmColor("tint"));
            fsm.Fsm.AddState("Closed").AddTransition("MOUSE UP", "Open");
            fsm.Fsm.AddState("Open").Add<SetBoolValue>(a => { a.boolVariable = new FsmBool("opened"); a.boolValue = true; })
                .Add<SetIntValue>(a => { a.intVariable = new FsmInt("count"); a.intValue = 7; })
                .Add<SetFloatValue>(a => { a.floatVariable = new FsmFloat("weight"); a.floatValue = 2.5f; })
                .Add<SetStringValue>(a => { a.stringVariable = new FsmString("word"); a.stringValue = "key"; })
                .Add<SetVector3Value>(a => { a.vector3Variable = new FsmVector3("spot"); a.vector3Value = new Vector3(1f, 2f, 3f); })
                .Add<SetColorValue>(a => { a.colorVariable = new FsmColor("tint"); a.color = Color.red; })
                .AddTransition("MOUSE UP", "Checkpoint");
            fsm.Fsm.AddState("Checkpoint").Add<SaveCheckPoint>().AddTransition("MOUSE UP", "Past");
            fsm.Fsm.AddState("Past");
            door.AddComponent<Savable>();
            door.SetActive(true);
            Exit("toCabinet", new Vector3(-400f, 0f, 0f), null, LevelIndex("HenrysCabinet"));

            var crate = new GameObject("Crate");
            crate.SetActive(false);
            crate.transform.position = new Vector3(200f, -100f, 0f);
            crate.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
            crate.AddComponent<MeshRenderer>();
            crate.AddComponent<exSprite>();
            Pressed(crate).Add<EnableRenderer>(a => { a.gameObject = new FsmOwnerDefault(); a.enable = false; });
            crate.AddComponent<TotalSaver>();
            crate.SetActive(true);

            // Test: the cane flag set leads to Read, else Set writes both flags and tests again.
            var flags = new GameObject("Flags");
            flags.SetActive(false);
            var flagFsm = flags.AddComponent<PlayMakerFSM>();
            flagFsm.FsmName = "Flags";
            flagFsm.FsmVariables.Add(new FsmInt("clip"), new FsmInt("dagger"));
            flagFsm.Fsm.AddState("Test").Add<GlobalBoolTest>(a =>
            {
                a.boolVariable = GlobalBool.isCaneTaken;
                a.isTrue = FsmEvent.GetFsmEvent("TAKEN");
                a.isFalse = FsmEvent.GetFsmEvent("NOT TAKEN");
            }).AddTransition("TAKEN", "Read").AddTransition("NOT TAKEN", "Set");
            flagFsm.Fsm.AddState("Set")
                .Add<SetGlobalBool>(a => { a.boolVar = GlobalBool.isCaneTaken; a.value = true; })
                .Add<SetGlobalInt>(a => { a.intVar = GlobalInt.clipNo; a.intValue = 3; })
                .AddTransition("FINISHED", "Test");
            flagFsm.Fsm.AddState("Read")
                .Add<GetGlobalInt>(a => { a.intVar = GlobalInt.clipNo; a.storeInt = new FsmInt("clip"); })
                .Add<GetGlobalInt>(a => { a.intVar = GlobalInt.daggerUseCount; a.storeInt = new FsmInt("dagger"); });
            flags.SetActive(true);

            // The root Sequence: SetFlag L01.door, then GetFlag L01.door == true.
            var logic = new GameObject("Logic");
            logic.SetActive(false);
            var sequence = logic.AddComponent<Sequence>();
            sequence.root = true;
            sequence.id = 1;
            var setFlag = logic.AddComponent<SetFlag>();
            var getFlag = logic.AddComponent<GetFlag>();
            int id = 2;
            foreach (LogicAction leaf in new LogicAction[] { setFlag, getFlag })
            {
                leaf.id = id++;
                Set(leaf, "_levelName", "L01");
                Set(leaf, "_key", "door");
                sequence.AddAction(leaf);
            }
            logic.SetActive(true);
        }
    }
}
