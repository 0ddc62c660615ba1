using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The scenes of the L31 ball and tiles, the L32 piston and crystals, the picture puzzle, the
    /// packing box and the gate gears. Each root is built inactive, its fields set, then activated.
    /// </summary>
    public static partial class GameHost
    {
        // The global bool the picture puzzle sets (its root's `variable`).
        public const string PuzzleVariable = "picture_puzzle_completed";

        // A button: its own Renderer the hover light, its first child's Renderer the pressed sprite.
        private static GameObject Button5(GameObject root, string name, float x, float y)
        {
            GameObject button = MiniGamePiece(root, name, x, y, 0f, 80f);
            button.AddComponent<MeshRenderer>();
            Child(button, "sprite").AddComponent<MeshRenderer>();
            return button;
        }

        // G40: the ball at (1,2); t0 big (enter from above) at (0,2), t1 at (0,0), t2 big at (2,1),
        // t3 small at (1,1). Buttons Left, Right, Up, Down on the right.
        private static void BuildBallTiles()
        {
            GameObject root = MiniGameRoot("L31_Controller", "Global_MGSkip");
            var game = root.AddComponent<L31_Controller>();
            float[] xs = { -292f, -130f, 35f }, ys = { 162f, -5f, -170f };
            var ball = MiniGamePiece(root, "Ball", xs[2], ys[1], 0f, 0f).AddComponent<L31_Ball>();
            ball.controller = game;
            ball.row = 1;
            ball.col = 2;
            game._ball = ball;
            int[,] cells = { { 0, 2 }, { 0, 0 }, { 2, 1 }, { 1, 1 } };
            game._tiles = new L31_Tile[4];
            for (int i = 0; i < 4; i++)
            {
                int row = cells[i, 0], col = cells[i, 1];
                var tile = game._tiles[i] = MiniGamePiece(root, "Tile" + i, xs[col], ys[row], 0f, 0f).AddComponent<L31_Tile>();
                tile.row = row;
                tile.col = col;
                tile.small = i == 3;
                tile.down = false;
            }
            float[,] at = { { 250f, 0f }, { 450f, 0f }, { 350f, 100f }, { 350f, -100f } };
            for (int i = 0; i < 4; i++)
            {
                var button = Button5(root, "Button" + (L31_Button.ButtonType)i, at[i, 0], at[i, 1]).AddComponent<L31_Button>();
                button.controller = game;
                button.type = (L31_Button.ButtonType)i;
            }
            root.SetActive(true);
        }

        // G41: the piston with three arms, eight crystals around it (each a sprite over a sprite),
        // buttons Left, Right and Enter below.
        private static void BuildPistonCrystals()
        {
            GameObject root = MiniGameRoot("L32_Controller", "Global_MGSkip");
            var game = root.AddComponent<L32_Controller>();
            GameObject piston = MiniGamePiece(root, "Piston", 0f, 0f, 0f, 0f);
            game.piston = piston.AddComponent<L32_Piston>();
            game.piston.pist = new[] { MiniGamePiece(piston, "Arm0", -281f, -110f, 0f, 0f), MiniGamePiece(piston, "Arm1", 1f, 177f, 0f, 0f), MiniGamePiece(piston, "Arm2", 276f, -110f, 0f, 0f) };
            game.crystals = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                float angle = i * Mathf.PI / 4f;
                game.crystals[i] = MiniGamePiece(root, "Crystal" + i, 250f * Mathf.Sin(angle), 250f * Mathf.Cos(angle), 0f, 0f);
                game.crystals[i].AddComponent<exSprite>();
                Child(game.crystals[i], "glow").AddComponent<exSprite>();
            }
            game.buttons = new L32_Button[3];
            for (int i = 0; i < 3; i++)
            {
                var button = game.buttons[i] = Button5(root, "Button" + (L32_Button.ButtonType)i, 150f * (i == 2 ? 0 : i * 2 - 1), -200f).AddComponent<L32_Button>();
                button.controller = game;
                button.type = (L32_Button.ButtonType)i;
            }
            root.SetActive(true);
        }

        // G42: two pieces away from home (-100,0) and (100,0), a slot at (200,200); `activate`
        // waits hidden outside the root.
        private static void BuildPicturePuzzle()
        {
            GameObject activate = new GameObject("PuzzleDone");
            activate.SetActive(false);
            GameObject root = FlagGameRoot("Puzzle", PuzzleVariable);
            var game = root.AddComponent<PuzzleGame>();
            game.variable = PuzzleVariable;
            game.activate = activate;
            for (int i = 0; i < 2; i++)
                MiniGamePiece(root, "Piece" + i, i * 600f - 300f, -200f, 0f, 80f).AddComponent<PuzzlePart>().originalPosition = new Vector2(i * 200f - 100f, 0f);
            MiniGamePiece(root, "Slot", 200f, 200f, 0f, 0f).AddComponent<PuzzleSlot>();
            root.SetActive(true);
        }

        // G43: a 4x3 box whose top-left cell is at (-50,25); two clones of one 2x2 item (sharing the
        // name Square) and a 4x1 Bar wait on the right; the full box sets Fork's L05_isCuCarDone.
        private static void BuildPackingBox()
        {
            GameObject slot = Engine.CreatePrefab("Prefabs/QuadBoxSlot", "QuadBoxSlot");
            slot.AddComponent<QuadBoxSlot>();
            slot.AddComponent<MeshRenderer>().enabled = false;
            slot.AddComponent<BoxCollider>();
            GameObject root = FlagGameRoot("QuadBox", null);
            root.transform.position = new Vector3(-50f, 25f, 0f);
            var box = root.AddComponent<QuadBox>();
            Set(box, "_slotPrefab", slot);
            Set(box, "_width", 4);
            Set(box, "_height", 3);
            Set(box, "_victoryFlagName", VictoryFlag(GlobalBool.L05_isCuCarDone));
            root.SetActive(true);
            string[] names = { "Square", "Square", "Bar" };
            int[] widths = { 2, 2, 4 }, heights = { 2, 2, 1 };
            for (int i = 0; i < 3; i++)
            {
                var item = new GameObject(names[i]);
                item.SetActive(false);
                item.transform.position = new Vector3(250f, 100f - 100f * i, 0f);
                item.AddComponent<MeshRenderer>();
                item.AddComponent<BoxCollider>();
                var quad = item.AddComponent<QuadBoxItem>();
                Set(quad, "_width", widths[i]);
                Set(quad, "_height", heights[i]);
                item.SetActive(true);
            }
        }

        // G44: gear A drives B (connected) and C (inversed); six notches each, needing keys 1, 1, 5.
        private static void BuildGateGears()
        {
            GameObject root = FlagGameRoot("GearsGame", "gate_game_completed");
            root.AddComponent<GearsGame>();
            var gears = new Gear[3];
            int[] needKeys = { 1, 1, 5 };
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = MiniGamePiece(root, "Gear" + (char)('A' + i), i * 200f - 200f, 0f, 0f, 150f);
                for (int notch = 0; notch < 6; notch++)
                    Child(piece, "Notch" + notch);
                gears[i] = piece.AddComponent<Gear>();
                gears[i].needKey = needKeys[i];
            }
            gears[0].connectedGear = gears[1].gameObject;
            gears[0].inversedGear = gears[2].gameObject;
            root.SetActive(true);
        }
    }
}
