using System.Collections.Generic;
using System.Linq;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Inventory and tools (G10, bar and tools). The tool prefabs (Prefabs/Tools/*, the bar's
    /// ToolPrefabList) are the game's items with their label ids. ConstructionSite holds the
    /// shelf whose FSM takes, replaces and removes tools and checks the hand and the lock (a state
    /// an event, sent by a button a state), the door (UseTool: the paper knife opens it), the box (UseToolEvent: one event a
    /// tool), the crate (UseToolHide: the lens), the blueprint tube AddObjectToInventory flies in
    /// (after O) and a tree that adds five tools and a missing one by name (after T).
    /// </summary>
    public static partial class GameHost
    {
        // The tools and their label ids (Language.xml), the first five the ones the tree adds.
        private static readonly (string Name, int Label)[] ToolLabels =
        {
            ("L01S1_Screws", 702), ("L01S0_Cloth", 703), ("L01S2_Film", 704), ("L01S4_Lens", 705),
            ("L01S1_PaperKnife", 701), ("L01S4_EmptyReel", 706), ("L01S0_BlueprintTube", 707)
        };

        // A tool, tagged Tool (the hint finds an item's tools by it): 100 by 100 (half size in a
        // 50-wide slot), its sprite, and the hover label prefab.
        private static List<GameObject> BuildToolPrefabs()
        {
            GameObject label = Engine.CreatePrefab("Prefabs/HUD/ToolLabel", "ToolLabel");
            label.AddComponent<TextMesh>();
            label.AddComponent<MeshRenderer>();
            var tools = new List<GameObject>();
            foreach (var item in ToolLabels)
            {
                GameObject tool = Engine.CreatePrefab("Prefabs/Tools/" + item.Name, item.Name);
                tool.tag = "Tool";
                tool.AddComponent<exSprite>();
                var component = tool.AddComponent<Tool>();
                tool.GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f);
                Set(component, "_textLabelId", item.Label);
                Set(component, "_labelPrefab", label);
                tools.Add(tool);
            }
            return tools;
        }

        public static GameObject ToolPrefab(string name)
        {
            return (GameObject)Resources.Load("Prefabs/Tools/" + name);
        }

        private static void BuildConstructionSite()
        {
            SceneCamera();
            var root = new GameObject("Tools");
            root.SetActive(false);
            _nodeId = 0;

            PlayMakerFSM shelf = Listen(Target(root, "Shelf", -500f, 200f), "Take", "Replace", "Remove", "Check");
            shelf.FsmVariables.Add(new FsmBool("taken"), new FsmBool("locked"));
            shelf.Fsm.GetState("Take").Add<TakeTool>(a => { a.toolPrefab = ToolPrefab("L01S1_PaperKnife"); a.waitForFinish = true; })
                .AddTransition("FINISHED", "Idle");
            shelf.Fsm.GetState("Replace").Add<ReplaceTool>(a =>
            {
                a.toolPrefab = ToolPrefab("L01S1_Screws");
                a.toolPrefabIsIn = ToolPrefab("L01S2_Film");
                a.toolPrefabForReplace = ToolPrefab("L01S4_EmptyReel");
                a.waitForFinish = true;
            }).AddTransition("FINISHED", "Idle");
            shelf.Fsm.GetState("Remove").Add<RemoveTool>(a => a.toolPrefabIsIn = ToolPrefab("L01S4_EmptyReel"));
            shelf.Fsm.GetState("Check").Add<IsAnyToolTaken>(a => a.store = new FsmBool("taken"))
                .Add<GetInvIsLocked>(a => a.store = new FsmBool("locked"));
            // Right of the shelf, a button a state, each sending the shelf its event.
            EventButtons(root, shelf, -200f, 300f, "Take", "Replace", "Remove", "Check");

            // Any left click with a tool held that misses the door sends falseEvent (the click
            // that takes the tool too): Wrong notes the hand and goes back to Wait.
            PlayMakerFSM door = UseTarget(root, "L01S1_ConvertActivator", 400f, 150f, "Wrong");
            door.FsmVariables.Add(new FsmBool("held"));
            door.Fsm.GetState("Wrong").Add<IsAnyToolTaken>(a => a.store = new FsmBool("held")).AddTransition("FINISHED", "Wait");
            door.Fsm.GetState("Wait").Add<UseTool>(a =>
            {
                a.toolPrefabs = new FsmGameObject[] { ToolPrefab("L01S1_PaperKnife") };
                a.falseEvent = FsmEvent.GetFsmEvent("Wrong");
            });

            PlayMakerFSM box = UseTarget(root, "L01S2_BoxActivator", 400f, -150f, "Screws", "Cloth");
            box.Fsm.GetState("Wait").Add<UseToolEvent>(a =>
            {
                a.toolPrefabs = new FsmGameObject[] { ToolPrefab("L01S1_Screws"), ToolPrefab("L01S0_Cloth") };
                a.firesEvents = new[] { FsmEvent.GetFsmEvent("Screws"), FsmEvent.GetFsmEvent("Cloth") };
                a.onFinish = UseToolEvent.OnFinish.Drop;
            });

            PlayMakerFSM crate = UseTarget(root, "L01S1_ProjectorActivator", -400f, -150f);
            crate.Fsm.GetState("Wait").Add<UseToolHide>(a =>
            {
                a.toolPrefabs = new FsmGameObject[] { ToolPrefab("L01S4_Lens") };
                a.animationTime = 1f;
                a.ReleaseAfterAnimation = true;
            });

            GameObject tube = Target(root, "L01S0_BlueprintTube", -400f, 150f);
            tube.AddComponent<MeshRenderer>();
            var addObject = Node<AddObjectToInventory>(ToolTree(root, "AddObject", KeyCode.O));
            addObject.GetTargetType();
            addObject.target = tube;
            Set(addObject, "_message", "");
            addObject.GetComponent<Sequence>().AddAction(addObject);

            GameObject addTools = ToolTree(root, "AddTools", KeyCode.T);
            foreach (string name in ToolLabels.Take(5).Select(t => t.Name).Concat(new[] { "L01S9_Missing" }))
            {
                var add = Node<AddTool>(addTools);
                Set(add, "_name", name);
                addTools.GetComponent<Sequence>().AddAction(add);
            }
            root.SetActive(true);
        }

        // A scene object with a 100 by 100 collider at (x, y).
        private static GameObject Target(GameObject root, string name, float x, float y)
        {
            var go = Child(root, name);
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
            return go;
        }

        // A tool lying in a level at a place in the scene, taken by a click on its 60-unit box.
        private static Tool LyingTool(GameObject go, Vector3 position)
        {
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
            go.AddComponent<Rigidbody>();
            return go.AddComponent<Tool>();
        }

        // A target whose FSM waits in "Wait" and goes to the state named after each event.
        private static PlayMakerFSM UseTarget(GameObject root, string name, float x, float y, params string[] events)
        {
            var fsm = Target(root, name, x, y).AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Wait").AddTransition("FINISHED", "Used");
            fsm.Fsm.AddState("Used");
            foreach (string state in events)
            {
                fsm.Fsm.GetState("Wait").AddTransition(state, state);
                fsm.Fsm.AddState(state);
            }
            return fsm;
        }

        // A root Sequence that waits for the key, its leaves added after.
        private static GameObject ToolTree(GameObject root, string name, KeyCode key)
        {
            var go = Child(root, name);
            var sequence = Node<Sequence>(go);
            sequence.root = true;
            var press = Node<KeyPress>(go);
            Set(press, "_keyCode", key);
            sequence.AddAction(press);
            return go;
        }
    }
}
