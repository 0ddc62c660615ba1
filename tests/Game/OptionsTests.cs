using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G5: with the profile "anna" named in the first-run box, the options level's volume pins and
    /// the popup strip's sliders set the volumes, keep them in the profile and apply them (the
    /// switches: MenuWindowTests).
    /// </summary>
    public class OptionsTests : SceneTest
    {
        public OptionsTests()
        {
            StartGame();
            ClickAndWait("Splash", 2);
            Type("anna");
            Press(KeyCode.Return);
            Load("Funicular");
        }

        private static ProfileSaveData Profile
        {
            get { return Services.SaveLoad.CurrentProfile; }
        }

        // Press on the pin, move the mouse to local x, release.
        private static void Drag(GameObject pin, float x)
        {
            Drag(pin, pin.transform.position + Vector3.right * (x - pin.transform.localPosition.x), GameObject.Find("Options/OptionsCamera").GetComponent<Camera>());
        }

        [Fact]
        public void PinsDragTheVolumesIntoThePlayerAndTheProfile()
        {
            GameObject sound = GameObject.Find("Options/Sound pin");
            Assert.Equal(1f, sound.transform.localPosition.x, 4);

            Drag(sound, -1f);

            Assert.Equal("anna", Profile.Name);
            foreach (float volume in new[] { Profile.SoundVolume, Profile.AmbientVolume, Profile.SystemVolume,
                Services.AudioPlayer.SoundVolume, Services.AudioPlayer.AmbientVolume, Services.AudioPlayer.SystemVolume })
                Assert.Equal(0.25f, volume, 4);
            Assert.Equal(0.5f, Profile.MusicVolume, 4);

            Drag(GameObject.Find("Options/Music pin"), 1f);

            Assert.Equal(0.75f, Profile.MusicVolume, 4);
            Assert.Equal(0.75f, Services.AudioPlayer.MusicVolume, 4);
            Assert.Equal(0.25f, Profile.SoundVolume, 4);
            Assert.Equal((0.25f, 0.75f), (Saved().SoundVolume, Saved().MusicVolume));
        }

        private ProfileSaveData Saved()
        {
            return (ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/anna.save");
        }

        // The popup strip's sliders show the saved volumes after a restart.
        [Fact]
        public void PopUpSlidersShowTheSavedVolumes()
        {
            Drag(GameObject.Find("Options/Sound pin"), -1f);
            Restart();
            Transform panel = GameObject.Find("GameMenu/IngamePopUpMenu").transform.Find("panel");
            Assert.Equal((0.25f, 0.5f), (panel.Find("soundSlider").GetComponent<UISlider>().Value, panel.Find("musicSlider").GetComponent<UISlider>().Value));
        }

        // The popup, opened by hovering the game menu strip's tab, writes the profile named after it
        // started: its sliders set the volumes.
        [Fact]
        public void PopUpSlidersSetTheProfileNamedAfterItStarted()
        {
            foreach (var slider in new[] { ("soundSlider", -40f), ("musicSlider", -20f) })
            {
                GameObject control = Strip(slider.Item1);
                Drag(control, control.transform.position + Vector3.right * slider.Item2);
            }

            Assert.Equal("anna", Profile.Name);
            Assert.Equal(0.3f, Profile.SoundVolume, 4);
            Assert.Equal(0.3f, Services.AudioPlayer.SoundVolume, 4);
            Assert.Equal(0.4f, Profile.MusicVolume, 4);
        }
    }
}
