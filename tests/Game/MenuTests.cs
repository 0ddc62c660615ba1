using System;
using System.IO;
using System.Linq;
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

        // ann named in the first-run box.
        private static void NameAnn()
        {
            Type("ann");
            Press(KeyCode.Return);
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

        // Play on the placeholder name opens the profiles window over the first-run box, which the
        // player closes on its default name. In the window: a first profile by Return, a second by
        // its OK button, that name again (the name-check, closed by its OK, then Return makes the
        // name typed on), labels listed downwards, a selection, deletes down to none (the name
        // field opens again), one more, Done.
        [Fact]
        public void ProfilesWindowCreatesSelectsAndDeletes()
        {
            Assert.Equal("No name", Text("PlayerLabel"));
            ClickButton("PlayButton");
            Assert.Equal("Done", MenuState());
            ClickButton("ProfWinAutoPopup/okButton");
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
            ClickButton("NameCheck(Clone)/okButton");
            Assert.Null(GameObject.Find("NameCheck(Clone)"));
            Input.SetKey(KeyCode.LeftShift, true);
            Type("p");
            Input.SetKey(KeyCode.LeftShift, false);
            Type("rofile");
            Press(KeyCode.Return);
            Assert.Equal(new[] { "ann", "bob", "bobProfile" }, UnityEngine.Object.FindObjectsOfType(typeof(ProfileLabel)).Select(l => l.name).OrderBy(n => n));
            Assert.Equal(new[] { 130f, 90f, 50f }, new[] { "ann", "bob", "bobProfile" }.Select(n => GameObject.Find(n).transform.localPosition.y));

            ClickButton("ann");
            ClickButton("deleteButton");
            Assert.Null(GameObject.Find("ann"));
            Assert.False(File.Exists(SavePath("ann.save")));
            Assert.Equal("bob", Services.SaveLoad.Config.CurrentProfileName);
            ClickButton("deleteButton");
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

        // The saved name matches no file (ann's save renamed bob's): the profiles window selects
        // nothing, and Escape still closes the name field its create button opened, leaving the
        // first-run box's.
        [Fact]
        public void EscapeClosesTheNameFieldWithNoProfileSelected()
        {
            NameAnn();
            File.Move(SavePath("ann.save"), SavePath("bob.save"));
            Load("MainMenu");
            ClickButton("ProfilesButton");
            ClickButton("createButton");
            Assert.Equal(2, GUI.Drawn.Count(d => d.kind == "TextField"));
            Press(KeyCode.Escape);
            Assert.Single(GUI.Drawn, d => d.kind == "TextField");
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

            NameAnn();
            Load("MainMenu");
            Assert.Equal("Hello, ann!", Text("HalloLabel"));
            Assert.Equal("Hello, ann", Text("Greetings"));
            Assert.Equal("ann", Text("PlayerLabel"));
            Assert.Equal("Other mode", MenuState());
        }

        [Fact]
        public void PlayOnANewProfilePicksAModeThenLoadsTheFirstLevel()
        {
            NameAnn();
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

        // The hardest mode played, Train2 left by the popup strip's menu button: back in the menu the
        // profile is Expert and Play loads Train2.
        [Fact]
        public void PlayOnASavedProfileLoadsTheLevelItLeft()
        {
            NameAnn();
            ClickButton("PlayButton");
            ClickAndWait("Hard", 60);
            Load("Train2");
            ClickAndWait(Strip("menuButton"), 60);
            ClickAndWait("Splash", 2);
            Assert.Equal("Expert", MenuState());
            ClickButton("PlayButton");
            Engine.RunFrames(45);
            Assert.Equal("Train2", Application.loadedLevelName);
        }

        [Fact]
        public void UnreadableSaveShowsTheErrorWindowUntilAModeIsChosen()
        {
            NameAnn();
            File.WriteAllText(SavePath("ann.save"), "not a save");
            ClickButton("PlayButton");
            Assert.NotNull(GameObject.Find("ErrorWindow(Clone)"));
            Assert.Equal("ShowGameMode", MenuState());

            Click(GameObject.Find("Expert"));
            Assert.False(Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"]));
        }

        // The menu loads the current profile's file; an emptied one counts as none: the first-run box.
        [Fact]
        public void MenuChecksTheProfileFile()
        {
            NameAnn();
            Load("MainMenu");
            Assert.Null(GameObject.Find("ProfWinAutoPopup"));

            File.WriteAllText(SavePath("ann.save"), "");
            Load("MainMenu");
            Assert.NotNull(GameObject.Find("ProfWinAutoPopup"));
        }
    }
}
