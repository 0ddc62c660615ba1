/*
 * PlayMaker action that creates a Photon room from its name, visibility, open flag and player cap,
 * then finishes immediately without waiting for the server's answer.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Photon")]
    [HelpUrl("https://hutonggames.fogbugz.com/default.asp?W903")]
    [Tooltip("Create a room with given title. This will fail if the room title is already in use.\n" +
        "Note: If you don't want to create a unique room-name yourself, leave the room name to empty, and the server will assign a roomName (a GUID as string).")]
    public class PhotonNetworkCreateRoom : FsmStateAction
    {
        [Tooltip("The room Name")]
        public FsmString roomName;
        [Tooltip("Is the room visible")]
        public FsmBool isVisible;
        [Tooltip("Is the room open")]
        public FsmBool isOpen;
        [Tooltip("Max numbers of players for this room.")]
        public FsmInt maxNumberOfPLayers;

        public override void Reset()
        {
            roomName = null;
            isVisible = true;
            isOpen = true;
            maxNumberOfPLayers = 100;
        }

        public override void OnEnter()
        {
            // The byte cast keeps only the low 8 bits, so the default 100 stays 100, while 300
            // would become 44.
            var maxPlayers = (byte)maxNumberOfPLayers.Value;

            // A null or empty name is passed as null, so the server picks the room name.
            if (string.IsNullOrEmpty(roomName.Value))
            {
                PhotonNetwork.CreateRoom(null, isVisible.Value, isOpen.Value, maxPlayers);
            }
            else
            {
                PhotonNetwork.CreateRoom(roomName.Value, isVisible.Value, isOpen.Value, maxPlayers);
            }

            // Finishing here does not wait for the room to exist or for creation to fail.
            Finish();
        }
    }
}
