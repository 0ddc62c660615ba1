using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The splash scene, and the slide show and credits (a scene of their own) as a scene holds them.
    /// </summary>
    public static partial class GameHost
    {
        // The splash FSM loads the splashes and shows the first; each shows until a click or its
        // time, then NextSlash (sent by name) shows the next one and the FSM follows LeverOn, or
        // LeverOff past the last, and the menu loads.
        private static void BuildSplash()
        {
            SceneCamera();
            var quad = new GameObject("SplashQuad");
            quad.AddComponent<MeshRenderer>();
            quad.AddComponent<MeshFilter>();
            var splash = new GameObject("Splash");
            splash.SetActive(false);
            splash.AddComponent<BoxCollider>().size = new Vector3(1024f, 768f, 1f);
            var fsm = splash.AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmGameObject("SplashGO") { Value = quad });
            var component = splash.AddComponent<ValteLix.Splash>();
            fsm.Fsm.AddState("Get splashes").Add<GetSplashes>(a => a.Splash = component).AddTransition("FINISHED", "Next");
            fsm.Fsm.AddState("Next").Add<SendMessage>(a => a.functionName = "NextSlash");
            fsm.Fsm.AddState("Shown").Add<Wait>(a => a.time = 2f).AddTransition("FINISHED", "Next").AddTransition("MOUSE UP", "Next");
            fsm.Fsm.AddState("Done").Add<LoadLevel>(a => a.levelName = "MainMenu");
            fsm.Fsm.AddGlobalTransition("LeverOn", "Shown");
            fsm.Fsm.AddGlobalTransition("LeverOff", "Done");
            splash.SetActive(true);
        }

        // The intro a new game starts at: three slides clicked through to the first level.
        private static void BuildIntro()
        {
            SlideShowScene(3, LevelIndex("HenrysCabinet"));
        }

        // A click-through slide show over the scene camera's screen: its children are the slides.
        public static GameObject SlideShowScene(int slides, int nextLevelID)
        {
            SceneCamera();
            var show = new GameObject("SlideShow");
            show.SetActive(false);
            show.AddComponent<BoxCollider>().size = new Vector3(1024f, 768f, 1f);
            for (int i = 0; i < slides; i++)
                Child(show, "Slide" + i);
            Set(show.AddComponent<SlideShow>(), "_nextLevelID", nextLevelID);
            show.SetActive(true);
            return show;
        }

        // The credits scene: the credits, whose FSM starts ActionWait (the menu after 2 s).
        private static void BuildCredits()
        {
            SceneCamera();
            GameObject credits = CreditsScene();
            credits.AddComponent<ActionWait>();
            credits.AddComponent<PlayMakerFSM>().Fsm.AddState("Roll")
                .Add<SendMessage>(a => { a.functionName = "Do"; a.parameter = new MyParams { param2 = 2f }; });
        }

        // Credits: a tile placed 140 below its anchor, and a name three indents of 50 down.
        public static GameObject CreditsScene()
        {
            var credits = new GameObject("Credits");
            credits.SetActive(false);
            var anchor = Child(credits, "Anchor");
            anchor.transform.position = new Vector3(-200f, 300f, 5f);
            var tile = Child(credits, "Tile").AddComponent<CredistsAlign>();
            tile.transform.position = new Vector3(100f, 0f, 8f);
            tile._anchor = anchor.transform;
            Child(tile.gameObject, "Names").AddComponent<CreditsNames>()._names = 3;
            var main = credits.AddComponent<CreditsMain>();
            main._tiles = new[] { tile };
            main._value = 140f;
            main._nameIndent = 50f;
            credits.SetActive(true);
            return credits;
        }
    }
}
