/*
 * Calls PrintScreen on the RenderTarget component of the main camera, then finishes; the camera
 * and that component must both exist.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
    [Tooltip("Refresh blocked screen")]
    [ActionCategory("GameLogic")]
    public class RefreshDeadScreen : FsmStateAction
    {
        public override void Reset()
        {
            
        }

        public override void OnEnter()
        {
            RenderTarget toRender = Camera.main.GetComponent<RenderTarget>();
            toRender.PrintScreen();       
            Finish();
        }
    }
}
