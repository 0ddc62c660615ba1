/*
 * PlayMaker action that, on entering its state, starts a Photon connection from the project's
 * configured server settings with the given game version, then finishes at once without waiting
 * for the connection.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Photon")]
    [HelpUrl("https://hutonggames.fogbugz.com/default.asp?W902")]
    [Tooltip("Connect to Photon Network: \n" +
        "Connect to the configured Photon server: Reads NetworkingPeer.serverSettingsAssetPath and connects to cloud or your own server. \n" +
        "Uses: Connect(string serverAddress, int port, string uniqueGameID)")]
    public class PhotonNetworkConnectUsingSettings : FsmStateAction
    {
        [Tooltip("The gameVersion")]
        public FsmString gameVersion;

        public override void Reset()
        {
            // Default game version set when the action is reset.
            gameVersion = "1.0";
        }

        public override void OnEnter()
        {
            PhotonNetwork.ConnectUsingSettings(gameVersion.Value);
            Finish();
        }
    }
}
