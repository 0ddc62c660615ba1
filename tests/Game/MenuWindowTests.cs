/*
 * These tests run from a fresh game in which the splash is clicked through, the profile "anna" is
 * typed into the first-run box, and Forge is loaded. They then open the in-game menu, the popup
 * strip's windows, the pause window, the quit guard or the level-jump menu. The tests use Escape,
 * clicks on named children and key presses to do this, and run frames so that fades and deaths can
 * finish. Results are checked against the hierarchy, local positions, Time settings, live
 * services, and the profile read back from anna.save under Home. Part and OpenMenu return null
 * instead of throwing, so the tests can assert that a window did not open.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G16: with the profile "anna" (named in the first-run box) in Forge, the in-game menu,
    /// the popup's switches, exit window and menu return, the pause window, the quit guard, and the
    /// level-jump menu with its cheat keys.
    /// </summary>
    public class MenuWindowTests : SceneTest
    {
        /// <summary>
        /// The level index is looked up once by name, so the assertions do not rely on a fixed
        /// number.
        /// </summary>
        private static readonly int Forge = GameHost.LevelIndex("Forge");

        public MenuWindowTests()
        {
            // The splash click has to come before the typing, and Return commits the name, so
            // anna.save exists before any test reads SavedLevel.
            StartGame();
            ClickAndWait("Splash", 2);
            Type("anna");
            Press(KeyCode.Return);
            Load("Forge");
        }

        private static GameObject Make(string prefab)
        {
            // The prefab is built straight from Resources, so no opener runs first; the window's
            // own setup is all that acts on it.
            return (GameObject)Object.Instantiate(Resources.Load(prefab));
        }

        private static GameObject Part(GameObject go, string path)
        {
            // Transform.Find searches below go by a relative path and returns null on no match,
            // and that null is passed on to the caller.
            Transform part = go.transform.Find(path);
            return part != null ? part.gameObject : null;
        }

        private int SavedLevel()
        {
            // The file is deserialized rather than the live profile read, so the result shows what
            // was actually written to disk.
            return ((ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/anna.save")).CurrentLevel;
        }

        // Escape opens the in-game menu, unless the open map or book blocks it.
        private static GameObject OpenMenu()
        {
            Press(KeyCode.Escape);
            return GameObject.Find("IngameMenu(Clone)");
        }

        [Fact]
        public void EscapeOpensTheIngameMenuWhoseButtonsOpenItsWindowsAndCloseIt()
        {
            Click(GameObject.Find("__Services/__HUD/mapButton"));
            // While the map is open, Escape creates no menu.
            Assert.Null(OpenMenu());
            Click(GameObject.Find("CityMap(Clone)/closeButton"));
            // With a tool held (ConstructionSite's T puts five in the bar) its buttons do nothing.
            Load("ConstructionSite");
            Press(KeyCode.T);
            Engine.RunFrames(15);
            // Clicking the first inventory slot through the HUD camera picks up one of the tools
            // that T placed in the bar.
            Click(Services.HUD.TabInventory.transform.Find("Inventory").GetChild(0).gameObject, Services.HUDCamera);
            GameObject menu = OpenMenu();
            Click(Part(menu, "optionsButton"));
            // With the tool held, the options button opens no window.
            Assert.Null(Part(menu, "OptionsWindow"));

            // The click at the current mouse position, followed by 55 frames, leaves the menu's
            // buttons working again, as the next click shows.
            ClickScreen(Input.mousePosition, 1);
            Engine.RunFrames(55);
            Click(Part(menu, "optionsButton"));
            // The window has to open at a fixed local offset inside the menu, with z at -5.
            Assert.Equal(new Vector3(-95f, 47f, -5f), Part(menu, "OptionsWindow").transform.localPosition);
            Click(Part(menu, "saveAndExitButton"));
            Assert.Equal(new Vector3(130f, -25f, -5f), Part(menu, "ExitToMenuDialog").transform.localPosition);
            Click(Part(menu, "ExitToMenuDialog/cancelButton"));
            Assert.Null(Part(menu, "ExitToMenuDialog"));

            Click(Part(menu, "backToGameButton"));
            // Back to game destroys the menu object, and one frame then runs before Escape is
            // tried again.
            Assert.False(menu);
            Engine.RunFrame();
            Assert.NotNull(OpenMenu());
        }

        // One Escape, one menu: a second Escape while it is open opens no other.
        [Fact]
        public void EscapeTwiceOpensOneMenu()
        {
            OpenMenu();
            OpenMenu();
            // Every IngameMenu in the scene is counted, so a second instance from the repeated
            // Escape would fail the test.
            Assert.Single(Object.FindObjectsOfType(typeof(IngameMenu)));
        }

        // The menu's options window holds the pins at the saved volumes and the switches: a pin
        // dragged saves its volume, the switches turn full screen off and the system cursor on. The
        // popup strip, shown before, reads the save again when shown after: its switches turn them back
        // and again.
        [Fact]
        public void OptionsWindowShowsAndSetsTheSavedOptions()
        {
            Strip("fullScreen");
            GameObject menu = OpenMenu();
            Click(Part(menu, "optionsButton"));
            GameObject window = Part(menu, "OptionsWindow");
            GameObject pin = Part(window, "Music pin");
            Engine.RunFrame();
            // Four decimal places of precision absorb float error in the pin's local x.
            Assert.Equal(0f, pin.transform.localPosition.x, 4);

            // Moving the pin 40 units to the right has to end at a saved music volume of 0.75.
            Drag(pin, pin.transform.position + new Vector3(40f, 0f, 0f));
            Click(Part(window, "Toggles/FullScreen"));
            Click(Part(window, "Toggles/SystemCursor"));
            Engine.RunFrame();
            var saved = (ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/anna.save");
            // One tuple compares the saved options with the live screen and cursor state, so the
            // file and the running game must agree.
            Assert.Equal((0.75f, false, false, true, CursorState.Hardware), (saved.MusicVolume, saved.IsFullScreen, Screen.fullScreen, saved.IsSystemCursor, Services.Cursor.State));

            Click(Part(menu, "backToGameButton"));
            var seen = new (bool, bool, CursorState)[2];
            // Each pass flips both strip switches and records the result; the first pass turns
            // full screen and the software cursor back on, and the second turns them off again.
            for (int i = 0; i < seen.Length; i++)
            {
                Click(Strip("fullScreen"));
                Click(Strip("cursor"));
                Engine.RunFrame();
                seen[i] = (Services.SaveLoad.CurrentProfile.IsFullScreen, Screen.fullScreen, Services.Cursor.State);
            }
            Assert.Equal(new[] { (true, true, CursorState.Software), (false, false, CursorState.Hardware) }, seen);
        }

        // A level reached by an exit (HenrysCabinet's to TrainStop), left by the menu's save and exit.
        [Fact]
        public void ExitToMenuDialogKeepsTheLevelLeft()
        {
            Load("HenrysCabinet");
            // The exit's level change is allowed 60 frames to finish before the menu is opened.
            ClickAndWait("toTrainStop", 60);
            GameObject menu = OpenMenu();
            Click(Part(menu, "saveAndExitButton"));
            Click(Part(menu, "ExitToMenuDialog/okButton"));
            Engine.RunFrames(3);
            Click(GameObject.Find("Splash"));
            Engine.RunFrame();

            Assert.Equal("MainMenu", Application.loadedLevelName);
            int trainStop = GameHost.LevelIndex("TrainStop");
            // TrainStop has to be both the live profile's level and the level in the file, which
            // shows that the exit updated the level before the save was made.
            Assert.Equal((trainStop, trainStop), (Services.SaveLoad.CurrentProfile.CurrentLevel, SavedLevel()));
        }

        [Fact]
        public void PopUpExitWindowFadesInAndCancelKillsItChildByChild()
        {
            Click(Strip("exitButton"));
            var window = (ExitWindow)Object.FindObjectsOfType(typeof(ExitWindow)).Single();
            // The window is renamed to plain "ExitWindow", has no parent and sits at the world
            // origin.
            Assert.Equal(("ExitWindow", null, Vector3.zero), (window.name, window.transform.parent, window.transform.position));
            Engine.RunFrames(27);
            var vignette = window.GetComponent<Vignetting>();
            // Within 27 frames the vignette fades in to intensity 5 and blur 1.
            Assert.Equal((5f, 1f), (vignette.intensity, vignette.blur));

            Click(window.transform.Find("cancelButton").gameObject);
            // Child counts are sampled once per frame, starting right after the cancel click; 1,
            // 0, 0 means one child was still left at the first sample and none after that.
            var children = new int[3];
            for (int i = 0; i < children.Length; i++)
            {
                children[i] = window.transform.childCount;
                Engine.RunFrame();
            }
            Assert.Equal(new[] { 1, 0, 0 }, children);
            Engine.RunFrames(6);
            // Part way through the fade-out, the intensity is between its end values.
            Assert.InRange(vignette.intensity, 0.1f, 4.9f);
            Engine.RunFrames(10);
            Assert.False(window);
        }

        [Fact]
        public void PopUpGoToMenuSavesTheLevelAndFadesToTheStart()
        {
            Engine.RunFrames(100);
            Click(Strip("menuButton"));
            Engine.RunFrame();
            // A single frame after the click, the file already holds Forge, and the GUI camera is
            // off so no further clicks register.
            Assert.Equal(Forge, SavedLevel());
            Assert.False(Services.GUICamera.enabled);

            Engine.RunFrames(44);
            // At 44 frames the fade is nearly opaque but Forge is still loaded, and Splash follows
            // within ten more frames.
            Assert.Equal(Forge, Application.loadedLevel);
            Assert.InRange(GameObject.Find("Fade(Clone)").renderer.material.color.a, 0.8f, 1f);
            Engine.RunFrames(10);
            Assert.Equal("Splash", Application.loadedLevelName);
        }

        [Fact]
        public void PauseWindowFreezesTimeUntilItDies()
        {
            // The prefab reference is kept so it can be passed to OpenWin later.
            var prefab = (GameObject)Resources.Load("Prefabs/HUD/PauseWindow");
            GameObject window = Make("Prefabs/HUD/PauseWindow");
            Engine.RunFrame();
            Assert.Equal("Global_ModularClose", GameObject.Find("Shutter").GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.Equal("Idle", window.GetComponent<PlayMakerFSM>().ActiveStateName);
            Engine.RunFrame();
            var cloth = (InteractiveCloth)Object.FindObjectOfType(typeof(InteractiveCloth));
            // While the window exists, time and fixed time are frozen at zero and the cloth is
            // disabled.
            Assert.Equal((0f, 0f, false), (Time.timeScale, Time.fixedDeltaTime, cloth.enabled));

            // OpenWin with the prefab replaces the window; the first instance is destroyed and a
            // new "PauseWindow" appears at the origin with time still frozen.
            window.SendMessage("OpenWin", prefab);
            Engine.RunFrames(3);
            Assert.False(window);
            window = GameObject.Find("PauseWindow");
            Assert.Equal(Vector3.zero, window.transform.position);
            Assert.Equal(0f, Time.timeScale);

            window.SendMessage("Die", true);
            Engine.RunFrame();
            // Die restores a time scale of 1 and a fixed step of 0.02 and enables the cloth again.
            Assert.Equal((1f, 0.02f, true), (Time.timeScale, Time.fixedDeltaTime, cloth.enabled));
            Assert.False(window);
        }

        [Fact]
        public void PauseWindowToMainMenuRestoresTimeAndLoadsTheMenu()
        {
            GameObject window = Make("Prefabs/HUD/PauseWindow");
            Engine.RunFrames(3);
            window.SendMessage("ToMainMenu");
            // ToMainMenu restores time right away, before the 60 frames that load the menu, and
            // Forge stays the saved level.
            Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
            Engine.RunFrames(60);
            Assert.Equal(2, Application.loadedLevel);
            Assert.Equal(Forge, SavedLevel());
        }

        [Fact]
        public void QuitGuardActionCancelsTheQuitOrLetsItThrough()
        {
            Click(GameObject.Find("QuitGuardGuard off"));
            Click(GameObject.Find("QuitGuardGuard on"));
            // With the guard on, the quit is cancelled and exactly one exit window opens; with the
            // guard off, Application.Quit goes through.
            Application.Quit();
            Engine.RunFrame();
            Assert.False(Application.HasQuit);
            Assert.Single(Object.FindObjectsOfType(typeof(ExitWindow)));

            Click(GameObject.Find("QuitGuardGuard off"));
            Application.Quit();
            Assert.True(Application.HasQuit);
        }

        private static string[] Entries(QuickMenu menu)
        {
            // Each child of the container is read in hierarchy order, so the entries are compared
            // in the order the page shows them.
            return menu.Container.Cast<Transform>().Select(t => t.GetComponent<TextMesh>().text).ToArray();
        }

        private static QuickMenu NextPage(QuickMenu menu, string button = "NextBtn")
        {
            // Twelve frames let the page change take effect, and the same menu is returned so the
            // call can be chained.
            Click(Part(menu.gameObject, button));
            Engine.RunFrames(12);
            return menu;
        }

        // The data folder moved under HOME, so that the cheat file beside it is the test's own.
        private string CheatFile()
        {
            // Pointing dataPath at Home/data puts the cheat file as a sibling of that folder,
            // inside the test's own HOME.
            Application.dataPath = Directory.CreateDirectory(Path.Combine(Home, "data")).FullName;
            return Path.Combine(Home, "cheaton.txt");
        }

        // With the cheats on (F1 and the cheat file, as the menu turned them off).
        [Fact]
        public void F5OpensOneLevelJumpMenuWhosePagesLoadLevels()
        {
            File.WriteAllText(CheatFile(), "");
            Press(KeyCode.F1);
            Press(KeyCode.F5);
            Press(KeyCode.F5);
            var menu = (QuickMenu)Object.FindObjectsOfType(typeof(QuickMenu)).Single();
            Engine.RunFrame();
            // Pages hold ten names each. The first page shows names 0 to 9 and has no Prev button.
            Assert.Equal(GameHost.SceneNames.Take(10), Entries(menu));
            Assert.Equal((true, false), (menu.NextBtn.activeSelf, menu.PrevBtn.activeSelf));

            Assert.Equal(GameHost.SceneNames.Skip(10).Take(10), Entries(NextPage(menu)));
            Assert.Equal((true, true), (menu.NextBtn.activeSelf, menu.PrevBtn.activeSelf));
            // After the first NextPage, six more clicks reach the eighth page, which shows names
            // from 70 on with no Next button; Prev then goes back to names 60 to 69.
            for (int page = 2; page < 8; page++)
                NextPage(menu);
            Assert.Equal(GameHost.SceneNames.Skip(70), Entries(menu));
            Assert.Equal((false, true), (menu.NextBtn.activeSelf, menu.PrevBtn.activeSelf));
            Assert.Equal(GameHost.SceneNames.Skip(60).Take(10), Entries(NextPage(menu, "PrevBtn")));

            Transform entry = menu.Container.GetChild(3);
            // The collider is 17 units wide per character, so a five-letter name gives a width of
            // 85, with a height of 48 and a depth of 1.
            Assert.Equal(new Vector3(17f * entry.GetComponent<TextMesh>().text.Length, 48f, 1f), entry.GetComponent<BoxCollider>().size);
            Click(entry.gameObject);
            // The fourth entry on the page of names 60 to 69 is scene 63, and clicking it loads
            // that scene.
            Assert.Equal(GameHost.SceneNames[63], Application.loadedLevelName);
        }

        // The menu turned the cheats off: F5 opens nothing; F1 turns them on only with the cheat file,
        // and off again; below level four F5 opens nothing.
        [Fact]
        public void CheatKeysNeedTheCheatFileAndLevelFour()
        {
            // Without the cheats, F5 opens no jump menu.
            Press(KeyCode.F5);
            Assert.Null(Object.FindObjectOfType(typeof(QuickMenu)));
            string file = CheatFile();
            Press(KeyCode.F1);
            // F1 is pressed before the cheat file exists, so the cheat flag stays off.
            Assert.False(HintsUtil.CheatFlag);
            File.WriteAllText(file, "");
            Press(KeyCode.F1);
            Assert.True(Global("00Sys_isCheatOn").Value);
            Press(KeyCode.F1);
            Assert.False(Global("00Sys_isCheatOn").Value);
            // Turning the cheats off shows a message box, and the newest one has to start with
            // message 141.
            Assert.StartsWith("Message 141", Object.FindObjectsOfType(typeof(MessageBox)).Cast<MessageBox>().Last().GetComponentInChildren<TextMesh>().text);

            Press(KeyCode.F1);
            // F1 turns the cheats back on, yet F5 still opens nothing in Intro.
            Load("Intro");
            Press(KeyCode.F5);
            Assert.Null(Object.FindObjectOfType(typeof(QuickMenu)));
        }
    }
}
