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
            Services.AppQuitActivate = false;
            Services.ShowLoading = false;
            StartGame();
        }

        private static string[] Labels()
        {
            return GUI.Drawn.Where(d => d.kind == "Label").Select(d => d.text).ToArray();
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

            Services.AppQuitActivate = false;
            Application.Quit();
            Assert.True(Application.HasQuit);
        }

        [Fact]
        public void LoadingLabelGrowsItsDotsUntilTheNextLevel()
        {
            Services.ShowLoading = true;
            Engine.RunFrame();
            Assert.Equal(new[] { "Загрузка" }, Labels());

            Engine.RunFrames(11);
            Assert.Equal(new[] { "Загрузка." }, Labels());
            Engine.RunFrames(11);
            Assert.Equal(new[] { "Загрузка.." }, Labels());

            Application.LoadLevel(1);
            Engine.RunFrame();
            Assert.Empty(Labels());
            Assert.True(Services.AppQuitActivate);

            Application.LoadLevel(3);
            Assert.False(Services.AppQuitActivate);
        }
    }
}
