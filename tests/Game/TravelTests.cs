/*
 * Drives travel between levels by clicking exits, GoToLevel entries and city-map nodes. It then
 * checks the loaded level, the camera zoom and fade overlay during the move, the profile's current
 * level, and the map UI. Tests either load a level directly or go through NewGame, which one test
 * shows also turns the cheats off. They run frames so FSMs, flights and fades can advance. A held
 * tool or carried object is put back with a right click followed by 55 frames. ControlFsm reads
 * the FSM on the HUD's map button, whose enabled flag follows whether the map can open, and Alpha
 * reads a renderer's material alpha.
 */
using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G8: exits zoom and fade to their level, GoToLevel, the level fades, and the city map (its
    /// state on level loads, its nodes, closing, the map button and the map tab).
    /// </summary>
    public class TravelTests : SceneTest
    {
        public TravelTests()
        {
            StartGame();
        }

        private static PlayMakerFSM ControlFsm()
        {
            // The full hierarchy path picks the HUD's own button under the services object.
            return GameObject.Find("__Services/__HUD/mapButton").GetComponent<PlayMakerFSM>();
        }

        private static float Alpha(GameObject go)
        {
            return go.renderer.material.color.a;
        }

        [Fact]
        public void ExitByNameZoomsAndFadesLinearlyThenLoadsItsLevel()
        {
            Load("HenrysCabinet", 1);
            // 101 frames is where LevelFadesClearAndLevelActionsRun finds every level fade overlay
            // gone, so the exit is tested after the level's own fade.
            Engine.RunFrames(101);
            GameObject exit = GameObject.Find("L2_Train2");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(220f, 110f, 0f)));
            Engine.RunFrames(2);
            Assert.Equal(CursorIcon.Transition, Services.Cursor.Icon);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrame();
            Assert.Equal(CursorIcon.Arrow, Services.Cursor.Icon);

            Click(exit);
            // After 25 frames the move is roughly half done: the main camera sits inside the given
            // x and z ranges, and all three cameras share a zoom between 214 and 234.
            Engine.RunFrames(25);
            Camera main = Camera.main;
            GameObject overlay = ((FadeCameraScript)Object.FindObjectOfType(typeof(FadeCameraScript))).gameObject;
            Assert.InRange(main.transform.position.x, 105f, 115f);
            Assert.InRange(main.transform.position.z, -550f, -500f);
            foreach (Camera camera in new[] { main, Services.HUDCamera, GameObject.Find("TargetCamera").camera })
                Assert.InRange(camera.orthographicSize, 214f, 234f);
            // An overlay alpha near 0.5 at the midpoint is what a linear fade gives.
            Assert.InRange(Alpha(overlay), 0.47f, 0.53f);

            Engine.RunFrames(26);
            // Twenty-six more frames finish the load; the HUD camera's size is back to 384, and
            // the profile records the new level's index.
            Assert.Equal("Train2", Application.loadedLevelName);
            Assert.Equal(384f, Services.HUDCamera.orthographicSize);
            Assert.Equal(GameHost.LevelIndex("Train2"), Services.SaveLoad.CurrentProfile.CurrentLevel);
        }

        // A tool held (the screws, taken in the cabinet's zone and picked from the bar) keeps the exit
        // by index shut; put back by a right click, the exit leads to TrainStop.
        [Fact]
        public void ExitByIndexLoadsItsLevelUnlessAToolIsTaken()
        {
            NewGame();
            // The cabinet's zone is opened to reach the screws, then left through ExitButton1
            // before the tool is taken from the bar with the HUD camera.
            ClickAndWait("ToS1_Desk", 1);
            PickUp("L01S1_Screws");
            ClickAndWait("ExitButton1", 1);
            Click(Services.HUD.TabInventory.transform.Find("Inventory/L01S1_Screws").gameObject, Services.HUDCamera);
            Assert.NotNull(Services.HUD.TabInventory.TakenTool);
            GameObject exit = GameObject.Find("toTrainStop");
            // Even after 60 frames, a click on the exit with a tool held leaves the player in
            // HenrysCabinet.
            ClickAndWait(exit, 60);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);

            // A right click (button 1) at the current mouse point puts the tool back; 55 frames
            // let it fly home before the exit is tried again.
            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            ClickAndWait(exit, 60);
            Assert.Equal("TrainStop", Application.loadedLevelName);
        }

        // A mini-game's entry (GoToLevel) takes the player nowhere while an object is carried (the
        // fuse, put back by a right click); then it loads the game, kept as the profile's level.
        [Fact]
        public void GoToLevelStaysWhileSomethingIsCarried()
        {
            NewGame();
            Load("Crossing");
            ClickAndWait("Fuse", 3);
            // The fuse is carried as an object, not as a tool from the bar.
            Assert.NotNull(Services.HUD.TabInventory.TakenObject);
            ClickAndWait("Enter ZodiacSlide", 5);
            Assert.Equal("Crossing", Application.loadedLevelName);

            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            ClickAndWait("Enter ZodiacSlide", 5);
            Assert.Equal("ZodiacSlide", Application.loadedLevelName);
            Assert.Equal(GameHost.LevelIndex("ZodiacSlide"), Services.SaveLoad.CurrentProfile.CurrentLevel);
        }

        [Fact]
        public void LevelFadesClearAndLevelActionsRun()
        {
            Load("HenrysCabinet", 1);
            // A fresh load makes two fade overlays; one is gone by frame 51 and the other by frame
            // 101, and only then is CameraFade.isComplete set.
            Assert.Equal(2, Object.FindObjectsOfType(typeof(FadeCameraScript)).Length);
            Engine.RunFrames(51);
            Assert.Single(Object.FindObjectsOfType(typeof(FadeCameraScript)));
            Assert.False(CameraFade.isComplete);
            Engine.RunFrames(50);
            Assert.Empty(Object.FindObjectsOfType(typeof(FadeCameraScript)));
            Assert.True(CameraFade.isComplete);

        }

        // A new game (through the menu, which turns the cheats off) opens the cabinet's map node and
        // its exits' levels', its map button off (levels 4-6). MineDown's button works; a node
        // clicked there with a zoom zone open loads its level with the zone closed and Escape free.
        [Fact]
        public void MapStateFollowsLevelLoads()
        {
            NewGame();
            Assert.False(HintsUtil.CheatFlag);
            // 33 entries: indexes 1 to 3 are 1, and index 0 and every index from 4 to 32 are 0.
            Assert.Equal(new[] { 0, 1, 1, 1 }.Concat(Enumerable.Repeat(0, 29)), MapUtils.PlayerLocStateList);
            Assert.False(ControlFsm().enabled);

            Load("MineDown");
            Assert.True(ControlFsm().enabled);
            // Opening zoom zone S2 sets ZoomZoneNumber to 2, which the node click must reset to 0.
            ClickAndWait("ZoneS2", 1);
            Click(ControlFsm().gameObject);
            Assert.True(Global("00Sys_isESCBlocked").Value);
            Assert.Equal(2, FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value);
            ClickAndWait(GameObject.Find("CityMap(Clone)/N28"), 2);
            Assert.Equal("Mine", Application.loadedLevelName);
            Assert.False(Global("00Sys_isESCBlocked").Value);
            Assert.Equal(0, FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value);
        }

        [Fact]
        public void MapFromItsButtonShowsNodesOpenedByPlayClosesAndANodeClickTravels()
        {
            var exceptions = Exceptions();
            NewGame();
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Load("EngineerHouse", 1);
            // EngineerHouse's Travel FSM holds location 7.
            Assert.Equal(7, GameObject.Find("Travel").GetComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("location").Value);
            GameObject button = GameObject.Find("__Services/__HUD/mapButton");
            Click(button);
            Assert.True(Global("00Sys_isESCBlocked").Value);
            Assert.Equal(0, FsmVariables.GlobalVariables.GetFsmInt("00Sys_CurMapPage").Value);

            // The current node shows Here and cannot be clicked, N01 shows its Action sprite and
            // can be, N02 can be clicked with no sprite visible, and N05 cannot be clicked and
            // shows only Close.
            Assert.True(GameObject.Find("CityMap(Clone)/N04/Here").activeSelf);
            Assert.False(GameObject.Find("CityMap(Clone)/N04").collider.enabled);
            Assert.True(GameObject.Find("CityMap(Clone)/N01/Action").GetComponent<exSprite>().enabled);
            Assert.True(GameObject.Find("CityMap(Clone)/N01").collider.enabled);
            GameObject n02 = GameObject.Find("CityMap(Clone)/N02");
            Assert.All(n02.GetComponentsInChildren<exSprite>(), s => Assert.False(s.enabled && s.gameObject.activeSelf));
            Assert.True(n02.collider.enabled);
            Assert.False(GameObject.Find("CityMap(Clone)/N05").collider.enabled);
            Assert.Equal(new[] { "Close" }, GameObject.Find("CityMap(Clone)/N05").GetComponentsInChildren<exSprite>().Where(s => s.enabled && s.gameObject.activeSelf).Select(s => s.name));

            // The close button destroys the map clone and frees Escape.
            Click(GameObject.Find("CityMap(Clone)/closeButton"));
            Assert.Null(GameObject.Find("CityMap(Clone)"));
            Assert.False(Global("00Sys_isESCBlocked").Value);

            Click(button);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find("CityMap(Clone)/N02").transform.position));
            Engine.RunFrame();
            // Press and release come on separate frames: the caption checked below is drawn on the
            // press frame, and the release loads Train2.
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.Contains(GUI.Drawn, d => d.text == "Загрузка");
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
            Assert.Equal("Train2", Application.loadedLevelName);
            Assert.Empty(exceptions);
        }

        // The map button tells why the map is closed: in TrainStop (level 6) of a casual game, and
        // anywhere in a new expert game (the mode window's "Hard").
        [Fact]
        public void MapButtonTellsWhyTheMapIsClosed()
        {
            Load("TrainStop", 1);
            Click(ControlFsm().gameObject);
            Engine.RunFrame();
            // Besides the box, the system player must hold the menusnd_25 clip.
            Assert.Equal("Map closed here", ((MessageBox)Object.FindObjectOfType(typeof(MessageBox))).GetComponentInChildren<TextMesh>().text.Trim());
            Assert.Equal("menusnd_25", GameObject.Find("__Services/__AudioPlayer/systemPlayer").audio.clip.name);

            Restart();
            NewGame("Hard");
            Click(ControlFsm().gameObject);
            // In expert mode the box is checked after two frames, not one.
            Engine.RunFrames(2);
            Assert.Equal("Expert mode", ((MessageBox)Object.FindObjectOfType(typeof(MessageBox))).GetComponentInChildren<TextMesh>().text.Trim());
        }

        [Fact]
        public void MapTabShowsTheMapAndLocksItsToggle()
        {
            Load("EngineerHouse", 1);
            // GameObject.Find skips inactive objects, so the hidden Map is reached through its
            // parent's Transform.Find.
            GameObject map = GameObject.Find("Tabs").transform.Find("Map").gameObject;
            Assert.False(map.activeSelf);

            Click(GameObject.Find("Tabs/tabMap"));
            var toggle = GameObject.Find("Tabs/tabMap").GetComponent<UIStateToggleBtn>();
            Assert.True(map.activeSelf);
            Assert.Equal("Checked", toggle.StateName);
            // Once checked, the map tab's control is off, so clicking it again cannot uncheck it;
            // choosing the diary tab is what hides the map.
            Assert.False(toggle.controlIsEnabled);
            Assert.Equal("Unchecked", GameObject.Find("Tabs/tabDiary").GetComponent<UIStateToggleBtn>().StateName);

            Click(GameObject.Find("Tabs/tabDiary"));
            Assert.False(map.activeSelf);
        }
    }
}
