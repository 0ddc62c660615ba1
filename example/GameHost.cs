using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part of the game: what the first scene and the prefabs would hold, built in code,
    /// then the first scene is started and frames are run.
    /// </summary>
    public static class GameHost
    {
        public static readonly string[] SceneNames = { "Scene0", "Scene1", "Scene2", "Scene3" };

        public static void Run()
        {
            Setup();
            Application.LoadLevel(0);
            for (int frame = 0; frame < 50; frame++)
            {
                Engine.RunFrame();
                foreach (var drawing in GUI.Drawn.Where(d => !string.IsNullOrEmpty(d.text)))
                    Console.WriteLine("screen: " + drawing.text);
            }
            Console.WriteLine("level " + Application.loadedLevel + ", services: " + GameObject.FindGameObjectWithTag("Services").name);
        }

        /// <summary>
        /// Sets the data path, registers the prefabs the code loads and the scene builders.
        /// </summary>
        public static void Setup()
        {
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../001_Actions"));
            BuildServicesPrefab();
            Engine.RegisterScene(0, SceneNames[0], BuildFirstScene);
            for (int i = 1; i < SceneNames.Length; i++)
                Engine.RegisterScene(i, SceneNames[i], () => { });
        }

        private static void BuildFirstScene()
        {
            var start = new GameObject("Start").AddComponent<PlayMakerFSM>();
            start.Fsm.AddState("Create services").Add<CreateServiceInstance>();
        }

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

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        private static Camera Camera(GameObject parent, string name)
        {
            var camera = Child(parent, name).AddComponent<Camera>();
            camera.orthographic = true;
            return camera;
        }

        /// <summary>
        /// Sets a serialized field, as the scene file would.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
