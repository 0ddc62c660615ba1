using System.IO;
using System.Linq;
using Core.Localizator;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G1: the first scene's FSM creates the services root, which wakes localisation and SaveLoad,
    /// and goes on to the splash; the root follows full screen, guards quitting and draws the
    /// loading label.
    /// </summary>
    public class StartTests : SceneTest
    {
        public StartTests()
        {
            StartGame();
        }

        private static string[] Labels()
        {
            return GUI.Drawn.Where(d => d.kind == "Label").Select(d => d.text).ToArray();
        }

        // The map opened by its button, and its node leading to Train2.
        private static GameObject Node()
        {
            Click(GameObject.Find("__Services/__HUD/mapButton"));
            return GameObject.Find("CityMap(Clone)/N02");
        }

        [Fact]
        public void ServicesRootComesUpOnceAndOutlivesLevelLoads()
        {
            GameObject services = GameObject.FindGameObjectsWithTag("Services").Single();
            Assert.Equal("__Services", services.name);
            Assert.Equal("Splash", Application.loadedLevelName);

            Click(GameObject.Find("Splash"));
            Engine.RunFrames(2);
            Assert.Equal("MainMenu", Application.loadedLevelName);

            Assert.Same(services, GameObject.FindGameObjectsWithTag("Services").Single());
            Assert.Equal("Player", LocalizatorManager.Instance.GetString(230));
            Assert.True(File.Exists(Home + SaveLoad.SAVE_FOLDER + "/" + SaveLoad.CONFIG_NAME));
            Assert.NotNull(Services.SaveLoad.CurrentProfile);
        }

        [Fact]
        public void FullScreenChangeIsStoredAndApplied()
        {
            Screen.fullScreen = true;
            Engine.RunFrame();

            Assert.True(Services.SaveLoad.CurrentProfile.IsFullScreen);
            Assert.True(IntermediateConfig.FullScreen);
            Assert.Equal(Screen.resolutions.Last().width, Screen.width);
            Assert.Equal(Screen.resolutions.Last().height, Screen.height);

            Screen.fullScreen = false;
            Engine.RunFrame();

            Assert.False(Services.SaveLoad.CurrentProfile.IsFullScreen);
            Assert.Equal(1024, Screen.width);
            Assert.Equal(768, Screen.height);
        }

        [Fact]
        public void GuardedQuitOpensTheExitWindowOnce()
        {
            Load("HenrysCabinet");

            Application.Quit();
            Engine.RunFrame();
            Application.Quit();
            Engine.RunFrame();

            Assert.False(Application.HasQuit);
            Assert.Single(Object.FindObjectsOfType(typeof(IngameMenu)));
            Assert.Single(Object.FindObjectsOfType(typeof(ExitWindow)));

            Load("Intro");
            Application.Quit();
            Assert.True(Application.HasQuit);
        }

        // A map node shows the label; while the carried fuse keeps the player from travelling it
        // stays, its dots growing, until the fuse is put back and the node leads on.
        [Fact]
        public void LoadingLabelGrowsItsDotsUntilTheNextLevel()
        {
            Load("Crossing");
            ClickAndWait("Fuse", 3);
            Click(Node());
            Assert.Equal(new[] { "Загрузка" }, Labels());

            Engine.RunFrames(11);
            Assert.Equal(new[] { "Загрузка." }, Labels());
            Engine.RunFrames(11);
            Assert.Equal(new[] { "Загрузка.." }, Labels());

            ClickScreen(Input.mousePosition, 1);
            Click(GameObject.Find("CityMap(Clone)/closeButton"));
            Click(Node());
            Assert.Equal("Train2", Application.loadedLevelName);
            Assert.Empty(Labels());
        }
    }
}
