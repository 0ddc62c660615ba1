using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G5: with the profile "Anna" current, the options level's volume pins, options FSMs and
    /// toggles set the volumes, full screen and system cursor, keep them in the profile and apply
    /// them.
    /// </summary>
    public class OptionsTests : SceneTest
    {
        private readonly PlayMakerFSM _options;
        private readonly GameObject _toggles;

        public OptionsTests()
        {
            StartGame();
            GameHost.UseProfile("Anna");
            Load("Funicular");
            _options = GameObject.Find("Options").GetComponent<PlayMakerFSM>();
            _toggles = GameObject.Find("Options/Toggles");
        }

        private static ProfileSaveData Profile
        {
            get { return Services.SaveLoad.CurrentProfile; }
        }

        private static T Var<T>(PlayMakerFSM fsm, string name) where T : NamedVariable
        {
            return fsm.FsmVariables.FloatVariables.Concat<NamedVariable>(fsm.FsmVariables.BoolVariables).OfType<T>().Single(v => v.Name == name);
        }

        // Press on the pin, move the mouse to local x, release.
        private static void Drag(GameObject pin, float x)
        {
            Camera camera = GameObject.Find("Options/OptionsCamera").GetComponent<Camera>();
            Input.SetMousePosition(camera.WorldToScreenPoint(pin.transform.position));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Input.SetMousePosition(camera.WorldToScreenPoint(pin.transform.position + Vector3.right * (x - pin.transform.localPosition.x)));
            Engine.RunFrame();
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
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
        }

        [Fact]
        public void ActionsAndHandlerSetAndReadVolumeAndFullScreen()
        {
            Var<FsmFloat>(_options, "music").Value = 0.2f;
            _options.SendEvent("Set music");
            Assert.Equal(0.2f, Services.AudioPlayer.MusicVolume, 4);
            Assert.Equal(0.2f, Profile.MusicVolume, 4);
            Assert.Equal(0.2f, Var<FsmFloat>(_options, "volume").Value, 4);

            Var<FsmBool>(_options, "isFullScreen").Value = true;
            _options.SendEvent("Set full screen");
            Assert.False(Profile.IsFullScreen);
            Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.False(Var<FsmBool>(_options, "isFullScreen").Value);

            Engine.RunFrame();
            _toggles.SendMessage("SetFullScreen", true);
            Engine.RunFrame();
            Assert.True(Profile.IsFullScreen);
            Assert.True(((ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/Anna.save")).IsFullScreen);
            Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

            _options.SendEvent("Window");
            Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
            _options.SendEvent("Full screen");
            Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        }

        // The switches, clicked each way, set full screen and the system cursor and save them in the
        // profile's file; the cursor FSM reads the cursor back, the handler takes only known states.
        [Fact]
        public void SwitchesSetFullScreenAndTheCursorBothWaysAndTheHandlerOnlyKnownStates()
        {
            Camera camera = GameObject.Find("Options/OptionsCamera").GetComponent<Camera>();
            var seen = new (bool, bool, bool, bool)[3];
            for (int i = 0; i < seen.Length; i++)
            {
                Click(_toggles.transform.Find("FullScreen").gameObject, camera);
                Click(_toggles.transform.Find("SystemCursor").gameObject, camera);
                var saved = (ProfileSaveData)BinarySerializer.Deserialize(Home + SaveLoad.SAVE_FOLDER + "/Anna.save");
                seen[i] = (Screen.fullScreen, Services.Cursor.State == CursorState.Hardware, saved.IsFullScreen, saved.IsSystemCursor);
            }
            Assert.Equal(new[] { (true, true, true, true), (false, false, false, false), (true, true, true, true) }, seen);
            Assert.Equal("Checked", _toggles.transform.Find("SystemCursor").GetComponent<PlayMakerFSM>().Fsm.StartState);
            PlayMakerFSM toggle = _toggles.GetComponent<PlayMakerFSM>();
            toggle.SendEvent("Get cursor");
            Assert.True(Var<FsmBool>(toggle, "isSystemCursor").Value);

            _toggles.SendMessage("SetCursorState", "system");
            Assert.Equal(CursorState.Hardware, Services.Cursor.State);
            Assert.True(Profile.IsSystemCursor);

            _toggles.SendMessage("SetCursorState", "software");
            Assert.Equal(CursorState.Software, Services.Cursor.State);
            Assert.False(Profile.IsSystemCursor);
            Assert.Same(CursorManager.Instance.DefaultCursor, UnityEngine.Cursor.texture);
        }

        [Fact]
        public void SaveConfigRestoresWhatTheSaveActionWrote()
        {
            Var<FsmFloat>(_options, "music").Value = 0.2f;
            _options.SendEvent("Set music");
            _options.SendEvent("Save");
            Var<FsmFloat>(_options, "sound").Value = 0.9f;
            _options.SendEvent("Set sound");
            Services.Cursor.State = CursorState.Hardware;
            Screen.SetResolution(1024, 768, false);

            Services.SaveLoad.SaveConfig();

            Assert.Equal(0.2f, Services.AudioPlayer.MusicVolume, 4);
            Assert.Equal(0.75f, Services.AudioPlayer.SoundVolume, 4);
            Assert.Equal(CursorState.Software, Services.Cursor.State);
            Assert.True(Screen.fullScreen);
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
            Assert.Equal(new[] { true, false, true, false }, states);
        }
    }
}
