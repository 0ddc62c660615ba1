using Actions;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G10, carried objects, in Crossing: the key carried, put back and used on the chest or dropped
    /// on the floor; the fuse taken and applied while a tool is taken; tools placed or released;
    /// the bulb placed; parts combined; the menu and inventory slid away; quest devices removed.
    /// </summary>
    public class CarryTests : SceneTest
    {
        public CarryTests()
        {
            StartGame();
        }

        private static ActionState Node(string path)
        {
            return GameObject.Find(path).GetComponent<LogicAction>().state;
        }

        private static void MoveTo(Vector3 world)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
            Engine.RunFrames(2);
        }

        // A new game's cabinet: the desk opens the zone holding the screws and the knife, taken to
        // the bar; the exit to Train2 saves them, so Crossing's bar holds them.
        private static void TakeScrewsAndKnife()
        {
            NewGame();
            ClickAndWait("ToS1_Desk", 1);
            PickUp("L01S1_Screws");
            PickUp("L01S1_PaperKnife");
            ClickAndWait("L2_Train2", 60);
            Load("Crossing");
        }

        private static void Take(string tool)
        {
            Click(Services.HUD.TabInventory.transform.Find("Inventory/" + tool).gameObject, Services.HUDCamera);
        }

        [Fact]
        public void KeyIsCarriedPutBackByARightClickAndUsedOnTheChest()
        {
            Load("Crossing");
            GameObject key = GameObject.Find("Key");
            Vector3 home = key.transform.position;
            Click(key);
            Assert.Equal("Carry", FsmState("Key"));
            Assert.Same(key, Services.HUD.TabInventory.TakenObject);
            Assert.Same(key.GetComponent<PlayMakerFSM>().Fsm, Services.HUD.TabInventory.TakenObjectFsm);
            Assert.Equal(LayerMask.NameToLayer("HUD"), key.layer);
            Assert.False(key.collider.enabled);
            MoveTo(new Vector3(0f, 0f, 0f));
            Assert.Equal(new Vector3(0f, 0f, -70f), key.transform.position);

            ClickScreen(Input.mousePosition, 1);
            Assert.Equal("Back", FsmState("Key"));
            Assert.Equal(home, key.transform.position);
            Assert.Equal(0, key.layer);
            Assert.True(key.collider.enabled);
            Assert.Null(Services.HUD.TabInventory.TakenObject);
            Assert.Null(Services.HUD.TabInventory.TakenObjectFsm);

            Click(key);
            Click(GameObject.Find("Chest"));
            Assert.Equal("Open", FsmState("Chest"));
            Assert.Equal("Used", FsmState("Key"));
            Assert.Equal(home, key.transform.position);
            Assert.Null(Services.HUD.TabInventory.TakenObjectFsm);
        }

        // A click elsewhere leaves ApplyObject running, one on the socket completes it; a tool taken
        // meanwhile follows the mouse; a right click puts both back.
        [Fact]
        public void FuseIsAppliedToTheSocketAndATakenToolFollowsTheMouse()
        {
            TakeScrewsAndKnife();
            GameObject fuse = GameObject.Find("Fuse");
            Click(fuse);
            Engine.RunFrames(3);
            Assert.Same(fuse, Services.HUD.TabInventory.TakenObject);
            Assert.Equal(LayerMask.NameToLayer("Ignore Raycast"), fuse.layer);
            MoveTo(new Vector3(0f, 100f, 0f));
            Assert.InRange(Vector3.Distance(new Vector3(0f, 100f, 0f), fuse.transform.position), 0f, 0.01f);
            ClickScreen(Input.mousePosition);
            Assert.Equal(ActionState.Running, Node("Carry/Apply"));
            Click(GameObject.Find("Socket"));
            Assert.Equal(ActionState.Complete, Node("Carry/Apply"));

            Take("L01S1_Screws");
            Tool screws = Services.HUD.TabInventory.TakenTool;
            MoveTo(new Vector3(0f, 50f, 0f));
            Assert.InRange(Vector2.Distance(new Vector2(0f, 50f), screws.transform.position), 0f, 0.01f);
            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            Assert.Equal(new Vector3(-100f, 200f, 0f), fuse.transform.position);
            Assert.Equal(0, fuse.layer);
            Assert.Null(Services.HUD.TabInventory.TakenObject);
            Assert.Equal(ActionState.Complete, Node("Carry/Parallel"));
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.Same(Services.HUD.TabInventory.transform.Find("Inventory"), screws.transform.parent);
        }

        // The screws on the stand fly back and the leaf runs on; the floor drops the key (Back); the
        // knife on the stand completes the leaf, then the floor flies it back.
        [Fact]
        public void ToolsArePlacedOrReleasedAndTheKeyDropped()
        {
            TakeScrewsAndKnife();
            Vector3 stand = GameObject.Find("Stand").transform.position;
            Take("L01S1_Screws");
            MoveTo(stand);
            ClickScreen(Input.mousePosition);
            Engine.RunFrames(55);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.Equal(ActionState.Running, Node("Place/Placement"));

            // The stand still holds the screws to send back: the key's click flies them home again.
            Click(GameObject.Find("Key"));
            Engine.RunFrames(55);
            Click(GameObject.Find("Floor"));
            Assert.Equal("Back", FsmState("Key"));
            Assert.Null(Services.HUD.TabInventory.TakenObject);

            Take("L01S1_PaperKnife");
            MoveTo(stand);
            ClickScreen(Input.mousePosition);
            Assert.Equal(ActionState.Complete, Node("Place/Placement"));
            Click(GameObject.Find("Floor"));
            Engine.RunFrames(60);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.Equal(2, Services.HUD.TabInventory.transform.Find("Inventory").childCount);
        }

        // A click on the shelf with the cup on it does nothing; with the bulb on it the bulb goes,
        // the carry ends (the hand empty, the arrow back, nothing thrown) and the lamp fades in; a
        // second click, with no bulb, leaves it lit. The workbench turns the parts into the axe.
        [Fact]
        public void BulbIsPlacedOnTheShelfAndPartsCombined()
        {
            Load("Crossing");
            var exceptions = Exceptions();
            GameObject shelf = GameObject.Find("Shelf");
            Click(shelf);
            Assert.NotNull(GameObject.Find("Cup"));
            Assert.Null(GameObject.Find("Lamp"));
            Click(GameObject.Find("Bulb"));
            Click(shelf);
            Assert.Null(GameObject.Find("Bulb"));
            Engine.RunFrames(101);
            Assert.Empty(exceptions);
            Assert.True(ReferenceEquals(Services.HUD.TabInventory.TakenObject, null));
            Assert.Equal(CursorIcon.Arrow, Services.Cursor.Icon);
            Assert.Equal(1f, GameObject.Find("Lamp").renderer.material.color.a);
            Click(shelf);
            Assert.Equal(1f, GameObject.Find("Lamp").renderer.material.color.a);

            Click(GameObject.Find("Workbench"));
            Assert.Null(GameObject.Find("Handle"));
            Assert.Null(GameObject.Find("Blade"));
            Assert.NotNull(GameObject.Find("Axe(Clone)"));
        }

        // The menu's Hide button slides the inventory's bar down and the menu's strip up, closes the
        // exit popup, keeps the borders under the root and hides the back button; Show undoes it.
        // The devices' One removes the first root device, All the other a frame later and then
        // finishes; the rack's stays.
        [Fact]
        public void MenuAndInventorySlideAwayAndQuestDevicesGo()
        {
            Load("Crossing");
            Transform root = GameObject.Find("__Services").transform;
            Click(GameObject.Find("MenuHide"));
            Engine.RunFrames(51);
            Assert.Equal(-540f, root.Find("inventory/bar").position.y, 3);
            Assert.Equal(564f, root.Find("GameMenu/strip").position.y, 3);
            Assert.False(root.Find("GameMenu/ExitPopup").gameObject.activeSelf);
            Assert.Same(root, root.Find("LeftBorder").parent);
            Assert.Same(root, root.Find("RightBorder").parent);
            Assert.False(GameObject.Find("Crossing").transform.Find("GoBack").gameObject.activeSelf);
            Click(GameObject.Find("MenuShow"));
            Engine.RunFrames(51);
            Assert.Equal(-340f, root.Find("inventory/bar").position.y, 3);
            Assert.Equal(364f, root.Find("GameMenu/strip").position.y, 3);
            Assert.NotNull(GameObject.Find("GoBack"));

            PlayMakerFSM devices = GameObject.Find("Devices").GetComponent<PlayMakerFSM>();
            Click(GameObject.Find("DevicesOne"));
            Assert.Equal("Done", devices.ActiveStateName);
            Assert.NotNull(GameObject.Find("/quest_device"));
            Click(GameObject.Find("DevicesAll"));
            Assert.Null(GameObject.Find("/quest_device"));
            Assert.Equal("All", devices.ActiveStateName);
            Engine.RunFrame();
            Assert.Equal("Done", devices.ActiveStateName);
            Assert.NotNull(GameObject.Find("Rack/quest_device"));
        }
    }
}
