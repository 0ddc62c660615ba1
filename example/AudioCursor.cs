using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The sounds the code loads by name, as blank clips; Arbour, a game level with its sounds and
    /// cursor parts: an FSM that starts the level's music and ambience, controls that play sounds,
    /// two Interactive objects with hover icons and a tool to hold over them (a mini-game scene's
    /// MiniGame object holds LockCursor4MG: MiniGames1.cs).
    /// </summary>
    public static partial class GameHost
    {
        // Every sound the code loads by name (Sound/<name>), the menus' menusnd_* among them.
        private static readonly string[] SoundNames =
        {
            "menusnd_03", "menusnd_04", "menusnd_05", "menusnd_06", "menusnd_07", "menusnd_08", "menusnd_09",
            "menusnd_11", "menusnd_12", "menusnd_13", "menusnd_14", "menusnd_15", "menusnd_20", "menusnd_23",
            "menusnd_25", "menusnd_27", "L07_mechfail", "L07_mechstart", "L07_wireoff", "L07_wireright",
            "L07_wiretake", "S04_jimmy01", "S04_knob01", "S04_paper01", "S07_click01", "S07_electricity01",
            "S07_safety_latch01", "S13_hose01", "S14_zodiac_move", "S15_stone_shield01", "S15_stone_shield02",
            "S16_mosaic01", "S19_crystal01", "S19_stone01", "S21_potters_wheel01", "S22_money01",
            "S23_barley-break01", "S23_move01", "S23_turnstile01", "S24_cube02", "S24_cube03", "S25_statue01",
            "S31_ball01", "S31_button01", "S31_put01", "S32_but01", "S32_cristall01", "S32_piston02", "S32_piston03"
        };

        // The sounds as blank clips, registered with the services prefab.
        private static void RegisterSounds()
        {
            foreach (string name in SoundNames)
                Engine.RegisterAsset("Sound/" + name, new AudioClip { name = name });
        }

        private static void BuildArbour()
        {
            SceneCamera();
            Engine.RegisterAsset("Sound/Background/amb01", new AudioClip { name = "amb01" });

            // The level's start plays the theme, the ambience and the background track; its
            // controls play a click, a menu sound, the looping special sound, stop it, and stop the
            // ambience (no clip).
            var sounds = new GameObject("Sounds");
            var start = sounds.AddComponent<PlayMakerFSM>().Fsm;
            start.AddState("Theme").AddTransition("FINISHED", "Ambient")
                .Add<PlayAmbientSound>(a => { a.clip = new AudioClip { name = "theme01" }; a._isMainTheme = true; });
            start.AddState("Ambient").AddTransition("FINISHED", "Track").Add<PlayAmbientSound>(a => a.clip = new AudioClip { name = "amb02" });
            start.AddState("Track").Add<AddSound>(a => { a._unit = "amb01"; a._isTrack = true; });
            float x = -240f;
            foreach (var sound in new[] { ("Click", "S07_click01"), ("Menu", "menusnd_25"), ("Special", "S07_electricity01"), ("Stop", "Stop") })
                Control(sounds, sound.Item1, new Vector3(x += 80f, -150f, 0f), new Vector2(60f, 40f)).Add<AddSound>(a =>
                {
                    a._unit = sound.Item2;
                    a._isSpecial = a._loop4Special = sound.Item1 == "Special";
                });
            Control(sounds, "NoClip", new Vector3(x + 80f, -150f, 0f), new Vector2(60f, 40f)).Add<PlayAmbientSound>();

            HoverObject("Hand", new Vector3(-200f, 100f, 0f), CursorIcon.Hand);
            HoverObject("Gears", new Vector3(200f, 100f, 0f), CursorIcon.Gears);

            // A tool lying between them: while it is held they show no icon.
            LyingTool(new GameObject("L01S1_PaperKnife"), new Vector3(0f, 100f, 0f));
        }

        // A 100-unit box the scene camera sees, showing the icon while hovered.
        private static void HoverObject(string name, Vector3 position, CursorIcon icon)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
            go.AddComponent<Interactive>()._cursorIcon = icon;
            go.SetActive(true);
        }
    }
}
