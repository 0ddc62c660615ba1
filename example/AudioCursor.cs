using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The sounds the code loads by name, as blank clips; Arbour, a game level with its sounds and
    /// cursor parts: an FSM that plays sounds (a state an event) and two Interactive objects with
    /// hover icons (a mini-game scene's MiniGame object holds LockCursor4MG: MiniGames1.cs).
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

            var sounds = Listen(new GameObject("Sounds"), "Click", "Menu", "Track", "Special", "Stop", "Ambient", "Theme", "NoClip").Fsm;
            sounds.GetState("Click").Add<AddSound>(a => a._unit = "S07_click01");
            sounds.GetState("Menu").Add<AddSound>(a => a._unit = "menusnd_25");
            sounds.GetState("Track").Add<AddSound>(a => { a._unit = "amb01"; a._isTrack = true; });
            sounds.GetState("Special").Add<AddSound>(a => { a._unit = "S07_electricity01"; a._isSpecial = true; a._loop4Special = true; });
            sounds.GetState("Stop").Add<AddSound>(a => a._unit = "Stop");
            sounds.GetState("Ambient").Add<PlayAmbientSound>(a => a.clip = new AudioClip { name = "amb02" });
            sounds.GetState("Theme").Add<PlayAmbientSound>(a => { a.clip = new AudioClip { name = "theme01" }; a._isMainTheme = true; });
            sounds.GetState("NoClip").Add<PlayAmbientSound>();

            HoverObject("Hand", new Vector3(-200f, 100f, 0f), CursorIcon.Hand);
            HoverObject("Gears", new Vector3(200f, 100f, 0f), CursorIcon.Gears);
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
