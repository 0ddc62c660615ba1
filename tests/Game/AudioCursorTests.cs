using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G6: the audio player's sources follow the profile's volumes, and the sound actions play
    /// through their sources. G7: the software or system cursor, Interactive hover icons and
    /// LockCursor4MG, in the Arbour level.
    /// </summary>
    public class AudioCursorTests : SceneTest
    {
        public AudioCursorTests()
        {
            StartGame();
            Load("Arbour");
        }

        private static void Hover(string name)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
            Engine.RunFrame();
        }

        private static void MouseAt(float x, float y)
        {
            Input.SetMousePosition(new Vector3(x, y, 0f));
            Engine.RunFrame();
        }

        private static string CursorTexture()
        {
            return UnityEngine.Cursor.texture != null ? UnityEngine.Cursor.texture.name : null;
        }


        // The sources take the volumes of the profile the profiles window makes current: bob's
        // new one, then ann's (named in the first-run box, her music set by the popup strip's
        // slider and saved by its menu button).
        [Fact]
        public void SourcesTakeTheVolumesOfTheProfileMadeCurrent()
        {
            AudioPlayer player = Services.AudioPlayer;
            Assert.Equal(new[] { 0.75f, 0.5f, 0.75f, 0.75f }, new[] { player.SoundVolume, player.MusicVolume, player.AmbientVolume, player.SystemVolume });
            Load("MainMenu");
            Type("ann");
            Press(KeyCode.Return);
            Load("Arbour");
            GameObject music = Strip("musicSlider");
            Drag(music, music.transform.position + Vector3.right * -20f);
            Assert.Equal(0.4f, player.MusicVolume, 4);
            ClickAndWait(Strip("menuButton"), 60);
            ClickAndWait("Splash", 2);

            ClickAndWait("ProfilesButton", 15);
            ClickAndWait("createButton", 15);
            Type("bob");
            ClickAndWait("okButton", 15);
            ClickAndWait("doneButton", 15);
            Assert.Equal(0.5f, player.MusicVolume);
            ClickAndWait("ProfilesButton", 15);
            ClickAndWait("ann", 15);
            ClickAndWait("doneButton", 15);
            Assert.Equal(0.4f, player.MusicVolume, 4);
        }

        [Fact]
        public void LevelStartPlaysMusicAndAmbienceAndControlsPlaySounds()
        {
            AudioPlayer player = Services.AudioPlayer;
            ProfileSaveData profile = Services.SaveLoad.CurrentProfile;
            Assert.Equal(("theme01", true, profile.MusicVolume), (player.Music.clip.name, player.Music.loop, player.Music.volume));
            Assert.Equal(("amb01", true, profile.AmbientVolume), (player.Ambient.clip.name, player.Ambient.loop, player.Ambient.volume));

            Click(GameObject.Find("Sounds/Click"));
            Click(GameObject.Find("Sounds/Menu"));
            Assert.Equal(new[] { "S07_click01", "menusnd_25" }, new[] { player.Sound.clip.name, player.System.clip.name });
            Click(GameObject.Find("Sounds/Special"));
            AudioSource special = GameObject.Find("TEST_SOUND").GetComponent<AudioSource>();
            Assert.Equal(("S07_electricity01", profile.SoundVolume, true), (special.clip.name, special.volume, special.loop));
            Click(GameObject.Find("Sounds/Stop"));
            Assert.Null(GameObject.Find("TEST_SOUND"));

            // The ambience, looping on its blank clip, plays until the control with no clip stops it.
            Assert.True(player.Ambient.isPlaying);
            Click(GameObject.Find("Sounds/NoClip"));
            Assert.Equal(("amb01", false), (player.Ambient.clip.name, player.Ambient.isPlaying));
        }

        [Fact]
        public void SoftwareCursorFollowsTheMouseAndShowsHoverIcons()
        {
            Assert.Equal((CursorState.Software, CursorIcon.Arrow, "DefaultCursor"), (Services.Cursor.State, Services.Cursor.Icon, CursorTexture()));
            var screen = new Vector3(300f, 200f, 0f);
            MouseAt(screen.x, screen.y);
            Vector3 world = Services.CursorCamera.ScreenToWorldPoint(screen);
            Assert.Equal(new Vector3(world.x, world.y, 0f), Services.Cursor.transform.position);

            Hover("Hand");
            Assert.Equal("TakeCursor", CursorTexture());
            MouseAt(screen.x, screen.y);
            Assert.Equal("DefaultCursor", CursorTexture());
            Hover("Gears");
            Assert.Equal("PuzzleCursor", CursorTexture());
            MouseAt(screen.x, screen.y);

            Click(GameObject.Find("L01S1_PaperKnife"));
            Hover("Hand");
            Assert.Equal("DefaultCursor", CursorTexture());
        }

        // The popup strip's cursor switch turns the system cursor on: no texture, hovered or not.
        [Fact]
        public void SystemCursorKeepsNoTexture()
        {
            Click(Strip("cursor"));
            Assert.Null(UnityEngine.Cursor.texture);
            Assert.True(Services.SaveLoad.CurrentProfile.IsSystemCursor);

            Hover("Hand");
            Assert.Null(UnityEngine.Cursor.texture);
            Hover("L01S1_PaperKnife");
            Assert.Null(UnityEngine.Cursor.texture);
        }

        // Arbour's memory pairs, entered by its control, lock the cursor at the edges until won.
        [Fact]
        public void MiniGameLocksTheCursorNearTheEdgesUntilItEnds()
        {
            ClickAndWait("Enter MemoryPairs", 5);
            MouseAt(5f, Screen.height / 2f);
            Assert.True(Screen.lockCursor);
            MouseAt(Screen.width / 2f, Screen.height / 2f);
            Assert.False(Screen.lockCursor);
            MouseAt(Screen.width / 2f, Screen.height / 10f);
            Assert.True(Screen.lockCursor);

            ClickAndWait(GameObject.Find("Tile0/tile"));
            ClickAndWait(GameObject.Find("Tile2/tile"));
            MouseAt(5f, Screen.height / 2f);
            Assert.False(Screen.lockCursor);
        }
    }
}
