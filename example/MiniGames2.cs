using System.Collections.Generic;
using HutongGames.PlayMaker;
using L13MG;
using L15MG;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The second mini-games' scenes (G26-G30): the wire plug-board, the L11 rings, the L13 potion
    /// pipes, the L14 zodiac slide and the L15 shield shards. Each holds the scene camera, the
    /// game's root (its controller and the FSM it reports to, in state "Play" until the game's
    /// event takes it to "Won", and to "Again" if the event comes twice) and the pieces, built
    /// under the inactive root and woken together.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildPlugBoard()
        {
            // The board lies left of the level's centre, where the camera looks.
            SceneCamera().transform.position = new Vector3(-1380f, 130f, -1000f);
            // TranslateGame reports to the FSM of the object named promzone_move_car: the root.
            GameObject root = MG2Game("promzone_move_car", "Global_MGSkip");
            root.AddComponent<TranslateGame>();
            string[] wires = { "WireRed", "WireGreen", "WireBlue", "WireWhite" };
            int[] codes = { 3, 20, 9, 12 };
            Vector2[] sockets = { new Vector2(-1382f, 211f), new Vector2(-1282f, 61f), new Vector2(-1331f, 158f), new Vector2(-1433f, 99f) };
            for (int i = 0; i < 4; i++)
            {
                MG2Piece(root, "Socket " + codes[i], sockets[i].x, sockets[i].y, 0f).AddComponent<TranslateTargetSlot>().code = codes[i];
                // The plugs wait unplugged at the board's left edge, their wires coming from above.
                var plug = MG2Piece(root, "Plug " + wires[i], -1540f, 240f - 60f * i, 40f).AddComponent<TranslateTarget>();
                plug.needCode = codes[i];
                plug.source = MG2Piece(root, "Source " + i, -1470f + 60f * i, 330f, 0f);
                plug.wire = MG2Piece(root, wires[i], -1470f + 60f * i, 330f, 0f);
                plug.wire.AddComponent<exSprite>().width = 100f;
                plug.smoke = MG2Piece(plug.gameObject, "Smoke", 0f, 0f, 0f).AddComponent<ParticleEmitter>();
                plug.sparks = MG2Piece(plug.gameObject, "Sparks", 0f, 0f, 0f).AddComponent<ParticleEmitter>();
                plug.smoke.emit = plug.sparks.emit = false;
            }
            var check = MG2Piece(root, "Check button", -1150f, 0f, 80f).AddComponent<TranslateCheckButton>();
            check.downState = MG2Piece(check.gameObject, "Pressed", 0f, 0f, 0f);
            check.downState.SetActive(false);
            root.SetActive(true);
        }

        // The rings' ten positions: 0-2 above the three rings' centres, 3-6 level with them (4 and 5
        // shared by two rings), 7-9 below.
        private static readonly float[,] RingSpots =
        {
            { -200f, 100f }, { 0f, 100f }, { 200f, 100f }, { -300f, 0f }, { -100f, 0f }, { 100f, 0f }, { 300f, 0f },
            { -200f, -100f }, { 0f, -100f }, { 200f, -100f }
        };

        private static void BuildRings()
        {
            SceneCamera();
            GameObject root = MG2Game("L11 rings", "Global_MGSkip");
            var controller = root.AddComponent<L11_MgController>();
            controller.rings = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                controller.rings.Add(MG2Piece(root, "Ring " + (i + 1), -200f + 200f * i, 0f, 0f));
                UIButton button = MG2Piece(root, "Ring button " + (i + 1), -200f + 200f * i, -200f, 80f).AddComponent<UIButton>();
                button.scriptWithMethodToInvoke = controller;
                button.methodToInvoke = "RotateRing" + (i + 1);
            }
            // A sign one turn of ring 1 from home, and the clear tile on a shared position.
            controller.elements = new List<L11_Tile> { MG2RingTile(root, "Sign", 3, 0, false), MG2RingTile(root, "Clear", 5, 5, true) };
            root.SetActive(true);
        }

        private static L11_Tile MG2RingTile(GameObject root, string name, int pos, int winPos, bool isClear)
        {
            var tile = MG2Piece(root, name, RingSpots[pos, 0], RingSpots[pos, 1], 0f).AddComponent<L11_Tile>();
            tile.pos = pos;
            tile.winPos = winPos;
            tile.isClear = isClear;
            tile.winTransform = MG2Piece(root, name + " home", RingSpots[winPos, 0], RingSpots[winPos, 1], 0f).transform;
            return tile;
        }

        private static void BuildPotionPipes()
        {
            SceneCamera();
            GameObject root = MG2Game("L13 pipes", "Global_MGSkip");
            var controller = root.AddComponent<L13_Controler>();
            controller.tubesCount = 2;
            var tubes = new L13_TubeController[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject tube = Child(root, "Tube " + i);
                MG2Fsm(tube, "Done");
                tubes[i] = tube.AddComponent<L13_TubeController>();
                tubes[i].mainController = controller;
                tubes[i].fragments = new List<L13_Fragment>();
                WonSends(root, tube, "WinRotate", 0.5f);
            }
            // Three fragments, the middle one in both tubes.
            MG2Fragment(root, "Fragment 1", -150f, 3, tubes[0]);
            MG2Fragment(root, "Shared fragment", 0f, 3, tubes[0], tubes[1]);
            MG2Fragment(root, "Fragment 3", 150f, 2, tubes[1]);
            root.SetActive(true);
        }

        private static void MG2Fragment(GameObject root, string name, float x, int initPos, params L13_TubeController[] tubes)
        {
            var fragment = MG2Piece(root, name, x, 0f, 100f).AddComponent<L13_Fragment>();
            MG2Piece(fragment.gameObject, "Hover", 0f, 0f, 0f);
            fragment.initPos = initPos;
            fragment.tubeController = new List<L13_TubeController>(tubes);
            foreach (L13_TubeController tube in tubes)
                tube.fragments.Add(fragment);
        }

        private static void BuildZodiacSlide()
        {
            // The slots spread over 1430 units: the camera shows twice a level's view.
            SceneCamera().orthographicSize = 768f;
            GameObject root = MG2Game("L14 zodiac", "Global_MGSkip");
            var controller = root.AddComponent<L14_Controller>();
            controller.tiles = new List<L14_Tile>();
            // Slot 1 empty; the sign on slot 0 belongs there, the others are home.
            foreach (int slot in new[] { 0, 2, 3, 4, 5 })
            {
                var tile = MG2Piece(root, "Sign " + slot, 0f, 0f, 200f).AddComponent<L14_Tile>();
                tile.controller = controller;
                tile.pos = slot;
                tile.winPos = slot == 0 ? 1 : slot;
                controller.tiles.Add(tile);
            }
            root.SetActive(true);
        }

        private static void BuildShieldShards()
        {
            SceneCamera();
            GameObject root = MG2Game("L15 shield", "Fire");
            var controller = root.AddComponent<L15_Controller>();
            controller.StaticPartFixed = MG2Piece(root, "Shield outline", 0f, 0f, 0f);
            GameObject place = MG2Piece(root, "Shield part", 50f, 100f, 0f);
            controller.StaticPart = new List<GameObject> { place };
            // The shard: the container the drag moves, holding the piece that is clicked.
            GameObject container = Part(root, "Shard", new Vector3(-200f, -200f, -7f));
            var tile = MG2Piece(container, "Shard piece", 0f, 0f, 100f).AddComponent<L15_Tile>();
            tile.Anchor = place;
            tile.AnchorPosition = new Vector2(50f, 100f);
            controller.RecordParts = new List<L15_Tile> { tile };
            root.SetActive(true);
        }

        // The game's root, inactive, with the level's FSM it reports to ("Again" if the win comes twice).
        private static GameObject MG2Game(string name, string winEvent)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            Fsm fsm = MiniGameFsm(root, root, winEvent).Fsm;
            fsm.GetState("Won").AddTransition(winEvent, "Again");
            fsm.AddState("Again");
            return root;
        }

        private static void MG2Fsm(GameObject owner, string winEvent)
        {
            PlayMakerFSM fsm = owner.AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Play").AddTransition(winEvent, "Won");
            fsm.Fsm.AddState("Won").AddTransition(winEvent, "Again");
            fsm.Fsm.AddState("Again");
        }

        // A piece with a renderer, in front of its parent, with a square collider when it has a size.
        private static GameObject MG2Piece(GameObject parent, string name, float x, float y, float size)
        {
            GameObject piece = Part(parent, name, new Vector3(x, y, -10f));
            piece.AddComponent<MeshRenderer>();
            if (size > 0f)
                piece.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
            return piece;
        }
    }
}
