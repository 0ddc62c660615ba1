using System.Collections.Generic;
using System.Linq;
using Actions;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G8: exits zoom and fade to their level, GoToLevel, the level fades and actions, and the city
    /// map (its state on level loads, its nodes, closing, the map button and the map tab).
    /// </summary>
    public class TravelTests : SceneTest
    {
        public TravelTests()
        {
            StartGame();
        }

        private static PlayMakerFSM ControlFsm()
        {
            return GameObject.Find("__Services/__HUD/mapButton").GetComponent<PlayMakerFSM>();
        }

        // An FSM running one action: the way a scene's state enters it.
        private static PlayMakerFSM Run<T>(System.Action<T> set) where T : FsmStateAction, new()
        {
            var fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmInt("store"));
            fsm.Fsm.AddState("Run").Add(set);
            Engine.RunFrames(2);
            return fsm;
        }

        private static Tool TakenTool()
        {
            var tool = new GameObject("tool");
            tool.SetActive(false);
            return tool.AddComponent<Tool>();
        }

        private static float Alpha(GameObject go)
        {
            return go.renderer.material.color.a;
        }

        [Fact]
        public void ExitByNameZoomsAndFadesLinearlyThenLoadsItsLevel()
        {
            Load("HenrysCabinet", 1);
            Engine.RunFrames(101);
            GameObject exit = GameObject.Find("L2_Train2");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(220f, 110f, 0f)));
            Engine.RunFrames(2);
            Assert.Equal(CursorIcon.Transition, Services.Cursor.Icon);
            Input.SetMousePosition(Vector3.zero);
            Engine.RunFrame();
            Assert.Equal(CursorIcon.Arrow, Services.Cursor.Icon);

            Click(exit);
            Engine.RunFrames(25);
            Camera main = Camera.main;
            GameObject overlay = ((FadeCameraScript)Object.FindObjectOfType(typeof(FadeCameraScript))).gameObject;
            Assert.InRange(main.transform.position.x, 105f, 115f);
            Assert.InRange(main.transform.position.z, -550f, -500f);
            foreach (Camera camera in new[] { main, Services.HUDCamera, GameObject.Find("TargetCamera").camera })
                Assert.InRange(camera.orthographicSize, 214f, 234f);
            Assert.InRange(Alpha(overlay), 0.47f, 0.53f);

            Engine.RunFrames(26);
            Assert.Equal("Train2", Application.loadedLevelName);
            Assert.Equal(384f, Services.HUDCamera.orthographicSize);
            Assert.Equal(GameHost.LevelIndex("Train2"), Services.SaveLoad.CurrentProfile.CurrentLevel);
        }

        [Fact]
        public void ExitByIndexLoadsItsLevelUnlessAToolIsTaken()
        {
            Load("HenrysCabinet", 1);
            GameObject exit = GameObject.Find("toTrainStop");
            Inventory.takenTool = TakenTool();
            Click(exit);
            Engine.RunFrames(60);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);

            Inventory.takenTool = null;
            Click(exit);
            Engine.RunFrames(60);
            Assert.Equal("TrainStop", Application.loadedLevelName);
        }

        [Fact]
        public void GoToLevelStaysWhileSomethingIsCarriedOrTheLevelIsUnknown()
        {
            Load("HenrysCabinet", 1);
            var log = new List<string>();
            Application.RegisterLogCallback((text, trace, type) => log.Add(text));
            GoToLevel action = null;
            Services.HUD.TabInventory.TakenObject = new GameObject("carried");
            Run<GoToLevel>(a => { a.levelName = "TrainStop"; action = a; });
            Assert.True(action.Finished);
            Services.HUD.TabInventory.TakenObject = null;
            Inventory.takenTool = TakenTool();
            Run<GoToLevel>(a => a.levelName = "TrainStop");
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Inventory.takenTool = null;

            Run<GoToLevel>(a => a.levelName = "Nowhere");
            Assert.Contains("Level named Nowhere was not found!!!", log);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Assert.Equal(GameHost.LevelIndex("HenrysCabinet"), Services.SaveLoad.CurrentProfile.CurrentLevel);

            Run<GoToLevel>(a => a.levelName = "TrainStop");
            Assert.Equal("TrainStop", Application.loadedLevelName);
        }

        [Fact]
        public void LevelFadesClearAndLevelActionsRun()
        {
            Load("HenrysCabinet", 1);
            Assert.Equal(2, Object.FindObjectsOfType(typeof(FadeCameraScript)).Length);
            Engine.RunFrames(51);
            Assert.Single(Object.FindObjectsOfType(typeof(FadeCameraScript)));
            Assert.False(CameraFade.isComplete);
            Engine.RunFrames(50);
            Assert.Empty(Object.FindObjectsOfType(typeof(FadeCameraScript)));
            Assert.True(CameraFade.isComplete);

        }

        [Fact]
        public void LevelEndFadesOutToTheNextLevelAndActionWaitLoadsTheMenu()
        {
            Load("HenrysCabinet", 1);
            GameObject.Find("Fades").SendMessage("LoadNextLevel");
            Engine.RunFrames(50);
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Engine.RunFrames(3);
            Assert.Equal("Train2", Application.loadedLevelName);

            Application.LoadLevel(Application.levelCount - 1);
            GameHost.LevelFades().LoadNextLevel();
            Engine.RunFrames(53);
            Assert.Equal("Splash", Application.loadedLevelName);

            new GameObject("wait").AddComponent<ActionWait>().Do(new MyParams { param2 = 1f });
            Engine.RunFrames(49);
            Assert.Equal("Splash", Application.loadedLevelName);
            Engine.RunFrames(2);
            Assert.Equal(2, Application.loadedLevel);
        }

        [Fact]
        public void MapStateFollowsLevelLoads()
        {
            foreach (string name in new[] { "00Sys_isOpenMap", "00Sys_isOpenDiary", "00Sys_isESCBlocked", "00Sys_isCheatOn" })
                Global(name).Value = true;
            FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value = 2;
            Load("HenrysCabinet", 1);
            Assert.Equal(new[] { 0, 1, 1, 1 }.Concat(Enumerable.Repeat(0, 29)), MapUtils.PlayerLocStateList);
            Assert.False(Global("00Sys_isOpenMap").Value || Global("00Sys_isOpenDiary").Value || Global("00Sys_isESCBlocked").Value);
            Assert.Equal(0, FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value);
            Assert.False(ControlFsm().enabled);

            Load("Fork", 1);
            Assert.True(ControlFsm().enabled);
            Assert.True(Global("00Sys_isCheatOn").Value);

            Load("MainMenu", 1);
            Assert.False(Global("00Sys_isCheatOn").Value);
            Assert.False(HintsUtil.CheatFlag);
        }

        [Fact]
        public void MapFromItsButtonShowsNodesOpenedByPlayClosesAndANodeClickTravels()
        {
            var exceptions = Exceptions();
            NewGame();
            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Load("EngineerHouse", 1);
            Assert.Equal(7, GameObject.Find("Travel").GetComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("location").Value);
            GameObject button = GameObject.Find("__Services/__HUD/mapButton");
            Click(button);
            Assert.True(Global("00Sys_isESCBlocked").Value);
            Assert.Equal(0, FsmVariables.GlobalVariables.GetFsmInt("00Sys_CurMapPage").Value);

            Assert.True(GameObject.Find("CityMap(Clone)/N04/Here").activeSelf);
            Assert.False(GameObject.Find("CityMap(Clone)/N04").collider.enabled);
            Assert.True(GameObject.Find("CityMap(Clone)/N01/Action").GetComponent<exSprite>().enabled);
            Assert.True(GameObject.Find("CityMap(Clone)/N01").collider.enabled);
            GameObject n02 = GameObject.Find("CityMap(Clone)/N02");
            Assert.All(n02.GetComponentsInChildren<exSprite>(), s => Assert.False(s.enabled && s.gameObject.activeSelf));
            Assert.True(n02.collider.enabled);
            Assert.False(GameObject.Find("CityMap(Clone)/N05").collider.enabled);

            Click(GameObject.Find("CityMap(Clone)/closeButton"));
            Assert.Null(GameObject.Find("CityMap(Clone)"));
            Assert.False(Global("00Sys_isESCBlocked").Value);

            Click(button);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find("CityMap(Clone)/N02").transform.position));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.Contains(GUI.Drawn, d => d.text == "Загрузка");
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
            Assert.Equal("Train2", Application.loadedLevelName);
            Assert.Empty(exceptions);
        }

        [Fact]
        public void MapButtonTellsWhyTheMapIsClosed()
        {
            Load("TrainStop", 1);
            GameObject button = GameObject.Find("__Services/__HUD/mapButton");
            Click(button);
            Engine.RunFrame();
            Assert.Equal("Map closed here", ((MessageBox)Object.FindObjectOfType(typeof(MessageBox))).GetComponentInChildren<TextMesh>().text.Trim());
            Assert.Equal("menusnd_25", GameObject.Find("__Services/__AudioPlayer/systemPlayer").audio.clip.name);

            Services.SaveLoad.CurrentProfile.GameMode = GameMode.Expert;
            Click(button);
            Engine.RunFrames(2);
            Assert.Equal("Expert mode", ((MessageBox)Object.FindObjectOfType(typeof(MessageBox))).GetComponentInChildren<TextMesh>().text.Trim());
        }

        [Fact]
        public void MapTabShowsTheMapAndLocksItsToggle()
        {
            Load("EngineerHouse", 1);
            GameObject map = GameObject.Find("Tabs").transform.Find("Map").gameObject;
            Assert.False(map.activeSelf);

            Click(GameObject.Find("Tabs/tabMap"));
            var toggle = GameObject.Find("Tabs/tabMap").GetComponent<UIStateToggleBtn>();
            Assert.True(map.activeSelf);
            Assert.Equal("Checked", toggle.StateName);
            Assert.False(toggle.controlIsEnabled);
            Assert.Equal("Unchecked", GameObject.Find("Tabs/tabDiary").GetComponent<UIStateToggleBtn>().StateName);

            GameObject.Find("Tabs/tabMap").GetComponent<TabMap>().Hide();
            Assert.False(map.activeSelf);
        }
    }
}
