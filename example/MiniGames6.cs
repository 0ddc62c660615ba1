using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The mini-game scenes that report through a global bool or a profile flag: spot the
    /// difference, the coils and transformer, the key pad, the key safe and the shooting gallery.
    /// Each scene's objects sit under an inactive root until their fields are set.
    /// </summary>
    public static partial class GameHost
    {
        // G45: pairs (p0, p2) and (p1, p3), left and right halves of the picture; the win hides the
        // tool shown while playing and shows "Win".
        private static void BuildSpotDifference()
        {
            GameObject root = FlagGameRoot("DifferenceGame", "difference_found");
            var game = root.AddComponent<DifferenceGame>();
            game.variableName = "difference_found";
            game.activate = MiniGamePiece(root, "Win", 0f, 0f, 0f, 0f);
            game.activate.SetActive(false);
            game.toolPrefab = MiniGamePiece(root, "Tool", 0f, 0f, 0f, 0f);
            var parts = new DifferencePart[4];
            for (int i = 0; i < 4; i++)
                parts[i] = MiniGamePiece(root, "p" + i, i < 2 ? -300f : 300f, i % 2 == 0 ? 100f : -100f, -5f, 60f).AddComponent<DifferencePart>();
            parts[0].partConnected = parts[2].gameObject;
            parts[1].partConnected = parts[3].gameObject;
            root.SetActive(true);
        }

        // G46: ten slots in a row 100 apart (slot 0 first, each other one after the one before),
        // coils 0-3 over slots 6-9, five lamps, and a circuit lamp watching slots 0 and 1; all lamps
        // out set CollapsePlace's L09_isGeneratorOff.
        private static void BuildCircuit()
        {
            GameObject root = FlagGameRoot("Transformer", null);
            var slots = new CoilSlot[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject slot = MiniGamePiece(root, "coil_slot" + i, -450f + 100f * i, 0f, 0f, 80f);
                slot.AddComponent<ParticleRenderer>();
                slots[i] = slot.AddComponent<CoilSlot>();
                Set(slots[i], "_isFirst", i == 0);
                Set(slots[i], "_previousSlots", i == 0 ? new ParticleRenderer[0] : new[] { slots[i - 1].renderer as ParticleRenderer });
            }
            var coils = new Collider[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject coil = MiniGamePiece(root, "coil" + i, slots[6 + i].transform.position.x, 0f, -10f, 60f);
                coil.AddComponent<Coil>();
                coils[i] = coil.collider;
                WonSends(GameObject.Find("Level"), coil, "Set", slots[i].gameObject);
            }
            var lamps = new exSprite[5];
            for (int i = 0; i < 5; i++)
                lamps[i] = MiniGamePiece(root, "lamp" + i, -200f + 100f * i, 300f, 0f, 0f).AddComponent<exSprite>();
            var transformer = root.AddComponent<Transformer>();
            Set(transformer, "_coils", coils);
            Set(transformer, "_lamps", lamps);
            Set(transformer, "_slots", slots);
            Set(transformer, "_victoryFlag", VictoryFlag(GlobalBool.L09_isGeneratorOff));
            var circuit = MiniGamePiece(root, "ElectricalCircuit", 0f, 0f, 0f, 0f).AddComponent<ElectricalCircuit>();
            Set(circuit, "_lampSprite", MiniGamePiece(circuit.gameObject, "lamp", -400f, 300f, 0f, 0f).AddComponent<exSprite>());
            Set(circuit, "_slots", new[] { slots[0].renderer as ParticleRenderer, slots[1].renderer as ParticleRenderer });
            root.SetActive(true);
        }

        // The story flag a game's win writes (its serialized victory flag's name): the scene's "Play"
        // watches it every frame (GlobalBoolTest) and goes to "Won" once it is set.
        private static string VictoryFlag(GlobalBool flag)
        {
            GameObject.Find("Level").GetComponent<PlayMakerFSM>().Fsm.GetState("Play").Add<GlobalBoolTest>(a =>
                { a.boolVariable = flag; a.isTrue = FsmEvent.GetFsmEvent("Solved"); a.everyFrame = true; });
            return flag.ToString();
        }

        // G47: four digits 100 apart, the pointer below them, the buttons below that.
        private static void BuildKeyPad()
        {
            GameObject root = FlagGameRoot("KeyPad", "dancing_hall_opened");
            var pad = root.AddComponent<KeyPad>();
            pad.fontParts = new exSpriteFont[4];
            for (int i = 0; i < 4; i++)
                pad.fontParts[i] = MiniGamePiece(root, "digit" + i, -150f + 100f * i, 100f, 0f, 0f).AddComponent<exSpriteFont>();
            pad.pointer = MiniGamePiece(root, "pointer", -150f, 40f, 0f, 0f).AddComponent<exSprite>();
            string[] names = { "green", "yellow", "red" };
            for (int i = 0; i < 3; i++)
            {
                GameObject button = MiniGamePiece(root, names[i], -100f + 100f * i, -100f, 0f, 80f);
                var keyButton = button.AddComponent<KeyPadButton>();
                keyButton.normal = Child(button, "normal");
                keyButton.pushed = Child(button, "pushed");
            }
            root.SetActive(true);
        }

        // G48: the safe's keys 0-9 in a row 80 apart.
        private static void BuildKeySafe()
        {
            GameObject root = FlagGameRoot("KeySafe", "key_safe_completed");
            root.AddComponent<KeySafe>();
            for (int i = 0; i < 10; i++)
                MiniGamePiece(root, "key" + i, -360f + 80f * i, 0f, 0f, 60f).AddComponent<KeySafeInput>().key = i.ToString();
            root.SetActive(true);
        }

        // G49: three targets of speed 200, one a row, starting at x -400.
        private static void BuildShootingGallery()
        {
            GameObject root = FlagGameRoot("TirGame", "tir_game_completed");
            root.AddComponent<TirGame>();
            for (int i = 0; i < 3; i++)
                MiniGamePiece(root, "target" + i, -400f, 200f - 200f * i, 0f, 80f).AddComponent<TirTarget>().speed = 200;
            root.SetActive(true);
        }
    }
}
