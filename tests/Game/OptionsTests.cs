using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G5: with the profile "Anna" current, the options level's volume pins and switches set the
    /// volumes, full screen and system cursor, keep them in the profile and apply them.
    /// </summary>
    public class OptionsTests : SceneTest
    {
        private readonly GameObject _toggles;

        public OptionsTests()
        {
            StartGame();
            GameHost.UseProfile("Anna");
            Load("Funicular");
            _toggles = GameObject.Find("Options/Toggles");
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

            Assert.Equal("Anna", Profile.Name);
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
            return (ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/Anna.save");
        }

        // The switches, clicked each way from the saved full screen (on) and software cursor, set
        // full screen and the system cursor and save them in the profile's file.
        [Fact]
        public void SwitchesSetFullScreenAndTheCursorBothWays()
        {
            Camera camera = GameObject.Find("Options/OptionsCamera").GetComponent<Camera>();
            var seen = new (bool, bool, bool, bool)[3];
            for (int i = 0; i < seen.Length; i++)
            {
                Click(_toggles.transform.Find("FullScreen").gameObject, camera);
                Click(_toggles.transform.Find("SystemCursor").gameObject, camera);
                seen[i] = (Screen.fullScreen, Services.Cursor.State == CursorState.Hardware, Saved().IsFullScreen, Saved().IsSystemCursor);
            }
            Assert.Equal(new[] { (false, true, false, true), (true, false, true, false), (false, true, false, true) }, seen);
        }

        // After a restart with the system cursor on, the switch starts checked: one click turns it off.
        [Fact]
        public void SwitchStartsFromTheSave()
        {
            Camera camera = GameObject.Find("Options/OptionsCamera").GetComponent<Camera>();
            Click(_toggles.transform.Find("SystemCursor").gameObject, camera);
            Restart();
            Load("Funicular");
            Click(GameObject.Find("Options/Toggles/SystemCursor"), GameObject.Find("Options/OptionsCamera").GetComponent<Camera>());
            Assert.False(Saved().IsSystemCursor);
            Assert.Equal(CursorState.Software, Services.Cursor.State);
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

        // The popup, opened by hovering the game menu strip's tab, writes the profile made current
        // after it started: its sliders set the volumes, its switches full screen and the cursor.
        [Fact]
        public void PopUpControlsSetTheProfileChosenAfterItStarted()
        {
            GameHost.UseProfile("Bob");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find("GameMenu/tab").transform.position));
            Engine.RunFrame();
            Transform panel = GameObject.Find("GameMenu/IngamePopUpMenu/panel").transform;
            foreach (var slider in new[] { ("soundSlider", -40f), ("musicSlider", -20f) })
            {
                GameObject control = panel.Find(slider.Item1).gameObject;
                Drag(control, control.transform.position + Vector3.right * slider.Item2);
            }

            Assert.Equal("Bob", Profile.Name);
            Assert.Equal(0.3f, Profile.SoundVolume, 4);
            Assert.Equal(0.3f, Services.AudioPlayer.SoundVolume, 4);
            Assert.Equal(0.4f, Profile.MusicVolume, 4);

            var states = new bool[4];
            for (int i = 0; i < states.Length; i++)
            {
                Click(panel.Find(i < 2 ? "fullScreen" : "cursor").gameObject);
                Engine.RunFrame();
                states[i] = i < 2 ? Profile.IsFullScreen && Screen.fullScreen : Services.Cursor.State == CursorState.Hardware;
            }
            Assert.Equal(new[] { false, true, true, false }, states);
        }
    }
}
