using System.Collections.Generic;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using L04MG;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The first mini-games' scenes (G21-G25): the L01 disc, the L04 lock pick, safe dials and photo
    /// scraps, the L07 fuse panel. Each holds the scene camera, the game's root (its controller and
    /// the FSM it reports to, in state "Play" until the game's event takes it to "Won") and the
    /// pieces, built under the inactive root and woken together.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildDisc()
        {
            var controller = MG1Game<L01_Controller>("L01 disc", "Global_MGSkip");
            GameObject root = controller.gameObject;
            controller.disc = MG1Piece(root, "Disc", 0f, 0f, 0f, 0f);
            controller.winNums = new[] { 6, 11, 16, 1 };
            controller.lamps = new List<Renderer>();
            for (int i = 0; i < 4; i++)
            {
                GameObject lamp = MG1Piece(root, "Lamp " + i, -150f + 100f * i, 250f, 0f, 0f);
                MG1Piece(lamp, "Light", 0f, 0f, 0f, 0f);
                controller.lamps.Add(lamp.renderer);
            }
            // The turn buttons: five steps on, one step back.
            foreach (int step in new[] { 5, -1 })
            {
                GameObject button = MG1Piece(root, "Turn " + step, 40f * step, -250f, 80f, 80f);
                var tile = button.AddComponent<L01_Tile>();
                tile.controller = controller;
                tile.moveBy = step;
                MG1Button(button, tile, "DoAction");
            }
            root.SetActive(true);
        }

        private static void BuildLockPick()
        {
            var controller = MG1Game<L04_Controller>("L04 lock pick", "Global_MGSkip");
            GameObject root = controller.gameObject;
            // The lock's inside, in its own units: the pick under the pins, the pins' elements and
            // springs.
            GameObject inside = MG1Piece(root, "Lock", 0f, 0f, 0f, 0f);
            controller.lockPick = MG1Piece(inside, "Lock pick", -1f, 8.557861f, 0f, 0f);
            controller.winNums = new[] { 3, 1, 5, 2, 4 };
            controller.tiles = new List<L04_Tile>();
            for (int i = 0; i < 5; i++)
            {
                var tile = MG1Piece(root, "Pin " + i, -200f + 100f * i, 0f, 80f, 200f).AddComponent<L04_Tile>();
                tile.controller = controller;
                tile.num = i;
                tile.spring = MG1Piece(inside, "Spring " + i, i, 9f, 0f, 0f);
                tile.spring.transform.localScale = new Vector3(10f, 10f, 10f);
                tile.element = MG1Piece(inside, "Element " + i, i, 8.712402f, 0f, 0f);
                controller.tiles.Add(tile);
            }
            root.SetActive(true);
        }

        private static void BuildSafeDials()
        {
            var controller = MG1Game<L04Safe_Controller>("L04 safe", "Done");
            GameObject root = controller.gameObject;
            controller.elements = new List<Element>();
            for (int i = 0; i < 2; i++)
            {
                var dial = MG1Piece(root, "Dial " + i, -100f + 200f * i, 0f, 150f, 150f).AddComponent<Element>();
                dial.controller = controller;
                dial.digits = new List<GameObject>();
                for (int digit = 0; digit < 4; digit++)
                    dial.digits.Add(MG1Piece(dial.gameObject, "Digit " + digit, 0f, 0f, 0f, 0f));
                dial.initNum = 1;
                dial.winNum = 3;
                controller.elements.Add(dial);
            }
            // The note with the code: read, it sets the profile flag the dials wait for.
            var note = MG1Piece(root, "Code note", 0f, -250f, 100f, 100f).AddComponent<PlayMakerFSM>();
            note.Fsm.AddState("Unread").AddTransition("MOUSE DOWN", "Read");
            note.Fsm.AddState("Read").Add<SetGlobalBool>(a => { a.boolVar = GlobalBool.L04_isCode; a.value = true; });
            root.SetActive(true);
        }

        private static void BuildPhotoScraps()
        {
            var controller = MG1Game<L04_PaperController>("L04 photo", "Fire");
            GameObject root = controller.gameObject;
            controller.StaticPartFixed = MG1Piece(root, "Photo outline", 0f, 0f, 0f, 0f);
            controller.StaticPart = new List<GameObject>();
            controller.RecordParts = new List<L04_PaperTile>();
            Vector2[] anchors = { new Vector2(0f, 100f), new Vector2(100f, 100f) };
            for (int i = 0; i < anchors.Length; i++)
            {
                GameObject part = MG1Piece(root, "Photo part " + i, anchors[i].x, anchors[i].y, 0f, 0f);
                controller.StaticPart.Add(part);
                // The scrap: the container the drag moves, holding the piece that is clicked.
                GameObject container = Part(root, "Scrap " + i, new Vector3(-300f + 200f * i, -200f, -7f));
                var tile = MG1Piece(container, "Scrap piece " + i, 0f, 0f, 100f, 100f).AddComponent<L04_PaperTile>();
                tile.Anchor = part;
                tile.AnchorPosition = anchors[i];
                controller.RecordParts.Add(tile);
            }
            root.SetActive(true);
        }

        private static void BuildFusePanel()
        {
            var controller = MG1Game<L07_Controller>("L07 fuse panel", "Global_MGSkip");
            GameObject root = controller.gameObject;
            controller.grabber = MG1Piece(root, "Grabber", 322f, -260f, 0f, 0f);
            controller.buttonUp = MG1Button(MG1Piece(root, "Up", 450f, 100f, 80f, 80f), controller, "MoveUp");
            controller.buttonDown = MG1Button(MG1Piece(root, "Down", 450f, -100f, 80f, 80f), controller, "MoveDown");
            controller.buttonCenter = MG1Button(MG1Piece(root, "Take", 450f, 0f, 80f, 80f), controller, "Take");
            // Six slots, each wanting its fuse A to F, holding C, D, A, B, E, F; stop p of the
            // grabber reaches slots 4 - p and 5 - p.
            controller.wins = new List<GameObject>();
            controller.fuses = new List<GameObject>();
            foreach (char name in "ABCDEF")
                controller.wins.Add(MG1Piece(root, "Fuse " + name, 0f, 0f, 0f, 0f));
            foreach (int fuse in new[] { 2, 3, 0, 1, 4, 5 })
            {
                controller.wins[fuse].transform.localPosition = new Vector3(-128f, 460f - 160f * controller.fuses.Count, -10f);
                controller.fuses.Add(controller.wins[fuse]);
            }
            root.SetActive(true);
        }

        // Each mini-game scene: the level whose control enters it and to which "Won" goes back (an
        // Lnn game's level nn), the message "Won" sends the controller for its end, and the one the
        // scene's reset control sends (no control where the controller has no reset); each
        // hidden-object search, its level only (the door its end shows leads back there).
        private static readonly Dictionary<string, (string level, string end, string reset)> MiniGames = new Dictionary<string, (string, string, string)>
        {
            ["Disc"] = ("HenrysCabinet", "FinalState", "FullReset"), ["LockPick"] = ("EngineerHouse", "AllUp", null),
            ["SafeDials"] = ("EngineerHouse", "FinalState", null), ["PhotoScraps"] = ("EngineerHouse", "FinalState", null),
            ["FusePanel"] = ("Funicular", "FinalState", "FullReset"), ["PlugBoard"] = ("CollapsePlace", "FinalState", null),
            ["Rings"] = ("MountainTrail", "FinalState", "FullReset"), ["PotionPipes"] = ("Hut", "FinalState", null),
            ["ZodiacSlide"] = ("Crossing", "FinalState", "FullReset"), ["ShieldShards"] = ("Square", "FinalState", null),
            ["MemoryPairs"] = ("Arbour", "FinalState", null), ["PhotoScraps19"] = ("Quarter", "FinalState", null),
            ["Blocks"] = ("Quarter", "FinalState", "FullReset"), ["PottersWheel"] = ("Pottery", "FinalState", null),
            ["GoldCups"] = ("InTemple", "FinalState", "FullReset"), ["FifteenSlider"] = ("Temple", "FinalState", "FullReset"),
            ["DiceTurnstiles"] = ("Temple", "FinalState", "FullReset"), ["ColourLinks"] = ("Cave1", "FinalState", "FullReset"),
            ["Statues"] = ("Cave2", "FinalState", null), ["BallTiles"] = ("CaveUp", "FinalState", "FullReset"),
            ["PistonCrystals"] = ("Mountain", "FinalState", "FullReset"), ["PicturePuzzle"] = ("Funicular", "Finish", null),
            ["PackingBox"] = ("Fork", "FinalState", null), ["GateGears"] = ("Fork", "Finish", null),
            ["SpotDifference"] = ("Tunnel", "Finish", null), ["Circuit"] = ("CollapsePlace", "FinalState", null),
            ["KeyPad"] = ("Hall", "Finish", null), ["KeySafe"] = ("Train2", "Finish", "Reset"),
            ["ShootingGallery"] = ("Fork", "Finish", null), ["CabinetHO"] = ("HenrysCabinet", null, null),
            ["TrainHO"] = ("Train2", null, null), ["LockerHO"] = ("Storage", null, null)
        };

        // A mini-game level's FSM, as the mini-game levels hold it: a frame after the scene starts
        // (the controller has run its Start), "Play" runs ThisIsMGLocation (the HUD panel's collider
        // off, the skip button shown), sends the controller StartGame and locks the cursor at the
        // edges (the MiniGame object's LockCursor4MG); the win event, or Global_MGSkip from the skip
        // button, leads to "Won", which sends the controller its end, frees the cursor and, after a
        // while to see the end, goes back to the level. The reset control, top left of the view.
        private static PlayMakerFSM MiniGameFsm(GameObject owner, GameObject root, string winEvent)
        {
            var (level, end, reset) = MiniGames[Application.loadedLevelName];
            GameObject cursorLock = new GameObject("MiniGame");
            cursorLock.AddComponent<LockCursor4MG>();
            var machine = owner.AddComponent<PlayMakerFSM>();
            machine.Fsm.AddState("Start").Add<Wait>(a => a.time = 0.01f).AddTransition("FINISHED", "Play");
            machine.Fsm.AddState("Play").Add<ThisIsMGLocation>().Add<SendMessage>(a => { a.gameObject = Target(root); a.functionName = "StartGame"; })
                .Add<SendMessage>(a => { a.gameObject = Target(cursorLock); a.functionName = "SetFlag"; a.parameter = true; })
                .AddTransition(winEvent, "Won").AddTransition("Global_MGSkip", "Won");
            machine.Fsm.AddState("Won").Add<ThisIsMGLocation>().Add<SendMessage>(a => { a.gameObject = Target(root); a.functionName = end; })
                .Add<SendMessage>(a => { a.gameObject = Target(cursorLock); a.functionName = "SetFlag"; a.parameter = false; })
                .Add<Wait>(a => a.time = 2f).AddTransition("FINISHED", "Back");
            machine.Fsm.AddState("Back").Add<GoToLevel>(a => a.levelName = level);
            if (reset != null)
                Control(UnityEngine.Camera.main.gameObject, "Reset", new Vector3(-470f, 340f, 500f), new Vector2(40f, 40f))
                    .Add<SendMessage>(a => { a.gameObject = Target(root); a.functionName = reset; });
            return machine;
        }

        // A further message the "Won" state of the level's FSM (on the given object) sends, to a
        // piece of the game.
        private static void WonSends(GameObject level, GameObject piece, string message, object parameter)
        {
            level.GetComponent<PlayMakerFSM>().Fsm.GetState("Won").Add<SendMessage>(a => { a.gameObject = Target(piece); a.functionName = message; a.parameter = parameter; });
        }

        // The level's controls entering its mini-games and searches, a row along the top of the view.
        private static void MiniGameEntries(string level)
        {
            int n = 0;
            foreach (var game in MiniGames)
                if (game.Value.level == level)
                    Control(UnityEngine.Camera.main.gameObject, "Enter " + game.Key, new Vector3(-300f + 80f * n++, 340f, 500f), new Vector2(60f, 40f))
                        .Add<GoToLevel>(a => a.levelName = game.Key);
        }

        // The scene camera and the game's root, inactive, with the FSM and the controller.
        private static T MG1Game<T>(string name, string winEvent) where T : Component
        {
            return MiniGameRoot(name, winEvent).AddComponent<T>();
        }

        // A piece with a renderer, in front of its parent, with a collider when it has a size.
        private static GameObject MG1Piece(GameObject parent, string name, float x, float y, float width, float height)
        {
            GameObject piece = Part(parent, name, new Vector3(x, y, -10f));
            piece.AddComponent<MeshRenderer>();
            if (width > 0f)
                piece.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
            return piece;
        }

        // An EZ GUI button calling the script's method by name when tapped.
        private static GameObject MG1Button(GameObject piece, MonoBehaviour script, string method)
        {
            UIButton button = piece.AddComponent<UIButton>();
            button.scriptWithMethodToInvoke = script;
            button.methodToInvoke = method;
            return piece;
        }
    }
}
