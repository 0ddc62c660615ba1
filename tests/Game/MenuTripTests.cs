using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G16, G2: from a fresh HOME a first run reaches Train2 (whose logic sets the flag L01.door);
    /// the popup strip's go-to-menu leads back to the menu.
    /// </summary>
    public class MenuTripTests : SceneTest
    {
        public MenuTripTests()
        {
            StartGame();
            NewGame();
            ClickAndWait("L2_Train2", 60);
        }

        // The trip keeps the level and the flag in the file, and the menu's GUI layer takes clicks
        // again: its exit control's window closes by its cancel button.
        [Fact]
        public void PopUpTripKeepsTheLevelAndFlagAndTheMenuTakesGuiClicks()
        {
            Click(Strip("menuButton"));
            Engine.RunFrames(60);
            ClickAndWait("Splash", 2);

            var saved = (ProfileSaveData)BinarySerializer.Deserialize(SaveLoad.GetSavePath() + "/" + Services.SaveLoad.Config.CurrentProfileName + ".save");
            Assert.Equal(GameHost.LevelIndex("Train2"), saved.CurrentLevel);
            Assert.Equal(true, saved.Hash["L01.door"]);
            Assert.Equal("MainMenu", Application.loadedLevelName);

            ClickAndWait("ExitButton", 30);
            GameObject window = GameObject.Find("ExitWindow(Clone)");
            Click(window.transform.Find("cancelButton").gameObject);
            Engine.RunFrames(20);
            Assert.False(window);
        }
    }
}
