using System.Linq;
using Actions;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G10, bar and tools, in ConstructionSite: tools fly into the bar, are taken, flown back and
    /// used on the door, box and crate; the arrows scroll a fifth tool in; replace, remove, an object
    /// flown in, the bar kept over a level load, and the unlocked panel sliding on hover.
    /// </summary>
    public class ToolTests : SceneTest
    {
        private static readonly int Site = GameHost.LevelIndex("ConstructionSite");

        public ToolTests()
        {
            StartGame();
            Application.LoadLevel(Site);
            Engine.RunFrames(2);
        }

        private static Transform Bar { get { return Services.HUD.TabInventory.transform.Find("Inventory"); } }

        private static Tool InBar(string name)
        {
            return Bar.Find(name).GetComponent<Tool>();
        }

        // Slot i of the bar (230 wide, four 50-wide slots, 7 padding each), 10 in front of it.
        private static Vector3 Slot(int i)
        {
            return new Vector3(-86.5f + 57f * i, 0f, -10f);
        }

        private static readonly Vector3 Parked = new Vector3(0f, -120f, -10f);

        private static PlayMakerFSM Fsm(string name)
        {
            return GameObject.Find(name).GetComponent<PlayMakerFSM>();
        }

        private static string Box()
        {
            Engine.RunFrame();
            return ((MessageBox)Object.FindObjectsOfType(typeof(MessageBox)).Single()).GetComponentInChildren<TextMesh>().text.TrimEnd();
        }

        private static void Take(string name)
        {
            Click(InBar(name).gameObject, Services.HUDCamera);
        }

        // The five tools the tree adds after T (the sixth name is not a tool).
        private static void AddFive()
        {
            Press(KeyCode.T);
            Engine.RunFrames(15);
        }

        [Fact]
        public void TakenToolFliesInIsPickedUpFlownBackAndOpensTheDoor()
        {
            PlayMakerFSM shelf = Fsm("Shelf");
            Click(GameObject.Find("ShelfTake"));
            Assert.Contains(102, HintsUtil.PlayerItemList);
            Engine.RunFrame();
            Assert.True(Services.HUD.TabInventory.ToolIsFlying);
            Assert.True(Global("00Sys_isESCBlocked").Value);
            Engine.RunFrames(25);
            Assert.Equal(new Vector3(8f, 69f, -90f), GameObject.Find("L01S1_PaperKnife").transform.position);
            Assert.Equal("Paper knife", GameObject.Find("NewToolWindow(Clone)/ItemName").GetComponent<TextMesh>().text);

            ClickScreen(new Vector3(100f, 100f));
            Engine.RunFrames(24);
            Assert.Equal("Take", shelf.ActiveStateName);
            Engine.RunFrames(3);
            Assert.Equal("Idle", shelf.ActiveStateName);
            Assert.Null(GameObject.Find("NewToolWindow(Clone)"));
            Tool knife = InBar("L01S1_PaperKnife");
            Assert.Single(Object.FindObjectsOfType(typeof(Tool)));
            Assert.Equal(Slot(0), knife.transform.localPosition);
            Assert.False(Global("00Sys_isESCBlocked").Value);

            // Hovered, it shows its label; taken, it leaves the bar and follows the mouse.
            Input.SetMousePosition(Services.HUDCamera.WorldToScreenPoint(knife.transform.position));
            Engine.RunFrames(8);
            Assert.Equal("Paper knife", knife.GetComponentInChildren<TextMesh>().text);
            Take("L01S1_PaperKnife");
            Assert.Same(knife, Services.HUD.TabInventory.TakenTool);
            Click(GameObject.Find("ShelfCheck"));
            Assert.True(shelf.FsmVariables.GetFsmBool("taken").Value);
            Assert.Null(knife.transform.parent);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(100f, 50f, 0f)));
            Engine.RunFrame();
            Assert.InRange(Vector2.Distance(new Vector2(100f, 50f), knife.transform.position), 0f, 0.01f);

            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.Same(Bar, knife.transform.parent);
            Assert.Equal(Slot(0), knife.transform.localPosition);

            Take("L01S1_PaperKnife");
            Click(GameObject.Find("L01S1_ConvertActivator"));
            Assert.Equal("Used", Fsm("L01S1_ConvertActivator").ActiveStateName);
            Assert.True(knife == null);
            Assert.Equal(0, Bar.childCount);

            // With the cheats turned off (F1), F6 gives none of the box's and crate's tools.
            Press(KeyCode.F1);
            Press(KeyCode.F6);
            Assert.Equal(0, Bar.childCount);
        }

        // Cut short by a jump to another level (F5's level menu, the cheats on), the flight ends
        // once its caption is clicked away: nothing thrown, the knife in the bar.
        [Fact]
        public void FlightCutShortByALevelJumpEndsWithTheToolInTheBar()
        {
            var exceptions = Exceptions();
            Click(GameObject.Find("ShelfTake"));
            Press(KeyCode.F5);
            Engine.RunFrame();
            Click(((QuickMenu)Object.FindObjectOfType(typeof(QuickMenu))).Container.GetChild(4).gameObject);
            Engine.RunFrames(30);
            ClickScreen(new Vector3(100f, 100f));
            Engine.RunFrames(60);
            Assert.Empty(exceptions);
            Assert.Equal(Slot(0), InBar("L01S1_PaperKnife").transform.localPosition);
        }

        // With an empty hand the door and the crate show their lines. The door with the screws: the
        // wrong-tool box, falseEvent (Wrong notes the hand), the screws fly back. The crate with
        // the cloth: a wrong-tool line, the cloth stays held; the box with it: the cloth's event
        // and it drops. The crate with the lens: it fades out for 1 s, then back and flies home.
        [Fact]
        public void WrongToolsFlyBackRightOnesFireTheirEventsOrHide()
        {
            AddFive();
            GameObject door = GameObject.Find("L01S1_ConvertActivator");
            GameObject crate = GameObject.Find("L01S1_ProjectorActivator");
            Click(door);
            Assert.Equal("Empty hand", Box());
            Click(crate);
            Assert.Equal("Not so simple", Box());

            Tool screws = InBar("L01S1_Screws");
            Take("L01S1_Screws");
            Click(door);
            Assert.Equal("Wrong tool", Box());
            Assert.True(Fsm(door.name).FsmVariables.GetFsmBool("held").Value);
            Assert.Equal("Wait", Fsm(door.name).ActiveStateName);
            Engine.RunFrames(55);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.Equal(Slot(0), screws.transform.localPosition);

            Take("L01S0_Cloth");
            Click(crate);
            Assert.StartsWith("Wrong ", Box());
            Click(GameObject.Find("L01S2_BoxActivator"));
            Assert.Equal("Cloth", Fsm("L01S2_BoxActivator").ActiveStateName);
            Engine.RunFrames(55);
            Assert.Equal(Slot(1), InBar("L01S0_Cloth").transform.localPosition);

            Tool lens = InBar("L01S4_Lens");
            Take("L01S4_Lens");
            Click(crate);
            Assert.Equal("Used", Fsm(crate.name).ActiveStateName);
            Assert.Equal(0f, lens.GetComponent<exSprite>().color.a);
            Assert.False(lens.collider.enabled);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Engine.RunFrames(50);
            Assert.Equal(1f, lens.GetComponent<exSprite>().color.a);
            Engine.RunFrames(55);
            Assert.Null(Services.HUD.TabInventory.TakenTool);
            Assert.True(lens.collider.enabled);
            Assert.Equal(Slot(3), lens.transform.localPosition);
        }

        // Five tools fill the four slots and park the fifth; the missing name adds nothing. The right
        // arrow parks the first and moves the others left, the left arrow undoes it; with a tool
        // held the arrows do nothing.
        [Fact]
        public void ArrowsScrollTheParkedToolIn()
        {
            AddFive();
            Assert.Equal(5, Bar.childCount);
            Tool screws = InBar("L01S1_Screws"), knife = InBar("L01S1_PaperKnife");
            Assert.Equal(Parked, knife.transform.localPosition);
            GameObject left = GameObject.Find("arrowLeft"), right = GameObject.Find("arrowRight");

            Click(right, Services.HUDCamera);
            Assert.Equal(Parked, screws.transform.localPosition);
            Assert.Equal(Slot(3), knife.transform.localPosition);
            Assert.Equal(Slot(0), InBar("L01S0_Cloth").transform.localPosition);
            Click(left, Services.HUDCamera);
            Assert.Equal(Slot(0), screws.transform.localPosition);
            Assert.Equal(Parked, knife.transform.localPosition);

            Take("L01S0_Cloth");
            Click(right, Services.HUDCamera);
            Assert.Equal(Slot(0), screws.transform.localPosition);
        }

        // The five tools in the bar: Replace removes the film and flies the empty reel in (its
        // caption), parked after the others; Remove takes the parked reel out, and both arrows then
        // scroll the four left with nothing thrown.
        [Fact]
        public void ReplaceSwapsTheToolInTheBarAndRemoveTakesItOut()
        {
            var exceptions = Exceptions();
            AddFive();
            PlayMakerFSM shelf = Fsm("Shelf");
            Click(GameObject.Find("ShelfReplace"));
            Engine.RunFrames(26);
            Assert.Equal("Empty reel", GameObject.Find("NewToolWindow(Clone)/ItemName").GetComponent<TextMesh>().text);
            Assert.False(Services.HUD.TabInventory.HasTool("L01S2_Film"));
            ClickScreen(new Vector3(100f, 100f));
            Engine.RunFrames(27);
            Assert.Equal("Idle", shelf.ActiveStateName);
            Assert.Equal(Parked, InBar("L01S4_EmptyReel").transform.localPosition);
            Assert.Contains(103, HintsUtil.PlayerItemList);

            Click(GameObject.Find("ShelfRemove"));
            Engine.RunFrame();
            Assert.Equal(4, Bar.childCount);
            Click(GameObject.Find("arrowRight"), Services.HUDCamera);
            Click(GameObject.Find("arrowLeft"), Services.HUDCamera);
            Assert.Empty(exceptions);
            Assert.Equal(Slot(0), InBar("L01S1_Screws").transform.localPosition);
        }

        // After O the tube flies in under the default caption; a click lands it: the tube is off and
        // the bar holds a tool of its name.
        [Fact]
        public void ObjectFliesIntoTheBarAsTheToolOfItsName()
        {
            GameObject tube = GameObject.Find("L01S0_BlueprintTube");
            Press(KeyCode.O);
            Engine.RunFrames(27);
            Assert.Equal("Got an item", GameObject.Find("NewToolWindow(Clone)").GetComponentInChildren<SpriteText>().Text);
            ClickScreen(new Vector3(100f, 100f));
            Engine.RunFrames(28);
            Assert.False(tube.activeSelf);
            Assert.Equal(Slot(0), InBar("L01S0_BlueprintTube").transform.localPosition);
            Assert.Equal(ActionState.Complete, GameObject.Find("AddObject").GetComponent<Sequence>().state);
        }

        // In a new game the popup strip's trip to the menu saves the bar's names, and the level
        // Play loads again rebuilds the bar.
        [Fact]
        public void ToolsOutliveALevelLoad()
        {
            Restart();
            NewGame();
            Load("ConstructionSite");
            AddFive();
            string[] names = { "L01S1_Screws", "L01S0_Cloth", "L01S2_Film", "L01S4_Lens", "L01S1_PaperKnife" };
            MenuTrip();
            Assert.Equal(names, Services.SaveLoad.CurrentProfile.ToolNames);
            Assert.Equal(new[] { Slot(0), Slot(1), Slot(2), Slot(3), Parked }, names.Select(n => InBar(n).transform.localPosition));
        }

        // Hovering the game menu strip's tab opens the popup, which drops the held tool.
        [Fact]
        public void PopUpStripDropsTheHeldTool()
        {
            AddFive();
            Take("L01S0_Cloth");
            Strip("closeButton");
            Engine.RunFrame();
            Assert.NotNull(GameObject.Find("GameMenu/IngamePopUpMenu/panel"));
            Assert.Null(Services.HUD.TabInventory.TakenTool);
        }

        // Unlocked by a click on the lock, the panel slides out; hovered, in; left, out after the
        // repeated checks (not sooner for the levels loaded); locked again by a click, it stays in.
        [Fact]
        public void UnlockedPanelSlidesOutAndInOnHover()
        {
            HUDPanel panel = Services.HUD.Panel;
            Vector3 inPos = new Vector3(0f, -325f, 0f), outPos = new Vector3(0f, -420f, 0f);
            Assert.Equal(inPos, panel.transform.localPosition);
            GameObject locker = GameObject.Find("Lock");
            Click(locker, Services.HUDCamera);
            Click(GameObject.Find("ShelfCheck"));
            Assert.False(Fsm("Shelf").FsmVariables.GetFsmBool("locked").Value);
            Engine.RunFrames(30);
            Assert.Equal(outPos, panel.transform.localPosition);

            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(250f, -360f, 0f)));
            Engine.RunFrames(30);
            Assert.Equal(inPos, panel.transform.localPosition);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(0f, 100f, 0f)));
            Engine.RunFrames(45);
            Assert.Equal(inPos, panel.transform.localPosition);
            Engine.RunFrames(115);
            Assert.Equal(outPos, panel.transform.localPosition);

            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(250f, -360f, 0f)));
            Engine.RunFrames(30);
            Click(locker, Services.HUDCamera);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(0f, 100f, 0f)));
            Engine.RunFrames(160);
            Assert.True(Services.SaveLoad.CurrentProfile.InventoryIsLocked);
            Assert.Equal(inPos, panel.transform.localPosition);
        }
    }
}
