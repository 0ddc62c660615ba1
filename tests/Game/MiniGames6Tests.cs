/*
 * Plays five mini-game scenes to a win through the shared SceneTest helpers, clicking world
 * positions or named objects and checking the global flag or profile entry each win sets. xUnit
 * builds a new instance per test, so the constructor's StartGame gives every test a fresh game.
 * Four tests enter their scene from a level and end with AssertBackIn on that level; the key safe
 * is loaded directly instead. MoveCoil turns two clicks into a pick-up and a drop.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G45-G49: spot the difference, the coils and transformer, the key pad, the key safe and the
    /// shooting gallery, played to their win.
    /// </summary>
    public class MiniGames6Tests : SceneTest
    {
        public MiniGames6Tests()
        {
            StartGame();
        }

        [Fact]
        public void SpotDifferenceRemovesPairsAndTheLastPairWins()
        {
            Enter("Tunnel", "SpotDifference");
            var game = GameObject.Find("DifferenceGame").GetComponent<DifferenceGame>();

            // A click that hits no part comes first; after it the scene is expected to hold four
            // parts, that is, two pairs.
            Click(new Vector3(0f, 300f, 0f));
            Assert.Equal(4, Object.FindObjectsOfType(typeof(DifferencePart)).Length);

            // Clicking p2 also removes p0, so those two form one pair. The flag stays false until
            // the last pair goes.
            Click(GameObject.Find("p2"));
            Assert.Null(GameObject.Find("p0"));
            Assert.Null(GameObject.Find("p2"));
            Assert.False(Global("difference_found").Value);

            Click(GameObject.Find("p1"));
            Assert.Empty(Object.FindObjectsOfType(typeof(DifferencePart)));
            Assert.True(Global("difference_found").Value);
            // The win shows the activate object and hides the tool prefab.
            Assert.True(game.activate.activeSelf);
            Assert.False(game.toolPrefab.activeSelf);
            AssertBackIn("Tunnel");
        }

        /// <summary>
        /// The first click picks the coil up and the second drops it at the given world point.
        /// </summary>
        private static void MoveCoil(GameObject coil, Vector3 to)
        {
            Click(coil);
            Click(to);
        }

        [Fact]
        public void CoilsInTheFirstFourSlotsPutEveryLampOut()
        {
            Enter("CollapsePlace", "Circuit");
            var transformer = GameObject.Find("Transformer").GetComponent<Transformer>();
            GameObject[] coils = Enumerable.Range(0, 4).Select(i => GameObject.Find("coil" + i)).ToArray();
            GameObject[] slots = Enumerable.Range(0, 10).Select(i => GameObject.Find("coil_slot" + i)).ToArray();
            exSprite[] lamps = Enumerable.Range(0, 5).Select(i => GameObject.Find("lamp" + i).GetComponent<exSprite>()).ToArray();
            var circuitLamp = GameObject.Find("ElectricalCircuit/lamp").GetComponent<exSprite>();
            Assert.Equal(new[] { true, true, true, true, false }, lamps.Select(l => l.enabled));
            Assert.True(circuitLamp.enabled);

            // While coils[0] is held, slot 6 stays free and visible. A drop away from the slots
            // leaves the coil at (150, 0, -10) with slot 6 occupied.
            Click(coils[0]);
            Assert.False(slots[6].GetComponent<CoilSlot>().isOccupied);
            Assert.True(slots[6].renderer.enabled);
            Click(new Vector3(0f, -200f, 0f));
            Assert.Equal(new Vector3(150f, 0f, -10f), coils[0].transform.position);
            Assert.True(slots[6].GetComponent<CoilSlot>().isOccupied);

            // A drop on slot 0 makes the coil a child of that slot and puts out lamp 1 and the
            // circuit lamp.
            MoveCoil(coils[0], slots[0].transform.position);
            Assert.Same(slots[0].transform, coils[0].transform.parent);
            Assert.False(lamps[1].enabled);
            Assert.False(circuitLamp.enabled);
            // Coils 1 to 3 then fill slots 1 to 3. With the first four slots full, every lamp is
            // out, the generator flag is in the profile, and the coils and the transformer are
            // disabled.
            for (int i = 1; i < 4; i++)
                MoveCoil(coils[i], slots[i].transform.position);
            Assert.All(lamps, l => Assert.False(l.enabled));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["L09_isGeneratorOff"]);
            Assert.All(coils, c => Assert.False(c.collider.enabled));
            Assert.False(transformer.enabled);
            AssertBackIn("CollapsePlace");
        }

        [Fact]
        public void KeyPadStepsDigitsStoresThemAndTheRightCodeOpensTheHall()
        {
            Enter("Hall", "KeyPad");
            GameObject red = GameObject.Find("red"), green = GameObject.Find("green"), yellow = GameObject.Find("yellow");
            // Raw input frames are used instead of Click so the pushed sprite can be seen between
            // button down and button up.
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(red.transform.position));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.True(red.transform.Find("pushed").gameObject.activeSelf);
            Assert.False(red.transform.Find("normal").gameObject.activeSelf);
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
            Assert.False(red.transform.Find("pushed").gameObject.activeSelf);
            Assert.False(Global("dancing_hall_opened").Value);

            // Three green clicks and eight yellow clicks leave "1,2,3,4,3" stored under the
            // current level's KeyPad key.
            for (int i = 0; i < 3; i++)
                Click(green);
            for (int i = 0; i < 8; i++)
                Click(yellow);
            Assert.Equal("1,2,3,4,3", Services.SaveLoad.CurrentProfile.Hash[Services.SaveLoad.CurrentProfile.CurrentLevel + ".KeyPad.KeyPad"]);

            // On entering again, the pad restores the stored digits. After 20 frames it reads
            // 1234, with the pointer on the fourth digit, and red then opens the hall.
            Enter("Hall", "KeyPad");
            Engine.RunFrames(20);
            var pad = GameObject.Find("KeyPad").GetComponent<KeyPad>();
            Assert.Equal("1234", string.Concat(pad.fontParts.Select(f => f.text)));
            Assert.Equal(pad.fontParts[3].transform.position.x, pad.pointer.transform.position.x);
            Click(GameObject.Find("red"));
            Assert.True(Global("dancing_hall_opened").Value);
            AssertBackIn("Hall");
        }

        [Fact]
        public void KeySafeOpensOnTheCodeAfterAReset()
        {
            Load("KeySafe");
            GameObject safe = GameObject.Find("KeySafe");

            // A wrong code is kept in code but completes nothing. Reset clears it so that 1234 can
            // be entered from the start.
            foreach (char key in "1235")
                Click(GameObject.Find("key" + key));
            Assert.Equal("1235", safe.GetComponent<KeySafe>().code);
            Assert.False(Global("key_safe_completed").Value);

            Click(GameObject.Find("Reset"));
            foreach (char key in "1234")
                Click(GameObject.Find("key" + key));
            Assert.True(Global("key_safe_completed").Value);
            Assert.False(safe.activeSelf);
        }

        [Fact]
        public void ShootingGalleryScoresHitsAndWinsAtSixHundred()
        {
            Enter("Fork", "ShootingGallery");
            var logs = new List<string>();
            // The hit scores are read from the log, so every logged text is collected.
            Application.RegisterLogCallback((text, stack, type) => logs.Add(text));

            Click(new Vector3(0f, 300f, 0f));
            GameObject target = GameObject.Find("target0");
            Click(target);
            Assert.Contains("200", logs);
            // Unity's overloaded == makes a destroyed object equal null, which Assert.Null would
            // not detect.
            Assert.True(target == null);

            Click(GameObject.Find("target1"));
            Assert.Contains("400", logs);
            Assert.False(Global("tir_game_completed").Value);
            // The third hit sets the completion flag.
            Click(GameObject.Find("target2"));
            Assert.True(Global("tir_game_completed").Value);
            AssertBackIn("Fork");
        }
    }
}
