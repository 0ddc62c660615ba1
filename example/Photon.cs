using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    public static partial class GameHost
    {
        // An FSM that connects to Photon, then creates the room its second state asks for.
        public static PlayMakerFSM PhotonRoom(string roomName, bool isVisible, int maxPlayers)
        {
            var fsm = new GameObject("Photon").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Connect").Add<PhotonNetworkConnectUsingSettings>().AddTransition("FINISHED", "Create room");
            fsm.Fsm.AddState("Create room").Add<PhotonNetworkCreateRoom>(a =>
            {
                a.roomName = roomName;
                a.isVisible = isVisible;
                a.maxNumberOfPLayers = maxPlayers;
            });
            return fsm;
        }
    }
}
