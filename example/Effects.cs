using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Tunnel, a game level with its scene effects: the camera's fade image effect, a background
    /// camera panning to its place, a sign whose FSM fades it in with its colliders off and writes
    /// its text, a light the level's tree fades in, falling leaves and a levitating stone.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildTunnel()
        {
            GameObject camera = SceneCamera().gameObject;
            camera.SetActive(false);
            var fade = camera.AddComponent<FadeScreen>();
            fade.col = Color.red;
            fade.mat = new Material();
            camera.SetActive(true);

            var background = new GameObject("BackgroundCamera");
            background.SetActive(false);
            background.AddComponent<Camera>().depth = -1f;
            var pan = background.AddComponent<BgCamera>();
            Set(pan, "_initialPosition", new Vector3(-100f, -50f, -1000f));
            Set(pan, "_targetPosition", new Vector3(100f, 50f, -1000f));
            background.SetActive(true);

            var sign = EffectSprite(null, "Sign");
            sign.AddComponent<BoxCollider>();
            sign.AddComponent<TextMesh>();
            EffectSprite(sign, "Arrow").AddComponent<BoxCollider>();
            sign.AddComponent<PlayMakerFSM>().Fsm.AddState("Show")
                .Add<AlphaTween>(a => { a._from = 0f; a._to = 1f; a._time = 0.2f; a._recursive = true; })
                .Add<EnableCollider>(a => { a._enable = false; a._resetOnExit = true; })
                .Add<SetTextMeshValue>(a => { a._stringId = 230; a._strLength = 3; })
                .AddTransition("FINISHED", "Shown");
            sign.GetComponent<PlayMakerFSM>().Fsm.AddState("Shown");

            _nodeId = 0;
            var light = new GameObject("Light");
            light.SetActive(false);
            light.AddComponent<MeshRenderer>();
            LogicTree<Sequence>(light, "Sequence", true,
                LogicNode<SetAlfaChanel>(light, "Fade", "_target", light.renderer, "_startValue", 0f, "_endValue", 1f, "_time", 0.2f));
            light.SetActive(true);

            var leaves = new GameObject("Leaves");
            leaves.SetActive(false);
            var prefabs = new GameObject[3];
            for (int i = 0; i < prefabs.Length; i++)
                prefabs[i] = Resources.Load("Prefabs/Leaf" + i) as GameObject ?? EffectSprite(Engine.CreatePrefab("Prefabs/Leaf" + i, "Leaf" + i), null);
            leaves.AddComponent<FallingLeafs>().leafPrefabs = prefabs;
            leaves.SetActive(true);

            var stone = new GameObject("Stone");
            stone.SetActive(false);
            stone.transform.position = new Vector3(100f, 100f, 0f);
            var levitation = stone.AddComponent<Levitation>();
            Set(levitation, "_time", 0.1f);
            Set(levitation, "_sleep", 0.1f);
            stone.SetActive(true);
        }

        // A sprite as ex2D builds it: an exSprite beside its MeshRenderer; on the parent itself
        // when no name is given.
        public static GameObject EffectSprite(GameObject parent, string name)
        {
            GameObject go = name == null ? parent : parent == null ? new GameObject(name) : Child(parent, name);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<exSprite>();
            return go;
        }
    }
}
