using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene behaviour trees and the click helpers (G19). Quarter holds the job: a root Sequence
    /// that waits, takes a click on the Button, hides it, rings the Bell, destroys the Box and sets
    /// the flag L01.door. Pottery holds one root per rule: a Selector of two key presses, a Parallel
    /// of a Loop and a Delay, one of a GetFlag of L01.door and a Delay, a FailureLoop over
    /// IsLevelReady beside a CameraFade, the timed leaves, a ClickToCollapse enabled by a key, a
    /// DisappearOnClick note and an item place. Each node sits on its own named object under its
    /// tree's object; everything is built under an inactive parent and woken together.
    /// </summary>
    public static partial class GameHost
    {
        private static int _nodeId;

        private static void BuildQuarter()
        {
            SceneCamera();
            _nodeId = 0;
            var scene = new GameObject("Quarter");
            scene.SetActive(false);
            GameObject button = LogicSprite(scene, "Button", new Vector3(0f, 100f, 0f), 100f);
            button.AddComponent<exSprite>();
            GameObject bell = Child(scene, "Bell");
            bell.AddComponent<Bell>();
            GameObject box = LogicSprite(scene, "Box", new Vector3(-200f, 100f, 0f), 0f);

            GameObject logic = Child(scene, "Logic");
            LogicTree<Sequence>(logic, "Sequence", true,
                LogicNode<Delay>(logic, "Wait", "_time", 0.5f),
                LogicNode<ClickDetection>(logic, "Click", "_target", button),
                LogicNode<Hiding>(logic, "Hide", "_target", button.renderer),
                LogicNode<SendingMessage>(logic, "Ring", "_target", bell, "_message", "Ping"),
                LogicNode<Destruction>(logic, "Destroy", "_target", box),
                LogicNode<SetFlag>(logic, "Flag", "_levelName", "L01", "_key", "door"));
            scene.SetActive(true);
        }

        private static void BuildPottery()
        {
            SceneCamera();
            _nodeId = 0;
            var scene = new GameObject("Pottery");
            scene.SetActive(false);

            GameObject keys = Child(scene, "Keys");
            LogicTree<Selector>(keys, "Selector", true,
                LogicNode<KeyPress>(keys, "A", "_keyCode", KeyCode.A),
                LogicNode<KeyPress>(keys, "B", "_keyCode", KeyCode.B, "_ctrl", true));

            GameObject loops = Child(scene, "Loops");
            GameObject gong = Child(scene, "Gong");
            gong.AddComponent<Bell>();
            var loop = LogicTree<Loop>(loops, "Loop", false, LogicNode<SendingMessage>(loops, "Ring", "_target", gong, "_message", "Ping", "_repeat", true));
            Set(loop, "_nIterations", 3);
            LogicTree<Parallel>(loops, "Parallel", true, loop, LogicNode<Delay>(loops, "Wait", "_time", 0.2f));
            GameObject gate = Child(scene, "Gate");
            LogicTree<Parallel>(gate, "Parallel", true,
                LogicNode<GetFlag>(gate, "Door", "_levelName", "L01", "_key", "door"), LogicNode<Delay>(gate, "Wait", "_time", 0.2f));

            // The level's fade-in beside a FailureLoop (0) that retries IsLevelReady until it ends.
            var fade = Child(scene, "CameraFade").AddComponent<CameraFade>();
            Set(fade, "pObject", Resources.Load("Prefabs/HUD/Fade"));
            GameObject ready = Child(scene, "Ready");
            LogicTree<FailureLoop>(ready, "FailureLoop", true, LogicNode<IsLevelReady>(ready, "IsLevelReady"));

            BuildTimedLeaves(scene);

            // A rock that falls apart on a click once E is pressed, and a note that fades on any
            // key or button.
            GameObject rock = LogicSprite(scene, "Rock", new Vector3(-200f, 100f, 0f), 100f);
            var collapse = rock.AddComponent<ClickToCollapse>();
            GameObject rockLogic = Child(scene, "Collapse");
            LogicTree<Sequence>(rockLogic, "Sequence", true,
                LogicNode<KeyPress>(rockLogic, "E", "_keyCode", KeyCode.E),
                LogicNode<Enabling>(rockLogic, "Enable", "_target", collapse));
            GameObject note = Child(scene, "Note");
            note.AddComponent<DisappearOnClick>();
            LogicSprite(note, "Line", new Vector3(0f, -100f, 0f), 0f).AddComponent<exSprite>();

            // A shelf taking the vase that rests on it: a click there lights the lamp.
            GameObject shelf = LogicSprite(scene, "Shelf", new Vector3(200f, 100f, 0f), 200f);
            shelf.AddComponent<BoxColliderGear>();
            var place = shelf.AddComponent<ItemPlace>();
            Set(place, "_items", new[] { "Vase" });
            Set(place, "_action", shelf.AddComponent<ActiveAction>());
            GameObject lamp = LogicSprite(scene, "Lamp", new Vector3(200f, 250f, 0f), 0f);
            lamp.SetActive(false);
            Set(place, "_actionObject", new MyParams { go = lamp });
            GameObject vase = LogicSprite(scene, "Vase", new Vector3(280f, 100f, 0f), 60f);
            vase.AddComponent<Rigidbody>().useGravity = false;

            scene.SetActive(true);
        }

        // A repeating Parallel of the leaves that take time or change objects: a sprite appears and
        // a plain renderer disappears over 1 s, a clip and a sprite animation play 0.5 s, an
        // inactive chest is activated with its lid, and the screen fades to black over 1 s.
        private static void BuildTimedLeaves(GameObject scene)
        {
            GameObject glass = LogicSprite(scene, "Glass", new Vector3(-300f, 200f, 0f), 0f);
            glass.AddComponent<exSprite>();
            GameObject smoke = LogicSprite(scene, "Smoke", new Vector3(-100f, 200f, 0f), 0f);
            var clock = Child(scene, "Clock").AddComponent<Animation>();
            clock.clip = new AnimationClip { name = "tick", length = 0.5f };
            var flag = Child(scene, "Flag").AddComponent<PackedSprite>();
            flag.animations = new[] { new UVAnimation { name = "wave", frameCount = 10, framerate = 20f } };
            GameObject chest = Child(scene, "Chest");
            chest.SetActive(false);
            Child(chest, "Lid").SetActive(false);

            GameObject blackout = Engine.CreatePrefab("Prefabs/Blackout", "Blackout");
            blackout.AddComponent<MeshRenderer>();

            GameObject leaves = Child(scene, "Leaves");
            var parallel = LogicTree<Parallel>(leaves, "Parallel", true,
                LogicNode<Appearance>(leaves, "Appear", "_target", glass, "_time", 1f),
                LogicNode<Disappearance>(leaves, "Vanish", "_target", smoke, "_time", 1f),
                LogicNode<PlayingAnimation>(leaves, "Animate", "_target", clock),
                LogicNode<PlayingSpriteAnimation>(leaves, "Sprite", "_target", flag, "_animationName", "wave"),
                LogicNode<Activation>(leaves, "Activate", "_target", chest.transform),
                LogicNode<ScreenFading>(leaves, "Fade", "_fadePrefab", blackout, "_time", 1f));
            Set(parallel, "_repeat", true);
        }

        // An object with a renderer and, when size is above 0, a box of that side to click.
        private static GameObject LogicSprite(GameObject parent, string name, Vector3 position, float size)
        {
            GameObject go = Child(parent, name);
            go.transform.position = position;
            go.AddComponent<MeshRenderer>();
            if (size > 0f)
                go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
            return go;
        }

        /// <summary>
        /// A tree node on its own object under parent, with the level's next id and its serialized
        /// fields given as name, value pairs; the target goes through the node's setter, as the
        /// editor assigns it, which gives the target a TotalSaver.
        /// </summary>
        private static T LogicNode<T>(GameObject parent, string name, params object[] fields) where T : LogicAction
        {
            T node = Node<T>(Child(parent, name));
            for (int i = 0; i < fields.Length; i += 2)
                if ((string)fields[i] == "_target" && node.GetTargetType() != null)
                    node.target = fields[i + 1];
                else
                    Set(node, (string)fields[i], fields[i + 1]);
            return node;
        }

        /// <summary>
        /// A tree node on the object, with the level's next id (its save key), as the editor numbers it.
        /// </summary>
        private static T Node<T>(GameObject go) where T : LogicAction
        {
            T node = go.AddComponent<T>();
            node.id = ++_nodeId;
            return node;
        }

        /// <summary>
        /// A composite node over its children; a root starts its tree.
        /// </summary>
        private static T LogicTree<T>(GameObject parent, string name, bool root, params LogicAction[] children) where T : Composite
        {
            T node = LogicNode<T>(parent, name);
            node.root = root;
            foreach (LogicAction child in children)
                node.AddAction(child);
            return node;
        }
    }

    /// <summary>
    /// A scene script that hears the trees' "Ping" messages.
    /// </summary>
    public class Bell : MonoBehaviour
    {
        public int Pings;

        private void Ping()
        {
            Pings++;
        }
    }
}
