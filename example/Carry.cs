using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Inventory and tools (G10, carried objects). Crossing holds the key an FSM carries (UseObject)
    /// to the chest (UseToolEvent) or the floor (ItemRelease), the fuse a tree takes (TakeObject)
    /// and fits in the socket (ApplyObject), the stand that wants the paper knife (ToolPlacement),
    /// the shelf taking the bulb a click carries there (ItemPlace) that lights the lamp, the workbench joining the axe's
    /// parts (CombineItems), the menu FSM sliding the services' menu and inventory
    /// (HideMenuAndInventory) and the devices FSM removing root quest_device objects, each of these
    /// two FSMs with a button a state.
    /// </summary>
    public static partial class GameHost
    {
        // The services root's parts the menu FSM slides, on the HUD layer: the inventory (the bar's
        // art along the panel's strip), the game menu strip at the top with its exit popup and borders
        // (the popup menu is added to it).
        private static GameObject BuildSlidingMenu(GameObject root)
        {
            LogicSprite(Child(root, "inventory"), "bar", new Vector3(0f, -340f, 1f), 0f);
            GameObject menu = Child(root, "GameMenu");
            LogicSprite(menu, "strip", new Vector3(0f, 364f, 1f), 0f);
            Child(menu, "ExitPopup");
            Child(menu, "LeftBorder").transform.position = new Vector3(-600f, 0f, 0f);
            Child(menu, "RightBorder").transform.position = new Vector3(600f, 0f, 0f);
            SetLayer(root.transform.Find("inventory").gameObject, "HUD");
            return menu;
        }

        private static void BuildCrossing()
        {
            SceneCamera();
            _nodeId = 0;
            var root = new GameObject("Crossing");
            root.SetActive(false);

            // The key: a click carries it; put back it goes to Back, used to Used.
            var key = LogicSprite(root, "Key", new Vector3(-500f, 200f, 0f), 60f).AddComponent<PlayMakerFSM>();
            key.Fsm.AddState("Idle");
            key.Fsm.AddState("Carry").Add<UseObject>(a =>
            {
                a._isTrue = FsmEvent.GetFsmEvent("Used");
                a._isFalse = FsmEvent.GetFsmEvent("Back");
            }).AddTransition("Used", "Used").AddTransition("Back", "Back");
            key.Fsm.AddState("Used");
            key.Fsm.AddState("Back");
            key.Fsm.AddGlobalTransition("MOUSE DOWN", "Carry");
            UseTarget(root, "Chest", -300f, 200f, "Open").Fsm.GetState("Wait").Add<UseToolEvent>(a =>
            {
                a.toolPrefabs = new FsmGameObject[] { key.gameObject };
                a.firesEvents = new[] { FsmEvent.GetFsmEvent("Open") };
                a.onFinish = UseToolEvent.OnFinish.Drop;
            });
            Set(Target(root, "Floor", -500f, -100f).AddComponent<ItemRelease>(), "_takenObjectRelsease", true);

            // A click takes the fuse; carried, it fits the socket; a right click puts it back.
            GameObject fuse = LogicSprite(root, "Fuse", new Vector3(-100f, 200f, 0f), 60f);
            GameObject socket = Target(root, "Socket", 100f, 200f);
            GameObject carry = Child(root, "Carry");
            LogicTree<Sequence>(carry, "Sequence", true,
                LogicNode<ClickDetection>(carry, "Click", "_target", fuse),
                LogicTree<Parallel>(carry, "Parallel", false,
                    LogicNode<TakeObject>(carry, "Take", "_target", fuse),
                    LogicNode<ApplyObject>(carry, "Apply", "_target", socket, "_name", "Fuse")));

            // The stand, as deep as the held tool's depth, wants the paper knife.
            GameObject stand = Target(root, "Stand", 300f, 200f);
            stand.GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 1000f);
            GameObject place = Child(root, "Place");
            LogicTree<Sequence>(place, "Sequence", true,
                LogicNode<ToolPlacement>(place, "Placement", "_target", stand, "_toolName", "L01S1_PaperKnife"));

            // The shelf takes the bulb (not the cup resting on it) and lights the lamp.
            GameObject shelf = Target(root, "Shelf", -250f, -100f);
            shelf.AddComponent<BoxColliderGear>();
            var item = shelf.AddComponent<ItemPlace>();
            Set(item, "_items", new[] { "Bulb" });
            Set(item, "_action", shelf.AddComponent<ActiveAction>());
            GameObject lamp = LogicSprite(root, "Lamp", new Vector3(-250f, 50f, 0f), 0f);
            lamp.SetActive(false);
            Set(item, "_actionObject", new MyParams { go = lamp });
            LogicSprite(root, "Cup", new Vector3(-290f, -100f, 0f), 40f).AddComponent<Rigidbody>().useGravity = false;
            GameObject bulb = LogicSprite(root, "Bulb", new Vector3(-100f, -100f, 0f), 40f);
            bulb.AddComponent<Rigidbody>().useGravity = false;
            GameObject carryBulb = Child(root, "CarryBulb");
            LogicTree<Sequence>(carryBulb, "Sequence", true,
                LogicNode<ClickDetection>(carryBulb, "Click", "_target", bulb),
                LogicNode<TakeObject>(carryBulb, "Take", "_target", bulb));

            GameObject axe = Engine.CreatePrefab("Prefabs/Crossing/Axe", "Axe");
            Set(Target(root, "Workbench", 500f, 200f).AddComponent<CombineItems>(), "_combinePrefab", axe);
            Child(root, "Handle").tag = "CombineItem";
            Child(root, "Blade").tag = "CombineItem";

            GameObject goBack = Child(root, "GoBack");
            PlayMakerFSM menu = Listen(Child(root, "Menu"), "Hide", "Show");
            menu.Fsm.GetState("Hide").Add<HideMenuAndInventory>(a => a._goBack = goBack);
            menu.Fsm.GetState("Show").Add<HideMenuAndInventory>(a => { a._goBack = goBack; a._hide = false; });
            EventButtons(root, menu, 100f, 0f, "Hide", "Show");

            // Two root devices and one on the rack; One removes the first, All the rest.
            new GameObject("quest_device");
            new GameObject("quest_device");
            Child(Child(root, "Rack"), "quest_device");
            PlayMakerFSM devices = Listen(Child(root, "Devices"), "One", "All", "Done");
            devices.Fsm.GetState("One").Add<DestroySpecifiedDevice>(a => { a.OnlyFirstFinded = true; a.OnFinish = FsmEvent.GetFsmEvent("Done"); });
            devices.Fsm.GetState("All").Add<DestroySpecifiedDevice>(a => a.OnFinish = FsmEvent.GetFsmEvent("Done"));
            EventButtons(root, devices, 300f, 0f, "One", "All");
            root.SetActive(true);
        }
    }
}
