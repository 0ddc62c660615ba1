using System.Collections.Generic;
using L19MG;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The scenes of L16's memory pairs, L19's photo scraps, blocks and cogwheel, L21's potter's
    /// wheel and L22's gold cups: each game under one root that holds its controller and the level
    /// FSM it reports to (Global_MGSkip takes it from Play to Won), built inactive, then woken.
    /// </summary>
    public static partial class GameHost
    {
        // The Blocks scene's blocks: type and the row and column of cell1 (the top or left cell).
        public static (L19_Block.BlockType type, int row, int col)[] BlocksLayout = { };

        private static void BuildMemoryPairs()
        {
            var controller = MiniGames3.Root<L16_Controller>("MemoryPairs");
            controller.counter = 1;
            GameObject sparkle = Engine.CreatePrefab("L16/TileSparkle", "TileSparkle");
            int[] symbols = { 1, 2, 1 };
            controller.tiles = new L16_Tile[symbols.Length];
            for (int i = 0; i < symbols.Length; i++)
            {
                GameObject parent = Part(controller.gameObject, "Tile" + i, new Vector3(-150f + 150f * i, 0f, 0f));
                Child(parent, "select").AddComponent<MeshRenderer>();
                Child(parent, "shadow").AddComponent<MeshRenderer>();
                L16_Tile tile = MiniGames3.Clickable(parent, "tile", 120f).AddComponent<L16_Tile>();
                tile.controller = controller;
                tile.symbol = symbols[i];
                tile.destroyPrefab = sparkle;
                controller.tiles[i] = tile;
            }
            controller.gameObject.SetActive(true);
        }

        private static void BuildPhotoScraps19()
        {
            var controller = MiniGames3.Root<L19_Controller1>("PhotoScraps19");
            GameObject slot = Child(controller.gameObject, "Slot0");
            GameObject container = Part(controller.gameObject, "Piece0", new Vector3(-200f, 0f, 0f));
            L19_Tile tile = MiniGames3.Clickable(container, "piece", 100f).AddComponent<L19_Tile>();
            tile.Anchor = slot;
            tile.AnchorPosition = new Vector2(50f, 100f);
            controller.RecordParts = new List<L19_Tile> { tile };
            controller.StaticPart = new List<GameObject> { slot };
            controller.StaticPartFixed = Child(controller.gameObject, "Fixed");
            controller.gameObject.SetActive(true);
        }

        // Four rows of five cells, 142 across and 140 down; the wheel starts over rows 1-2,
        // columns 0-1.
        private static void BuildBlocks()
        {
            var controller = MiniGames3.Root<L19_Controller>("Blocks");
            controller.cell = new L19_Cell[20];
            for (int i = 0; i < 20; i++)
            {
                L19_Cell cell = MiniGames3.Clickable(controller.gameObject, "Cell" + i, 120f).AddComponent<L19_Cell>();
                cell.transform.localPosition = new Vector3(-284f + 142f * (i % 5), 210f - 140f * (i / 5), 0f);
                cell.row = i / 5;
                cell.col = i % 5;
                cell.controller = controller;
                cell.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
                controller.cell[i] = cell;
            }
            controller.block = new L19_Block[BlocksLayout.Length];
            for (int i = 0; i < BlocksLayout.Length; i++)
            {
                var (type, row, col) = BlocksLayout[i];
                L19_Block block = MiniGames3.Clickable(controller.gameObject, "Block" + i, 120f).AddComponent<L19_Block>();
                block.transform.localPosition = controller.cell[row * 5 + col].transform.localPosition + new Vector3(0f, 0f, -15f);
                block.controller = controller;
                block.type = type;
                block.cell1 = controller.cell[row * 5 + col];
                block.cell2 = type == L19_Block.BlockType.Single ? null : controller.cell[type == L19_Block.BlockType.DoubleHor ? row * 5 + col + 1 : row * 5 + col + 5];
                controller.block[i] = block;
            }
            controller.wheel = MiniGames3.Clickable(controller.gameObject, "Wheel", 260f);
            controller.wheel.transform.localPosition = new Vector3(-213f, 0f, -20f);
            controller.wheel.AddComponent<L19_Cogweel>().controller = controller;
            controller.gameObject.SetActive(true);
        }

        // Two rings of four notches: the outer one three notches on, the inner one in front, solved.
        private static void BuildPottersWheel()
        {
            var controller = MiniGames3.Root<L21_Controller>("PottersWheel");
            controller.tiles = new L21_Tile[2];
            for (int i = 0; i < 2; i++)
            {
                L21_Tile ring = MiniGames3.Clickable(controller.gameObject, i == 0 ? "RingA" : "RingB", 400f - 200f * i).AddComponent<L21_Tile>();
                ring.transform.localPosition = new Vector3(0f, 0f, -10f * i);
                ring.controller = controller;
                ring.numPos = 4;
                ring.position = 3 - 3 * i;
                controller.tiles[i] = ring;
            }
            controller.gameObject.SetActive(true);
        }

        // Cup A full (5 of 5, wins at 2), cup B empty (0 of 3, wins at 3); each at its fill's height.
        private static void BuildGoldCups()
        {
            var controller = MiniGames3.Root<L22_Controller>("GoldCups");
            int[,] cups = { { 5, 5, 2 }, { 0, 3, 3 } };
            controller.tiles = new L22_Tile[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject go = MiniGames3.Clickable(controller.gameObject, i == 0 ? "CupA" : "CupB", 200f);
                go.transform.localPosition = new Vector3(-150f + 300f * i, i == 0 ? -50f : -20f, 0f);
                L22_Tile cup = go.AddComponent<L22_Tile>();
                cup.controller = controller;
                cup.gold = cups[i, 0];
                cup.capacity = cups[i, 1];
                cup.win = cups[i, 2];
                cup.gold1 = Child(go, "gold1");
                cup.gold1.AddComponent<exSprite>();
                cup.gold2 = Child(go, "gold2");
                cup.gold2.AddComponent<exSprite>();
                cup.active = Child(go, "active").AddComponent<MeshRenderer>();
                cup.onLight = Child(go, "onLight").AddComponent<MeshRenderer>();
                cup.digits = Child(go, "digits").AddComponent<L22_Digits>();
                cup.digits.number = cup.gold;
                cup.digits.digits = new Renderer[11];
                for (int d = 0; d < 11; d++)
                    cup.digits.digits[d] = Child(cup.digits.gameObject, "digit" + d).AddComponent<MeshRenderer>();
                controller.tiles[i] = cup;
            }
            controller.gameObject.SetActive(true);
        }

        private static class MiniGames3
        {
            // The scene camera and the game's root, inactive, holding the level FSM and the controller.
            public static T Root<T>(string name) where T : Component
            {
                SceneCamera();
                var root = new GameObject(name);
                root.SetActive(false);
                MiniGameFsm(root, root, "Global_MGSkip");
                return root.AddComponent<T>();
            }

            // A child at its parent's place with a renderer and a square collider of the given side.
            public static GameObject Clickable(GameObject parent, string name, float side)
            {
                GameObject go = Part(parent, name);
                go.AddComponent<MeshRenderer>();
                go.AddComponent<BoxCollider>().size = new Vector3(side, side, 1f);
                return go;
            }
        }
    }
}
