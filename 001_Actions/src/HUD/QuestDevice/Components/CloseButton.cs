/*
 * A close button for a quest-device view. It calls the callback given to Initiate with true, but
 * only when the inventory tab holds neither a taken object nor a taken tool.
 */
using UnityEngine;

namespace HUD.QuestDevice.Components
{
    public class CloseButton : MonoBehaviour
    {
        OnCloseBtn _onCloseCall;

        public void Initiate(OnCloseBtn onCloseCall)
        {
            _onCloseCall = onCloseCall;
        }

        public void OnButtonPressed()
        {
            if (
                Services.HUD.TabInventory.TakenObject == null &&
                Services.HUD.TabInventory.TakenTool == null)
            {
                _onCloseCall.Invoke(true);
            }
        }
    }
}
