using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G9 part 2: a HogLocation search in Mine lists its items, keeps the finds in the profile and,
    /// at the last find, reports done and lists the dessert, whose find clears the list; the curtain
    /// hides the key (its label red).
    /// </summary>
    public class HogLocationTests : SceneTest
    {
        public HogLocationTests()
        {
            StartGame();
            Load("Mine");
        }

        private static Transform Tab
        {
            get { return Services.HUD.TabList.transform; }
        }

        private static Hashtable Hash
        {
            get { return Services.SaveLoad.CurrentProfile.Hash; }
        }

        private static PlayMakerFSM Check
        {
            get { return GameObject.Find("Logic").GetComponent<PlayMakerFSM>(); }
        }

        private static string[] Labels()
        {
            return Tab.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray();
        }

        private static Color LabelColor(string item)
        {
            return Tab.Find(item + "_label").renderer.material.color;
        }

        private static bool ColliderOn(string item)
        {
            return GameObject.Find(item).collider.enabled;
        }

        private static bool ToolsShown()
        {
            return Services.HUD.TabInventory.transform.Find("Inventory").gameObject.activeSelf;
        }

        [Fact]
        public void ListedItemsAreFoundKeptInTheProfileAndTheLastFindListsTheDessert()
        {
            Assert.Equal(new[] { "Cup_label", "Key_label", "Pie_label" }, Labels());
            Assert.All(new[] { "Cup", "Key", "Pie" }, item => Assert.True(ColliderOn(item) && LabelColor(item) == Color.green));
            Assert.False(ColliderOn("Cake") || ColliderOn("Lamp"));
            Assert.False(ToolsShown());
            Assert.Equal("Search", Check.ActiveStateName);

            GameObject cup = GameObject.Find("Cup");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(cup.transform.position));
            Engine.RunFrame();
            Assert.Equal(CursorIcon.Active, Services.Cursor.Icon);
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Assert.Equal(true, Hash["Scene(1).Cup"]);
            Input.SetMouseButton(0, false);
            Engine.RunFrames(50);
            Assert.True(cup == null);
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), LabelColor("Cup"));
            Assert.Equal(1, Tab.Find("Cup_label").childCount);
            Assert.Equal(Toggle.State.ToggledOn, Services.HUD.TabsToggle.state);

            // The next visit lists the saved find struck out and removes it at once.
            Load("Mine");
            Assert.Equal(new[] { "Cup_label", "Key_label", "Pie_label" }, Labels());
            Assert.Equal(1, Tab.Find("Cup_label").childCount);
            Assert.Null(GameObject.Find("Cup"));
            foreach (string item in new[] { "Key", "Pie" })
            {
                Click(GameObject.Find(item));
                Engine.RunFrames(50);
            }
            Assert.True(HogLocation.DONE);
            Assert.Equal("Done", Check.ActiveStateName);
            Assert.Equal(new[] { "Cake_label" }, Labels());
            Assert.True(ColliderOn("Cake"));

            Click(GameObject.Find("Cake"));
            Engine.RunFrame();
            Assert.Equal("Clear", Check.ActiveStateName);
            Assert.Empty(Labels());
            Assert.True(ToolsShown());
        }

        // The unlisted dessert takes no click; the curtain's HIDE reddens the key's label only (the
        // logic, without HogObject, changes none and searches on); the gated Lamp is listed once
        // MineDown's fire is lit.
        [Fact]
        public void UnlistedItemsTakeNoClickAndTheGatedOneWaitsForItsFlag()
        {
            Click(GameObject.Find("Cake"));
            Engine.RunFrames(50);
            Assert.Null(Hash["Scene(1).Cake"]);
            Assert.Equal(Vector3.one, GameObject.Find("Cake").transform.localScale);

            Click(GameObject.Find("Curtain"));
            Assert.Equal("Search", Check.ActiveStateName);
            Assert.Equal(Color.green, LabelColor("Pie"));
            Assert.Equal(new Color(0.75f, 0f, 0f, 1f), LabelColor("Key"));

            Load("MineDown");
            Click(GameObject.Find("Fire"));
            Load("Mine");
            Assert.Contains("Lamp_label", Labels());
        }
    }
}
