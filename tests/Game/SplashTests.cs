using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G17: the splash scene shows the shipped splashes, the slide show clicks through its slides
    /// to the next level, the credits place their tiles and names.
    /// </summary>
    public class SplashTests : SceneTest
    {
        private static readonly Vector3 Start = new Vector3(-1024f, 0f, 0f), Finish = new Vector3(0f, 1024f, 0f);

        public SplashTests()
        {
            StartGame();
        }

        private static GameObject LoadSplash()
        {
            Load("Splash", 1);
            return GameObject.Find("Splash");
        }

        private static Vector3 Slide(GameObject show, int i)
        {
            return show.transform.GetChild(i).position;
        }

        [Fact]
        public void SplashShowsThePlaceholderThenLeversOff()
        {
            GameObject splash = LoadSplash();
            var fsm = splash.GetComponent<PlayMakerFSM>();
            Assert.Equal("Wait", fsm.ActiveStateName);

            splash.SendMessage("NextSlash");
            Assert.Equal("Shown", fsm.ActiveStateName);
            GameObject quad = fsm.FsmVariables.FindFsmGameObject("SplashGO").Value;
            Material material = quad.renderer.sharedMaterial;
            Assert.Equal("ex2D/Alpha Blended", material.shader.name);
            Assert.Equal(1, material.mainTexture.width);
            Assert.Equal(1, material.mainTexture.height);
            Mesh mesh = quad.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(new[] { new Vector3(-1f, -1f, 0.01f), new Vector3(-1f, 1f, 0.01f), new Vector3(1f, 1f, 0.01f), new Vector3(1f, -1f, 0.01f) }, mesh.vertices);
            Assert.Equal(new[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) }, mesh.uv);
            Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);

            splash.SendMessage("NextSlash");
            Assert.Equal("Done", fsm.ActiveStateName);
        }

        [Fact]
        public void WithoutASplashFolderTheFirstSplashLeversOff()
        {
            Application.dataPath = Home;
            GameObject splash = LoadSplash();

            splash.SendMessage("NextSlash");

            Assert.Equal("Done", splash.GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.Null(GameObject.Find("SplashQuad").GetComponent<MeshFilter>().sharedMesh);
        }

        [Fact]
        public void SlidesComeInOnEachClickThenTheNextLevelLoads()
        {
            GameObject show = GameHost.SlideShowScene(3, 2);
            Engine.RunFrame();
            Assert.Equal(Start, Slide(show, 1));
            Assert.Equal(Start, Slide(show, 2));
            Engine.RunFrames(26);
            Assert.Equal(Vector3.zero, Slide(show, 0));

            Click(show);
            Engine.RunFrames(27);
            Assert.Equal(Finish, Slide(show, 0));
            Assert.Equal(Vector3.zero, Slide(show, 1));

            Click(show);
            Engine.RunFrames(27);
            Click(show);
            Engine.RunFrames(2);

            Assert.Equal(2, Application.loadedLevel);
            Assert.Equal(2, Services.SaveLoad.CurrentProfile.CurrentLevel);
        }

        [Fact]
        public void ClicksDuringAMoveAreIgnoredAndWithoutANextLevelTheLastSlideStays()
        {
            GameObject show = GameHost.SlideShowScene(3, -1);
            Engine.RunFrames(27);

            Click(show);
            Click(show);
            Engine.RunFrames(27);
            Assert.Equal(Vector3.zero, Slide(show, 1));
            Assert.Equal(Start, Slide(show, 2));

            Click(show);
            Engine.RunFrames(27);
            Click(show);
            Engine.RunFrames(27);

            Assert.Equal(Vector3.zero, Slide(show, 2));
            Assert.Equal(0, Application.loadedLevel);
        }

        [Fact]
        public void CreditsPlaceTilesBelowAnchorsAndNamesByIndent()
        {
            GameObject credits = GameHost.CreditsScene();
            Engine.RunFrame();

            Assert.Equal(new Vector3(100f, 160f, 8f), credits.transform.Find("Tile").position);
            Assert.Equal(new Vector3(0f, -150f, 0f), credits.transform.Find("Tile/Names").localPosition);
        }
    }
}
