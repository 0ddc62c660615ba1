using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The splash scene, and the slide show and credits as a scene holds them.
    /// </summary>
    public static partial class GameHost
    {
        // The splash FSM loads the splashes; NextSlash (sent by name) shows the next one and the
        // FSM follows LeverOn, or LeverOff past the last.
        private static void BuildSplash()
        {
            SceneCamera();
            var quad = new GameObject("SplashQuad");
            quad.AddComponent<MeshRenderer>();
            quad.AddComponent<MeshFilter>();
            var splash = new GameObject("Splash");
            splash.SetActive(false);
            var fsm = splash.AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmGameObject("SplashGO") { Value = quad });
            var component = splash.AddComponent<ValteLix.Splash>();
            fsm.Fsm.AddState("Get splashes").Add<GetSplashes>(a => a.Splash = component).AddTransition("FINISHED", "Wait");
            fsm.Fsm.AddState("Wait");
            fsm.Fsm.AddState("Shown");
            fsm.Fsm.AddState("Done");
            fsm.Fsm.AddGlobalTransition("LeverOn", "Shown");
            fsm.Fsm.AddGlobalTransition("LeverOff", "Done");
            splash.SetActive(true);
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
