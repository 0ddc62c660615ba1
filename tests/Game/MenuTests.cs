using System;
using System.IO;
using System.Linq;
using Actions;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G2: the first-run name box, the profiles window and the greetings of the main menu.
    /// G3: Play checks the profile, a new one picks a mode, then the saved level loads.
    /// </summary>
    public class MenuTests : SceneTest
    {
        public MenuTests()
        {
            StartGame();
            Application.LoadLevel(2);
            Engine.RunFrames(2);
        }

        private static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<TextMesh>().text;
        }

        private static string Field()
        {
            return GUI.Drawn.Where(d => d.kind == "TextField").Select(d => d.text).LastOrDefault();
        }

        private static string MenuState()
        {
            return GameObject.Find("MainMenu").GetComponent<PlayMakerFSM>().ActiveStateName;
        }

        private static string SavePath(string name)
        {
            return SaveLoad.GetSavePath() + "/" + name;
        }

        private static void ClickButton(string name)
        {
            Click(GameObject.Find(name));
            Engine.RunFrames(15);
        }

        // ann saved and current, changed as given, then the menu loaded again.
        private static void SaveAnn(Action<ProfileSaveData> change = null)
        {
            GameHost.UseProfile("ann");
            if (change != null)
                change(Services.SaveLoad.CurrentProfile);
            Services.SaveLoad.SaveCurrentProfile();
            Application.LoadLevel(2);
            Engine.RunFrames(2);
        }

        [Fact]
        public void FirstRunBoxNamesTheFirstProfile()
        {
            Assert.Equal("Player", Field());
            Assert.False(Services.CursorCamera.enabled);

            Press(KeyCode.Backspace);
            Assert.Equal("", Field());
            Assert.Null(GameObject.Find("okButton"));
            Press(KeyCode.Return);
            Assert.NotNull(GameObject.Find("ProfWinAutoPopup"));
            Assert.Empty(Directory.GetFiles(SaveLoad.GetSavePath(), "*.save"));

            Type("ann");
            Press(KeyCode.Space);
            Press(KeyCode.Return);
            Assert.True(new FileInfo(SavePath("ann.save")).Length > 0);
            Assert.Equal("ann", ((ConfigSaveData)BinarySerializer.Deserialize(SavePath(SaveLoad.CONFIG_NAME))).CurrentProfileName);
            Assert.Equal("ann", Text("PlayerLabel"));
            Assert.True(Services.CursorCamera.enabled);
            Assert.Null(GameObject.Find("ProfWinAutoPopup"));
        }

        [Fact]
        public void ProfilesWindowCreatesSelectsAndDeletes()
        {
            // A volume chosen with no profile goes into the first profile made (the first-run box's).
            var options = new GameObject("Options").AddComponent<PlayMakerFSM>();
            options.Fsm.AddState("Set").Add<SetConfigSoundVolume>(a => a._value = 0.2f).Add<SaveConfig>();
            Engine.RunFrame();
            Assert.Equal("No name", Text("PlayerLabel"));

            // Play on the placeholder name opens the profiles window over the first-run box, which
            // the player closes on its default name.
            ClickButton("PlayButton");
            Assert.Equal("Done", MenuState());
            ClickButton("ProfWinAutoPopup/okButton");
            Assert.Equal(0.2f, Services.SaveLoad.CurrentProfile.SoundVolume);
            Assert.Equal("Player", Field());
            Type("ann");
            Press(KeyCode.Return);
            Engine.RunFrames(15);
            Assert.True(File.Exists(SavePath("ann.save")));
            Assert.Equal("ann", Services.SaveLoad.Config.CurrentProfileName);

            ClickButton("createButton");
            Type("bob");
            ClickButton("okButton");
            Assert.Equal("bob", Services.SaveLoad.Config.CurrentProfileName);
            ClickButton("createButton");
            Type("bob");
            Press(KeyCode.Return);
            Assert.NotNull(GameObject.Find("NameCheck(Clone)"));
            Assert.Equal(new[] { "ann", "bob" }, UnityEngine.Object.FindObjectsOfType(typeof(ProfileLabel)).Select(l => l.name).OrderBy(n => n));

            ClickButton("ann");
            ClickButton("deleteButton");
            Assert.Null(GameObject.Find("ann"));
            Assert.False(File.Exists(SavePath("ann.save")));
            Assert.Equal("bob", Services.SaveLoad.Config.CurrentProfileName);
            ClickButton("deleteButton");
            Assert.Equal("", Services.SaveLoad.Config.CurrentProfileName);
            Assert.Equal("Player", Field());

            // Done closes the window, greets the selected profile and saves the config.
            Type("cy");
            ClickButton("okButton");
            ClickButton("doneButton");
            Assert.Null(GameObject.Find("ProfilesWindow"));
            Assert.Equal("cy", ((ConfigSaveData)BinarySerializer.Deserialize(SavePath(SaveLoad.CONFIG_NAME))).CurrentProfileName);
            Assert.Equal("Hello, cy!", Text("PlayerLabel"));
        }

        // After the first run the menu's profiles control opens the window: a second profile, its
        // name again, a selection, the first deleted, Done.
        [Fact]
        public void ProfilesControlOpensTheWindowAfterTheFirstRun()
        {
            Type("ann");
            Press(KeyCode.Return);
            Restart();
            ClickAndWait("Splash", 2);
            ClickButton("ProfilesButton");
            ClickButton("createButton");
            Type("bob");
            ClickButton("okButton");
            ClickButton("createButton");
            Type("bob");
            Press(KeyCode.Return);
            Assert.NotNull(GameObject.Find("NameCheck(Clone)"));
            ClickButton("ann");
            ClickButton("deleteButton");
            Assert.False(File.Exists(SavePath("ann.save")));
            ClickButton("doneButton");

            Assert.Null(GameObject.Find("ProfilesWindow"));
            Assert.Equal("bob", ((ConfigSaveData)BinarySerializer.Deserialize(SavePath(SaveLoad.CONFIG_NAME))).CurrentProfileName);
            Assert.Equal("Hello, bob!", Text("PlayerLabel"));
        }

        // The HUD camera is off in the menu: the map button's spot, the popup strip's tab and Escape
        // do nothing; the exit control opens the exit window as the menu's, whose OK saves nothing.
        [Fact]
        public void MenuTakesNoHudInputAndItsExitControlOpensTheMenusExitWindow()
        {
            Click(new Vector3(440f, -220f, 0f));
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(0f, 364f, 0f)));
            Engine.RunFrame();
            Press(KeyCode.Escape);
            Engine.RunFrames(2);
            Assert.Null(GameObject.Find("CityMap(Clone)"));
            Assert.Null(GameObject.Find("GameMenu/IngamePopUpMenu/panel"));
            Assert.Null(GameObject.Find("IngameMenu(Clone)"));

            ClickButton("ExitButton");
            var window = (ExitWindow)UnityEngine.Object.FindObjectsOfType(typeof(ExitWindow)).Single();
            Assert.True((bool)typeof(ExitWindow).GetField("_isMenuCaller", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window));
            Assert.Null(window.transform.Find("menuButton"));
        }

        [Fact]
        public void GreetingsNameTheCurrentProfileOrTheFallbacks()
        {
            Assert.Equal("Hello, Stranger!", Text("HalloLabel"));
            Assert.Equal("Hello, Guest", Text("Greetings"));
            Assert.Equal("No name", MenuState());
            var userName = new GetCurrentUserName { store = new FsmString() };
            userName.OnEnter();
            Assert.Equal("Guest", userName.store.Value);

            SaveAnn();
            Assert.Equal("Hello, ann!", Text("HalloLabel"));
            Assert.Equal("Hello, ann", Text("Greetings"));
            Assert.Equal("ann", Text("PlayerLabel"));
            Assert.Equal("Other mode", MenuState());
        }

        [Fact]
        public void PlayOnANewProfilePicksAModeThenLoadsTheFirstLevel()
        {
            SaveAnn();
            ClickButton("PlayButton");
            Assert.False(Services.HUDCamera.enabled);
            Assert.Equal("ShowGameMode", MenuState());

            Click(GameObject.Find("Casual"));
            Assert.Equal(GameMode.Casual, Services.SaveLoad.CurrentProfile.GameMode);
            Assert.NotNull(GameObject.Find("Fade(Clone)"));
            Engine.RunFrames(45);
            Assert.Equal(2, Application.loadedLevel);
            Engine.RunFrames(10);
            Assert.Equal("Intro", Application.loadedLevelName);
        }

        [Fact]
        public void PlayOnASavedProfileLoadsItsLevelIfThereIsOne()
        {
            SaveAnn(p => { p.GameMode = GameMode.Expert; p.CurrentLevel = GameHost.LevelIndex("Train2"); });
            Assert.Equal("Expert", MenuState());
            ClickButton("PlayButton");
            Engine.RunFrames(45);
            Assert.Equal("Train2", Application.loadedLevelName);

            SaveAnn(p => p.CurrentLevel = GameHost.SceneNames.Length);
            ClickButton("PlayButton");
            Engine.RunFrames(60);
            Assert.Equal(2, Application.loadedLevel);
            Assert.Equal(1f, GameObject.Find("Fade(Clone)").renderer.material.color.a);
        }

        [Fact]
        public void UnreadableSaveShowsTheErrorWindowUntilAModeIsChosen()
        {
            SaveAnn();
            File.WriteAllText(SavePath("ann.save"), "not a save");
            ClickButton("PlayButton");
            Assert.NotNull(GameObject.Find("ErrorWindow(Clone)"));
            Assert.Equal("ShowGameMode", MenuState());

            Click(GameObject.Find("Expert"));
            Assert.False(Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"]));
        }

        [Fact]
        public void MenuAppliesFullScreenAndChecksTheProfileFile()
        {
            SaveAnn(p => p.IsFullScreen = false);
            Screen.fullScreen = true;
            Application.LoadLevel(2);
            Engine.RunFrames(2);
            Assert.False(Screen.fullScreen);

            Assert.Null(GameObject.Find("ProfWinAutoPopup"));

            Services.SaveLoad.CurrentProfile.CurrentLevel = 9;
            Application.LoadLevel(2);
            Engine.RunFrames(2);
            Assert.Equal(1, Services.SaveLoad.CurrentProfile.CurrentLevel);

            File.WriteAllText(SavePath("ann.save"), "");
            Application.LoadLevel(2);
            Engine.RunFrames(2);
            Assert.NotNull(GameObject.Find("ProfWinAutoPopup"));
        }
    }
}
