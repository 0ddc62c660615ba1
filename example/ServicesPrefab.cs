using System.Reflection;
using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Prefabs/__Services, as the prefab holds it: the services root with its cursor, SaveLoad,
    /// HUD, level loader, audio player and cameras.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildServicesPrefab()
        {
            GameObject root = Engine.CreatePrefab("Prefabs/__Services", "__Services");
            root.tag = "Services";

            var exitWindow = Engine.CreatePrefab("Prefabs/ExitWindow", "ExitWindow");
            exitWindow.AddComponent<ExitWindow>();

            var cursor = Child(root, "__Cursor");
            cursor.AddComponent<MeshRenderer>();
            cursor.AddComponent<CursorManager>();
            var explosion = Child(cursor, "explosion").AddComponent<ParticleEmitter>();
            var cursorComponent = cursor.AddComponent<Cursor>();
            Set(cursorComponent, "_container", cursor.transform);
            Set(cursorComponent, "_explosion", explosion);

            var saveLoad = Child(root, "__SaveLoad").AddComponent<SaveLoad>();
            var hud = Child(root, "__HUD").AddComponent<HUDInstance>();

            var loader = Child(root, "__LevelLoader");
            loader.AddComponent<SceneNames>().scenes = SceneNames;
            var levelLoader = loader.AddComponent<LevelLoader>();

            var audio = Child(root, "__AudioPlayer");
            var audioPlayer = audio.AddComponent<AudioPlayer>();
            foreach (string player in new[] { "_soundPlayer", "_ambientPlayer", "_musicPlayer", "_systemPlayer" })
                Set(audioPlayer, player, Child(audio, player.Trim('_')).AddComponent<AudioSource>());

            var services = root.AddComponent<Services>();
            root.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle").AddTransition("Global_ESCopen", "ESC open");
            root.GetComponent<PlayMakerFSM>().Fsm.AddState("ESC open");
            Set(services, "_childCursor", cursorComponent);
            Set(services, "_childSaveLoad", saveLoad);
            Set(services, "_childHUD", hud);
            Set(services, "_childLevelLoader", levelLoader);
            Set(services, "_childAudioPlayer", audioPlayer);
            Set(services, "_childCamera", Camera(root, "CursorCamera"));
            Set(services, "_childGUICamera", Camera(root, "GUICamera"));
            Set(services, "_childHUDCamera", Camera(root, "HUDCamera"));
            Set(services, "_exitWinPrefab", exitWindow);
        }

    }
}
