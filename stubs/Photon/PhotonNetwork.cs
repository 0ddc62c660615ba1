// Stand-in for the Photon networking client's PhotonNetwork (a game server's client, not rebuilt): keeps the connection state and the room asked for; no network.
using System;
using UnityEngine;

public class Room
{
    public string name;
    public bool visible;
    public bool open;
    public int maxPlayers;
}

public static class PhotonNetwork
{
    public static bool connected;
    public static string gameVersion;
    public static Room room;

    static PhotonNetwork()
    {
        Engine.Resetting += () =>
        {
            connected = false;
            gameVersion = null;
            room = null;
        };
    }

    public static void ConnectUsingSettings(string version)
    {
        gameVersion = version;
        connected = true;
    }

    // As the server does: no name gets a GUID string; a client not connected cannot create one.
    public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
    {
        if (!connected)
        {
            Debug.LogError("CreateRoom failed. Client is not connected.");
            return false;
        }
        room = new Room();
        room.name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        room.visible = isVisible;
        room.open = isOpen;
        room.maxPlayers = maxPlayers;
        return true;
    }
}
