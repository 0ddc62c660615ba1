using System.IO;
using Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Arbour, a game level with its sounds and cursor parts: an FSM that plays sounds (a state an
    /// event), two Interactive objects with hover icons, and a mini-game object's LockCursor4MG.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildArbour()
        {
            SceneCamera();
            foreach (string path in new[] { "Sound/S07_click01", "Sound/menusnd_25", "Sound/Background/amb01", "Sound/S07_electricity01" })
                Engine.RegisterAsset(path, new AudioClip { name = Path.GetFileName(path) });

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
            new GameObject("MiniGame").AddComponent<LockCursor4MG>();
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
