using System;
using System.Reflection;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The options (G5), held by a game level (Funicular, seen by its options camera out of the scene
    /// camera's sight) and by the in-game menu's options window (Menus.cs): the Sound and Music
    /// volume pins, each with an FSM its release enters that reads the volume, sets it and saves the
    /// profile; "Toggles" with FullScreenHandler and SystemCursorHandler; the full-screen and
    /// system-cursor switches, which read the save first (ServicesPrefab.cs: Switch).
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
            OptionsControls(root, camera, 1f);
            root.SetActive(true);
        }

        // The options controls, sized in units of the given length, the pins dragged through the
        // camera. A full-screen click saves the choice and applies it through the handler and
        // SetupFullScreen (resting there); a cursor click sets it through the handler and SetupCursor.
        private static void OptionsControls(GameObject root, Camera camera, float unit)
        {
            var music = VolumePin(root, camera, "Music", -unit, unit).AddComponent<PlayMakerFSM>();
            music.FsmVariables.Add(new FsmFloat("music"));
            music.Fsm.AddState("Idle").AddTransition("MOUSE UP", "Get music");
            music.Fsm.AddState("Get music").Add<GetVolumeData>(a => { a.volumeType = VolumeTypes.Music; a.store = new FsmFloat("music"); }).AddTransition("FINISHED", "Set music");
            music.Fsm.AddState("Set music").Add<SetConfigMusicVolume>(a => a._value = new FsmFloat("music")).Add<SaveConfig>().AddTransition("FINISHED", "Idle");
            var sound = VolumePin(root, camera, "Sound", unit, unit).AddComponent<PlayMakerFSM>();
            sound.FsmVariables.Add(new FsmFloat("sound"));
            sound.Fsm.AddState("Idle").AddTransition("MOUSE UP", "Set sound");
            sound.Fsm.AddState("Set sound").Add<GetVolumeData>(a => { a.volumeType = VolumeTypes.Sound; a.store = new FsmFloat("sound"); })
                .Add<SetConfigSoundVolume>(a => a._value = new FsmFloat("sound")).Add<SaveConfig>().AddTransition("FINISHED", "Idle");

            GameObject toggles = Part(root, "Toggles");
            toggles.AddComponent<FullScreenHandler>();
            toggles.AddComponent<SystemCursorHandler>();
            PlayMakerFSM fullScreen = Switch(toggles, "FullScreen", new Vector3(-2f, -1.5f, 0f) * unit, new Vector2(1f, 0.5f) * unit, false);
            foreach (bool on in new[] { true, false })
            {
                string applied = on ? "Full screen" : "Window";
                fullScreen.Fsm.GetState(on ? "Check" : "Uncheck").Add<SetConfigFullScreen>(a => a._value = on).Add<SaveConfig>().AddTransition("FINISHED", applied);
                fullScreen.Fsm.AddState(applied).AddTransition("MOUSE UP", on ? "Uncheck" : "Check")
                    .Add<SendMessage>(a => { a.gameObject = Target(toggles); a.functionName = "SetFullScreen"; a.parameter = on; })
                    .Add<SetupFullScreen>(a => a.isFullscreen = on);
            }
            PlayMakerFSM cursor = Switch(toggles, "SystemCursor", new Vector3(2f, -1.5f, 0f) * unit, new Vector2(1f, 0.5f) * unit, true);
            foreach (bool on in new[] { true, false })
                cursor.Fsm.GetState(on ? "Check" : "Uncheck")
                    .Add<SendMessage>(a => { a.gameObject = Target(toggles); a.functionName = "SetCursorState"; a.parameter = on ? "hardware" : "software"; })
                    .Add<SetupCursor>(a => a.isHardware = on).Add<SaveConfig>();
        }

        // A state its own event enters from any state.
        private static FsmState Option(PlayMakerFSM fsm, string name)
        {
            fsm.Fsm.AddGlobalTransition(name, name);
            return fsm.Fsm.AddState(name);
        }

        private static GameObject VolumePin(GameObject root, Camera camera, string type, float y, float unit)
        {
            var pin = Child(root, type + " pin").AddComponent<VolumePin>();
            pin.transform.localPosition = new Vector3(0f, y, 0f);
            pin.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f) * unit;
            Set(pin, "_camera", camera);
            FieldInfo typeField = typeof(VolumePin).GetField("_type", BindingFlags.Instance | BindingFlags.NonPublic);
            typeField.SetValue(pin, Enum.Parse(typeField.FieldType, type));
            Set(pin, "_limits", new Vector2(-2f, 2f) * unit);
            return pin.gameObject;
        }
    }
}
