using Actions;
using HutongGames.PlayMaker;
using UnityEngine;
using VideoPlayer;

namespace Example
{
    /// <summary>
    /// CollapsePlace, a game level playing one cut-scene video (G15); HutFront, a game level with a
    /// zoom zone, its activator and the main camera's RenderTarget (G13).
    /// </summary>
    public static partial class GameHost
    {
        // The player CollapsePlace holds (PlayVideo, PlayVideoNew or PlayRenderVideo) and the length
        // its movies' assets would have (a blank movie lasts 0 s).
        public static string Video = "PlayVideo";
        public static float MovieSeconds = 3f;

        private static void BuildCollapsePlace()
        {
            SceneCamera();
            for (int i = 1; i <= 13; i++)
                Engine.RegisterAsset("Sound/R" + i.ToString("00"), new AudioClip { name = "R" + i.ToString("00") });

            var video = new GameObject("Video");
            video.SetActive(false);
            // "Playing", then "Done", then "Done again" as "Done" comes.
            Fsm fsm = video.AddComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Playing").AddTransition("Done", "Done");
            fsm.AddState("Done").AddTransition("Done", "Done again");
            fsm.AddState("Done again");
            if (Video == "PlayVideo")
            {
                video.AddComponent<AudioSource>();
                var intro = video.AddComponent<PlayVideo>();
                intro.Movie = Movie("intro");
                intro.CursorTexture = new Texture2D { name = "cursor" };
            }
            else if (Video == "PlayVideoNew")
            {
                var player = video.AddComponent<PlayVideoNew>();
                for (int i = 1; i <= 13; i++)
                    Set(player, "Movie" + i, Movie("clip" + i));
                player.BackgroundTexture = new Texture2D { name = "strip" };
            }
            else
            {
                video.AddComponent<MeshRenderer>();
                video.AddComponent<PlayRenderVideo>().movie = Movie("render");
            }
            video.SetActive(true);
        }

        private static MovieTexture Movie(string name)
        {
            return new MovieTexture { name = name, duration = MovieSeconds };
        }

        private static void BuildHutFront()
        {
            Camera camera = SceneCamera();
            camera.gameObject.SetActive(false);
            Listen(camera.gameObject, "Stop", "Activate").FsmName = "SparkHandler";
            var target = camera.gameObject.AddComponent<RenderTarget>();
            Set(target, "_targetCamera", Camera(camera.gameObject, "TargetCamera"));
            GameObject quad = Child(camera.gameObject, "RenderQuad");
            quad.AddComponent<MeshRenderer>();
            Set(target, "_renderObject", quad);
            camera.gameObject.SetActive(true);

            // After the camera (ZoomZone.Awake reads Camera.main); a click on its own collider keeps it open.
            var zone = new GameObject("ZoomZone");
            zone.SetActive(false);
            zone.AddComponent<BoxCollider>().size = new Vector3(400f, 300f, 1f);
            Child(zone, "CloseBtn");
            Set(zone.AddComponent<ZoomZone>(), "_initialPosition", new Vector3(-300f, 150f, 10f));
            zone.SetActive(true);

            var activator = new GameObject("Activator");
            activator.SetActive(false);
            activator.transform.position = new Vector3(-300f, 150f, 20f);
            activator.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
            Set(activator.AddComponent<ZoomZoneActivator>(), "_zoomZone", zone.GetComponent<ZoomZone>());
            activator.SetActive(true);

            // An FSM whose states hide the zone (waiting), miss it (aimed at the activator) and
            // refresh the captured screen, with a button a state where the open zone lies (a click
            // there keeps it open), in front of it and past the target camera, which takes the clicks
            // while it is open.
            var actionsObject = new GameObject("ZoneActions");
            actionsObject.transform.position = new Vector3(0f, 0f, 5f);
            PlayMakerFSM zoneActions = Listen(actionsObject, "Hide", "Miss", "Refresh");
            EventButtons(zoneActions.gameObject, zoneActions, 140f, 110f, "Hide", "Miss", "Refresh");
            Fsm actions = zoneActions.Fsm;
            actions.GetState("Hide").Add<HideZoomZone>(a => { a.zoomZone = Target(zone); a.mustWait = true; }).AddTransition("FINISHED", "Idle");
            actions.GetState("Miss").Add<HideZoomZone>(a => a.zoomZone = Target(activator)).AddTransition("FINISHED", "Idle");
            actions.GetState("Refresh").Add<RefreshDeadScreen>();
        }
    }
}
