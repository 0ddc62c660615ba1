using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G51 in MineDown: a tool taken from the bar tells the device of the current zone; in the
    /// quest-device scene the gear turns and finishes.
    /// </summary>
    public class QuestDeviceTests : SceneTest
    {
        public QuestDeviceTests()
        {
            StartGame();
            Load("MineDown");
        }

        // Zone 2 opened, the knife taken from the level moves the S2 device only.
        [Fact]
        public void ToolTakenInAnOpenedZoneTellsThatZonesDevice()
        {
            Click(GameObject.Find("ZoneS2"));
            Click(GameObject.Find("L01S1_PaperKnife"));
            Assert.Equal("L01S1_PaperKnife", Services.HUD.TabInventory.TakenTool.name);
            Assert.Equal("Pressed", FsmState("QuestDeviceS2_Lock"));
            Assert.Equal("Idle", FsmState("QuestDeviceS3_Lock"));
        }

        // M turns the gear to 40 and its teeth by -0.11 turn over 0.9 s. F finishes it: bg yellow,
        // the ghost white, FadeOut 0.1 s later.
        [Fact]
        public void GearTurnsAndFinishes()
        {
            Load("QuestDevice");
            GameObject gear = GameObject.Find("Gear");
            var component = gear.GetComponent<QuestDeviceGear>();
            exSprite bg = gear.transform.Find("bg").GetComponent<exSprite>(), ghost = GameObject.Find("Ghost").GetComponent<exSprite>();
            Press(KeyCode.M);
            Engine.RunFrames(50);
            Assert.Equal(40f, gear.transform.localEulerAngles.z, 3);
            Assert.Equal(320.4f, gear.transform.Find("Teeth").localEulerAngles.z, 3);

            Press(KeyCode.F);
            Engine.RunFrames(2);
            Assert.True(component.isFinished);
            Assert.Equal(Color.yellow, bg.color);
            Assert.Equal(Color.white, ghost.color);
            Assert.Equal("Idle", FsmState("Gear"));
            Engine.RunFrames(5);
            Assert.Equal("FadeOut", FsmState("Gear"));
        }
    }
}
