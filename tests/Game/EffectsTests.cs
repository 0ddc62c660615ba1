using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G20: the Tunnel's scene effects: the sign's FSM fade, switch and text, the camera's image
    /// effect, the background camera's pan, the light's tree fade, the falling leaves and the
    /// levitating stone.
    /// </summary>
    public class EffectsTests : SceneTest
    {
        public EffectsTests()
        {
            StartGame();
            Load("Tunnel", 0);
        }

        [Fact]
        public void SignAndLightFadeInWithTheSignsCollidersOffAndTheCameraTints()
        {
            GameObject sign = GameObject.Find("Sign");
            exSprite[] sprites = sign.GetComponentsInChildren<exSprite>();
            Collider[] colliders = sign.GetComponentsInChildren<Collider>();
            Renderer light = GameObject.Find("Light").renderer;

            Engine.RunFrames(5);
            Assert.All(sprites, s => Assert.InRange(s.color.a, 0.2f, 0.8f));
            Assert.InRange(light.sharedMaterial.color.a, 0.2f, 0.8f);
            Assert.All(colliders, c => Assert.False(c.enabled));
            Assert.Equal("Pla\r\nyer\r\n", sign.GetComponent<TextMesh>().text);
            Assert.Equal(Color.red, Camera.main.GetComponent<FadeScreen>().mat.GetColor("_ColorMain"));

            Engine.RunFrames(10);
            Assert.Equal("Shown", sign.GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.All(sprites, s => Assert.Equal(1f, s.color.a));
            Assert.All(colliders, c => Assert.True(c.enabled));
            Assert.Equal(1f, light.sharedMaterial.color.a);
        }

        // The background camera eases from (-100, -50) to (100, 50) over its default 5 s.
        [Fact]
        public void BackgroundCameraPansToItsTarget()
        {
            Transform camera = GameObject.Find("BackgroundCamera").transform;
            Engine.RunFrames(100);
            Assert.InRange(camera.position.x, 0f, 99f);
            Engine.RunFrames(200);
            Assert.Equal(new Vector3(100f, 50f, -1000f), camera.position);
        }

        // Gaps 2 and 3: any of the three prefabs falls, and each leaf drifts right until past the
        // screen's right edge, then restarts at the left one at a new height.
        [Fact]
        public void LeavesOfEveryPrefabDriftRightAndRestartAtTheLeft()
        {
            GameObject leaves = GameObject.Find("Leaves");
            for (int i = 0; i < 8; i++)
                Object.Instantiate(leaves);
            Engine.RunFrames(2);
            Transform[] all = Object.FindObjectsOfType(typeof(Leaf)).Cast<Leaf>().Select(l => l.transform).ToArray();
            Assert.Contains(all, l => l.name == "Leaf2(Clone)");

            var restarted = new HashSet<Transform>();
            for (int frame = 0; frame < 2700; frame++)
            {
                float[] x = all.Select(l => l.localPosition.x).ToArray();
                Engine.RunFrame();
                for (int i = 0; i < all.Length; i++)
                    if (all[i].localPosition.x == -Screen.width / 2f)
                    {
                        Assert.True(x[i] >= Screen.width * 0.7f - 200f * Engine.FrameStep);
                        Assert.InRange(all[i].localPosition.y, -350f, 350f);
                        restarted.Add(all[i]);
                    }
                    else
                        Assert.True(all[i].localPosition.x > x[i]);
            }
            Assert.Equal(all.Length, restarted.Count);
        }

        // Gap 4: the stone at (100, 100) wanders within 10 of it on both sides.
        [Fact]
        public void StoneLevitatesOnBothSidesOfItsPlace()
        {
            Transform stone = GameObject.Find("Stone").transform;
            var seen = new List<Vector3>();
            for (int frame = 0; frame < 500; frame++)
            {
                Engine.RunFrame();
                seen.Add(stone.position);
            }
            Assert.All(seen, p => { Assert.InRange(p.x, 90f, 110f); Assert.InRange(p.y, 90f, 110f); });
            Assert.Contains(seen, p => p.x > 101f);
            Assert.Contains(seen, p => p.x < 99f);
            Assert.Contains(seen, p => p.y > 101f);
        }
    }
}
