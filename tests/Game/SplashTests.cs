using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G17: the splash scene shows the shipped splashes and goes on to the menu, the intro's slides
    /// click through to the first level, the credits, reached from the menu, place their tiles and names and go back.
    /// </summary>
    public class SplashTests : SceneTest
    {
        private static readonly Vector3 Start = new Vector3(-1024f, 0f, 0f), Finish = new Vector3(0f, 1024f, 0f);

        public SplashTests()
        {
            StartGame();
        }

        private static Vector3 Slide(GameObject show, int i)
        {
            return show.transform.GetChild(i).position;
        }

        // The start loads the splash, which shows the shipped placeholder until its time is up,
        // then levers off to the menu.
        [Fact]
        public void SplashShowsThePlaceholderThenLeversOffToTheMenu()
        {
            var fsm = GameObject.Find("Splash").GetComponent<PlayMakerFSM>();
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

            Engine.RunFrames(95);
            Assert.Equal("Splash", Application.loadedLevelName);
            Engine.RunFrames(10);
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        // Without the folder, or with only a file that is no image (an editor's .meta) in it.
        [Fact]
        public void WithoutASplashImageTheMenuFollowsAtOnce()
        {
            Application.dataPath = Home;
            Load("Splash", 1);
            Assert.Equal("MainMenu", Application.loadedLevelName);

            Directory.CreateDirectory(Home + "/Resources/Splashes");
            WriteFile("Resources/Splashes/blank.png.meta", "guid: 0");
            Load("Splash", 1);
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        // The intro: a click brings the next slide in (clicks during the move are ignored); past the
        // last the first level loads and is kept as the saved level.
        [Fact]
        public void IntroSlidesComeInOnEachClickThenTheFirstLevelLoads()
        {
            Load("Intro", 1);
            GameObject show = GameObject.Find("SlideShow");
            Assert.Equal(Start, Slide(show, 1));
            Engine.RunFrames(26);
            Assert.Equal(Vector3.zero, Slide(show, 0));

            Click(show);
            Click(show);
            Engine.RunFrames(27);
            Assert.Equal(Finish, Slide(show, 0));
            Assert.Equal(Vector3.zero, Slide(show, 1));
            Assert.Equal(Start, Slide(show, 2));

            Click(show);
            Engine.RunFrames(27);
            Click(show);
            Engine.RunFrames(60);

            Assert.Equal("HenrysCabinet", Application.loadedLevelName);
            Assert.Equal(GameHost.LevelIndex("HenrysCabinet"), Services.SaveLoad.CurrentProfile.CurrentLevel);
        }

        [Fact]
        public void CreditsFromTheMenuPlaceTilesAndNamesThenGoBack()
        {
            ClickAndWait("Splash", 2);
            ClickAndWait("CreditsButton", 2);
            GameObject credits = GameObject.Find("Credits");
            Assert.Equal(new Vector3(100f, 160f, 8f), credits.transform.Find("Tile").position);
            Assert.Equal(new Vector3(0f, -150f, 0f), credits.transform.Find("Tile/Names").localPosition);
            Engine.RunFrames(100);
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }
}
