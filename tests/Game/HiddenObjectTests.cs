using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G9 part 1: hidden objects listed in the HUD's tab and found by clicks; the last find ends the
    /// scene (HeddenLocation, the behaviour-tree leaves); frantic clicks blow up the cursor.
    /// </summary>
    public class HiddenObjectTests : SceneTest
    {
        public HiddenObjectTests()
        {
            StartGame();
        }

        private static Transform Tab
        {
            get { return Services.HUD.TabList.transform; }
        }

        private static Color LabelColor(string item)
        {
            return Tab.Find(item + "_label").renderer.material.color;
        }

        // A click on the item, then the collapse's time.
        private static void Find(string item)
        {
            Click(GameObject.Find(item));
            Engine.RunFrames(50);
        }

        [Fact]
        public void ListedItemsAreFoundAndTheLastFindShowsTheDoor()
        {
            Load("CabinetHO");
            Transform cup = Tab.Find("Cup_label"), key = Tab.Find("Key_label");
            Assert.Equal("cup", cup.GetComponent<TextMesh>().text);
            Assert.Equal(Tab.position + new Vector3(0f, 0f, -1f), cup.position);
            Assert.Equal(Tab.position + new Vector3(110f, 0f, -1f), key.position);
            Assert.Equal(Color.green, LabelColor("Key"));
            Assert.Equal(3, HiddenObject.NHiddenObjects);

            Color atCollapse = Color.clear;
            HiddenObject.onCollapsed += (sender, e) => atCollapse = LabelColor(sender.name);
            GameObject item = GameObject.Find("Cup");
            Find("Cup");
            Assert.Equal(Vector3.zero, item.transform.localScale);
            Assert.False(item.renderer.enabled);
            Assert.Equal(LayerMask.NameToLayer("Ignore Raycast"), item.layer);
            Assert.Equal(1, HiddenObject.NCollectedObjects);
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), atCollapse);
            Assert.Equal(1, cup.childCount);
            Assert.Equal(Toggle.State.ToggledOn, Services.HUD.TabsToggle.state);
            Assert.True(Tab.gameObject.activeSelf);

            GameObject door = GameObject.Find("Scene").transform.Find("Door").gameObject;
            Find("Key");
            Assert.False(door.activeSelf);
            Find("Vase");
            Assert.True(door.activeSelf);
        }

        // Gap 2: the first scene's HeddenLocation, gone, no longer stops the next one's; its
        // ScreenFader fades on to the next level.
        [Fact]
        public void NextSearchsLastFindShowsItsOwnDoor()
        {
            Load("CabinetHO");
            foreach (string item in new[] { "Cup", "Key", "Vase" })
                Find(item);
            Load("TrainHO");
            Transform gate = GameObject.Find("Scene").transform.Find("Gate");
            Find("Ring");
            Assert.True(gate.gameObject.activeSelf);
            Engine.RunFrames(55);
            Assert.Equal("PlateHO", Application.loadedLevelName);
        }

        // Each search entered from its level's control and found through: the door its end shows
        // (PlateHO's after TrainHO's fader) leads back to the level.
        [Theory]
        [InlineData("HenrysCabinet", "CabinetHO")]
        [InlineData("Train2", "TrainHO")]
        [InlineData("Storage", "LockerHO")]
        public void SearchEnteredFromItsLevelLeadsBackThere(string level, string search)
        {
            Enter(level, search);
            for (int step = 0; step < 20 && Application.loadedLevelName != level; step++)
            {
                HiddenObject item = Items().FirstOrDefault(h => h.Collectible && !h.Collapsed);
                if (item != null)
                    ClickAndWait(item.gameObject, 50);
                else if (GameObject.Find("Scene/Door") != null)
                    ClickAndWait("Scene/Door", 70);
                else
                    Engine.RunFrames(60);
            }
            Assert.Equal(level, Application.loadedLevelName);
        }

        // A finished search, left by the strip's go-to-menu and Play, comes back with its door,
        // which leads back to its level.
        [Fact]
        public void FinishedSearchKeepsItsDoorAfterAMenuTrip()
        {
            NewGame();
            ClickAndWait("Enter CabinetHO", 5);
            foreach (HiddenObject item in Items().Where(h => h.Collectible))
                ClickAndWait(item.gameObject, 50);
            MenuTrip();
            Assert.Equal("CabinetHO", Application.loadedLevelName);
            ClickAndWait("Scene/Door", 70);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
        }

        // Gap 1: the list and the inventory tab follow each click on the toggle.
        [Fact]
        public void TabToggleShowsAndHidesTheList()
        {
            Load("CabinetHO");
            Engine.RunFrames(60);
            Toggle toggle = Services.HUD.TabsToggle;
            toggle.SetToggledOff();
            Assert.False(Tab.gameObject.activeSelf);
            Assert.True(Services.HUD.TabInventory.gameObject.activeSelf);

            Click(toggle.gameObject, Services.HUDCamera);
            Assert.True(Tab.gameObject.activeSelf);
            Assert.True(Tab.Find("Cup_label").gameObject.activeSelf);
            Assert.False(Services.HUD.TabInventory.gameObject.activeSelf);

            Click(toggle.gameObject, Services.HUDCamera);
            Assert.False(Tab.gameObject.activeSelf);
        }

        // Entered with a tool held and left after the tool went back, the toggle keeps its value
        // (it flipped to on unseen), so the next click shows the list.
        [Fact]
        public void ToggleHoveredWithAToolHeldKeepsItsValue()
        {
            Load("ConstructionSite");
            Press(KeyCode.T);
            Engine.RunFrames(15);
            Toggle toggle = Services.HUD.TabsToggle;
            Click(Services.HUD.TabInventory.transform.Find("Inventory/L01S0_Cloth").gameObject, Services.HUDCamera);
            Input.SetMousePosition(Services.HUDCamera.WorldToScreenPoint(toggle.transform.position));
            Engine.RunFrame();
            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrame();
            Assert.Equal(Toggle.State.ToggledOff, toggle.state);
            Click(toggle.gameObject, Services.HUDCamera);
            Assert.True(Tab.gameObject.activeSelf);
        }

        // Gap 3: AddHiddenLabel lists its target once, though the target's Awake listed it too.
        [Fact]
        public void TreeListsOnePlateLabelReddensItAndClearsTheTabAfterTheFind()
        {
            typeof(HiddenObject).GetField("_random", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new System.Random(0));
            Load("PlateHO");
            Engine.RunFrames(3);
            Assert.Single(Tab.Cast<Transform>(), t => t.name == "Plate_label");
            Assert.Equal(new Color(1f, 0f, 0f, 0.5f), LabelColor("Plate"));

            Find("Plate");
            Engine.RunFrames(3);
            Assert.Equal(ActionState.Complete, GameObject.Find("Logic").GetComponent<HiddenObjectsColected>().state);
            Assert.Equal(0, Tab.childCount);
        }

        private static HiddenObject[] Items()
        {
            return GameObject.Find("Scene").GetComponentsInChildren<HiddenObject>();
        }

        // Three quick clicks on empty scene at the game's cap of 15 labels: the cursor blows up and
        // is locked from 0.6 s until 2 s, and the ordinary labels move to items that were unlisted.
        [Fact]
        public void FranticClicksBlowUpTheCursorAndMoveTheLabels()
        {
            Load("LockerHO");
            HiddenObject[] listed = Items().Where(h => h.Collectible && !h.Consistent).ToArray();
            HiddenObject[] unlisted = Items().Where(h => !h.Collectible).ToArray();
            Assert.Equal(14, listed.Length);
            for (int i = 0; i < 3; i++)
                Click(new Vector3(0f, 200f, 0f));
            Assert.False(Services.Cursor.renderer.enabled);
            Assert.True(Services.Cursor.GetComponentInChildren<ParticleEmitter>().emit);
            Engine.RunFrames(25);
            Assert.False(Screen.lockCursor);
            Engine.RunFrames(10);
            Assert.True(Screen.lockCursor);
            Engine.RunFrames(60);
            Assert.True(Screen.lockCursor);
            Engine.RunFrames(10);
            Assert.False(Screen.lockCursor);
            Assert.True(Services.Cursor.renderer.enabled);

            HiddenObject[] moved = unlisted.Where(h => h.Collectible).ToArray();
            Assert.Equal(14, moved.Length);
            Assert.All(listed, h => Assert.False(h.Collectible));
            string[] labels = Tab.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray();
            Assert.Equal(moved.Select(h => h.name + "_label").Append("Clock_label").OrderBy(n => n), labels);
            Assert.Equal(15, HiddenObject.NHiddenObjects);
        }

        // Clicks on the HUD strip, or a find among them, start the count over; gap 5: an item left
        // unlisted by the cap has its collider shrunk to nothing and takes no click.
        [Fact]
        public void ClicksOnTheHudStripOrAFindStartTheCountOver()
        {
            Load("LockerHO");
            for (int i = 0; i < 3; i++)
                Click(new Vector3(0f, -300f, 0f), Services.GUICamera);
            Engine.RunFrames(60);
            Assert.True(Services.Cursor.renderer.enabled);
            HiddenObject unlisted = Items().First(h => !h.Collectible);
            Assert.Equal(Vector3.zero, unlisted.GetComponent<BoxCollider>().size);
            Click(unlisted.gameObject);
            Click(new Vector3(0f, 200f, 0f));
            Click(GameObject.Find("Clock"));
            Engine.RunFrames(50);
            Assert.Equal(1, HiddenObject.NCollectedObjects);
            Assert.True(Services.Cursor.renderer.enabled);
            Assert.False(Screen.lockCursor);
        }
    }
}
