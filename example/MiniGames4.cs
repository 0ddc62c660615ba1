using UnityEngine;

namespace Example
{
    /// <summary>
    /// The mini-game scenes of L23-L25: the fifteen slider, the dice and turnstiles, the colour
    /// links and the statues. Each controller sits on an inactive root with its PlayMakerFSM (a
    /// state that takes Global_MGSkip); its pieces are children holding colliders.
    /// </summary>
    public static partial class GameHost
    {
        // The fifteen slider deals at random, as its field ships; false gives the fixed deal.
        public static bool FifteenRandom = true;

        // G36: fifteen tiles; their inspector cells are the solved layout (FinalState), (3,3) free.
        private static void BuildFifteenSlider()
        {
            GameObject root = MiniGameRoot("L23_Controller", "Global_MGSkip");
            var game = root.AddComponent<L23_Controller>();
            int[] cells = { 0, 1, 2, 3, 4, 5, 6, 13, 8, 9, 10, 14, 12, 7, 11 };
            game.tiles = new L23_Tile[15];
            for (int i = 0; i < 15; i++)
            {
                GameObject piece = MiniGamePiece(root, "Tile" + i, 0f, 0f, -6f, 130f);
                piece.AddComponent<MeshRenderer>();
                var tile = game.tiles[i] = piece.AddComponent<L23_Tile>();
                tile.controller = game;
                tile.row = cells[i] / 4;
                tile.col = cells[i] % 4;
            }
            game._random = FifteenRandom;
            root.SetActive(true);
        }

        // G37: a 3x3 board (cells row-major, 150 apart), a turnstile at each inner corner, the key
        // on cells[4], another dice on cells[2]; the start cell left of cells[3].
        private static void BuildDiceTurnstiles()
        {
            GameObject root = MiniGameRoot("L23_MgController", "Global_MGSkip");
            var game = root.AddComponent<L23_MgController>();
            game.cells = new L23_Cell[9];
            for (int i = 0; i < 10; i++)
            {
                int row = i < 9 ? i / 3 : 1, col = i < 9 ? i % 3 : -1;
                GameObject piece = MiniGamePiece(root, "Cell" + i, (col - 1) * 150f, (1 - row) * 150f, 0f, 140f);
                piece.AddComponent<exSprite>();
                var cell = piece.AddComponent<L23_Cell>();
                cell.controller = game;
                cell.row = row;
                cell.col = col;
                cell.isFree = i != 4 && i != 2;
                if (i < 9)
                    game.cells[i] = cell;
                else
                    game.startCell = cell;
            }
            game.dies = new L23_Dice[2];
            foreach (int i in new[] { 4, 2 })
            {
                Vector3 at = game.cells[i].transform.localPosition;
                GameObject piece = MiniGamePiece(root, "Dice" + i, at.x, at.y, -10f, 100f);
                piece.AddComponent<MeshRenderer>();
                var dice = game.dies[i == 4 ? 0 : 1] = piece.AddComponent<L23_Dice>();
                dice.controller = game;
                dice.pos = game.cells[i];
            }
            game.key = game.dies[0];
            game.levers = new L23_Lever[4];
            int[] corners = { 0, 1, 3, 4 };
            for (int i = 0; i < 4; i++)
            {
                int c = corners[i];
                var lever = game.levers[i] = MiniGamePiece(root, "Lever" + i, (c % 3) * 150f - 75f, 75f - (c / 3) * 150f, -5f, 0f).AddComponent<L23_Lever>();
                lever.cells = new[] { game.cells[c], game.cells[c + 1], game.cells[c + 3], game.cells[c + 4] };
                lever.pos = c % 3;
            }
            root.SetActive(true);
        }

        // G38: eight bases (BaseType order) and eighteen tiles; links Blue1 10 9, Green2 2,
        // Red1 14 and 15, Yellow2 4.
        private static void BuildColourLinks()
        {
            GameObject root = MiniGameRoot("L24_Controller", "Global_MGSkip");
            var game = root.AddComponent<L24_Controller>();
            game.tiles = new L24_Tile[18];
            for (int i = 0; i < 18; i++)
            {
                var tile = game.tiles[i] = MiniGamePiece(root, "Tile" + i, (i % 6) * 110f - 275f, 110f - (i / 6) * 110f, 0f, 100f).AddComponent<L24_Tile>();
                tile.controller = game;
                tile.sprite = tile.gameObject.AddComponent<exSprite>();
                tile.linkTiles = new L24_Tile[0];
            }
            game.tiles[10].linkTiles = new[] { game.tiles[9] };
            Color[] colours = { Color.blue, Color.green, Color.red, Color.yellow };
            game.bases = new L24_Base[8];
            for (int i = 0; i < 8; i++)
            {
                GameObject piece = MiniGamePiece(root, "Base" + i, i % 2 == 0 ? -450f : 450f, 165f - (i / 2) * 110f, 0f, 100f);
                var b = game.bases[i] = piece.AddComponent<L24_Base>();
                b.controller = game;
                b.active = Child(piece, "Active").AddComponent<MeshRenderer>();
                b.color = colours[i / 2];
                b.baseType = (L24_Base.BaseType)i;
                b.linkTiles = new L24_Tile[0];
            }
            game.bases[0].linkTiles = new[] { game.tiles[10] };
            game.bases[3].linkTiles = new[] { game.tiles[2] };
            game.bases[4].linkTiles = new[] { game.tiles[14], game.tiles[15] };
            game.bases[7].linkTiles = new[] { game.tiles[4] };
            root.SetActive(true);
        }

        // G39: four statues (symbols 0-3) below the four door symbols.
        private static void BuildStatues()
        {
            GameObject root = MiniGameRoot("L25_Controller", "Global_MGSkip");
            var game = root.AddComponent<L25_Controller>();
            game.tiles = new L25_Tile[4];
            game.doorSymbols = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject statue = MiniGamePiece(root, "Statue" + i, i * 200f - 300f, -150f, 0f, 150f);
                statue.AddComponent<MeshRenderer>();
                Child(statue, "Pushed").AddComponent<MeshRenderer>();
                var tile = game.tiles[i] = statue.AddComponent<L25_Tile>();
                tile.symbol = i;
                tile.controller = game;
                game.doorSymbols[i] = MiniGamePiece(root, "Symbol" + i, i * 200f - 300f, 200f, 0f, 0f);
                game.doorSymbols[i].AddComponent<exSprite>();
            }
            root.SetActive(true);
        }
    }
}
