using System;
using System.Reflection;
using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The options (G5), held by a game level: the Sound and Music volume pins (limits -2..2) seen by
    /// the options camera, out of the scene camera's sight; "Toggles" with FullScreenHandler,
    /// SystemCursorHandler, the cursor FSM and the full-screen and system-cursor switches; the
    /// options FSM. The panel's controls
    /// enter an FSM state by sending the event of its name; the values come from the options FSM's
    /// variables "music", "sound" and "fullScreen", the reads go to "volume", "isFullScreen" and
    /// "isSystemCursor".
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildFunicular()
        {
            SceneCamera();
            var root = new GameObject("Options");
            root.SetActive(false);
            root.transform.position = new Vector3(0f, 1000f, 0f);
            Camera camera = Camera(root, "OptionsCamera");
            camera.orthographicSize = 3f;
            camera.transform.localPosition = new Vector3(0f, 0f, -10f);
            VolumePin(root, camera, "Sound", 1f);
            VolumePin(root, camera, "Music", -1f);

            var options = root.AddComponent<PlayMakerFSM>();
            options.FsmVariables.Add(new FsmFloat("music"), new FsmFloat("sound"), new FsmFloat("volume"), new FsmBool("fullScreen"), new FsmBool("isFullScreen"));
            options.Fsm.AddState("Idle");
            Option(options, "Set music").Add<SetConfigMusicVolume>(a => a._value = new FsmFloat("music")).AddTransition("FINISHED", "Get music");
            Option(options, "Get music").Add<GetVolumeData>(a => { a.volumeType = VolumeTypes.Music; a.store = new FsmFloat("volume"); });
            Option(options, "Set sound").Add<SetConfigSoundVolume>(a => a._value = new FsmFloat("sound"));
            Option(options, "Set full screen").Add<SetConfigFullScreen>(a => a._value = new FsmBool("fullScreen")).AddTransition("FINISHED", "Get full screen");
            Option(options, "Get full screen").Add<IsFullScreen>(a => a.store = new FsmBool("isFullScreen"));
            Option(options, "Full screen").Add<SetupFullScreen>(a => a.isFullscreen = true);
            Option(options, "Window").Add<SetupFullScreen>(a => a.isFullscreen = false);
            Option(options, "Save").Add<SaveConfig>();

            GameObject toggles = Child(root, "Toggles");
            toggles.AddComponent<FullScreenHandler>();
            toggles.AddComponent<SystemCursorHandler>();
            var cursorToggle = toggles.AddComponent<PlayMakerFSM>();
            cursorToggle.FsmVariables.Add(new FsmBool("isSystemCursor"));
            cursorToggle.Fsm.AddState("Idle");
            Option(cursorToggle, "Get cursor").Add<IsSystemCursor>(a => a.store = new FsmBool("isSystemCursor"));

            // The full-screen and system-cursor switches, each click setting the other way and saving.
            PlayMakerFSM fullScreen = Switch(toggles, "FullScreen", new Vector3(-2f, -2f, 0f), new Vector2(1f, 0.5f));
            fullScreen.Fsm.GetState("Check").Add<SetConfigFullScreen>(a => a._value = new FsmBool { Value = true }).Add<SaveConfig>();
            fullScreen.Fsm.GetState("Uncheck").Add<SetConfigFullScreen>(a => a._value = new FsmBool { Value = false }).Add<SaveConfig>();
            PlayMakerFSM cursor = Switch(toggles, "SystemCursor", new Vector3(2f, -2f, 0f), new Vector2(1f, 0.5f));
            cursor.Fsm.GetState("Check").Add<SetupCursor>(a => a.isHardware = true).Add<SaveConfig>();
            cursor.Fsm.GetState("Uncheck").Add<SetupCursor>(a => a.isHardware = false).Add<SaveConfig>();
            root.SetActive(true);
        }

        // A state its own event enters from any state.
        private static FsmState Option(PlayMakerFSM fsm, string name)
        {
            fsm.Fsm.AddGlobalTransition(name, name);
            return fsm.Fsm.AddState(name);
        }

        private static void VolumePin(GameObject root, Camera camera, string type, float y)
        {
            var pin = Child(root, type + " pin").AddComponent<VolumePin>();
            pin.transform.localPosition = new Vector3(0f, y, 0f);
            pin.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
            Set(pin, "_camera", camera);
            FieldInfo typeField = typeof(VolumePin).GetField("_type", BindingFlags.Instance | BindingFlags.NonPublic);
            typeField.SetValue(pin, Enum.Parse(typeField.FieldType, type));
            Set(pin, "_limits", new Vector2(-2f, 2f));
        }

        // A named profile, as the profiles window makes it: the config names it, SaveConfig loads it.
        public static void UseProfile(string name)
        {
            Services.SaveLoad.Config.CurrentProfileName = name;
            Services.SaveLoad.SaveConfig();
        }
    }
}
