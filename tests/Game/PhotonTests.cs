using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G50: an FSM connects to Photon, then a later state creates a room.
    /// </summary>
    public class PhotonTests : SceneTest
    {
        [Fact]
        public void ConnectsThenAnEmptyNameLetsTheServerNameTheRoom()
        {
            GameHost.PhotonRoom("", true, 300);
            Engine.RunFrame();

            Assert.True(PhotonNetwork.connected);
            Assert.Equal("1.0", PhotonNetwork.gameVersion);
            Assert.True(Guid.TryParse(PhotonNetwork.room.name, out _));
            Assert.True(PhotonNetwork.room.visible);
            Assert.True(PhotonNetwork.room.open);
            Assert.Equal(44, PhotonNetwork.room.maxPlayers);
        }
    }
}
