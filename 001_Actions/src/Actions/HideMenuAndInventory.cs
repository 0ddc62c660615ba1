/*
 * Slides the inventory and game menu off screen or back with iTween, sets an optional _goBack
 * object active when showing and inactive when hiding, and finishes at once without waiting for
 * the tweens.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
    [ActionCategory(ActionCategory.ScriptControl)]
    [Tooltip("Hide or show menu and inventory")]
    public class HideMenuAndInventory : FsmStateAction
    {
        public GameObject _goBack = null;
        public iTween.EaseType _easeType = iTween.EaseType.easeInSine;
        public float _transitionTime = 1.0f;
        public bool _hide = true;

        public override void Reset()
        {
            _hide = true;
            _transitionTime = 1.0f;
            _goBack = null;
        }

        public override void OnEnter()
        {
            if(_goBack != null)
            _goBack.SetActiveRecursively(!_hide);
            // Expects a "__Services" object with "inventory" and "GameMenu" children; a missing
            // one throws.
            GameObject allServices = GameObject.Find("__Services");

            GameObject goInv = allServices.transform.FindChild("inventory").gameObject;
            // Hiding moves the inventory to y -200 and the menu to y 200; showing moves both back
            // to y 0.
            int invTargetY = _hide ? -200 : 0;
            iTween.MoveTo(goInv, iTween.Hash("y", invTargetY, "time", _transitionTime, "easetype", _easeType));

            Transform menu = allServices.transform.FindChild("GameMenu");

            // The exit popup is deactivated in both directions.
            menu.FindChild("ExitPopup").gameObject.SetActiveRecursively(false);

            try
            {
                Transform leftBorder = menu.FindChild("LeftBorder");
                Transform rightBorder = menu.FindChild("RightBorder");
                // Reparented to the services root before the menu tween starts, so the borders
                // stay put while the menu slides; if either is absent the exception is swallowed
                // and the menu still moves.
                leftBorder.parent = allServices.transform;
                rightBorder.parent = allServices.transform;
            }
            catch (System.Exception) { }

            int menuTargetY = _hide ? 200 : 0;
            iTween.MoveTo(menu.gameObject, iTween.Hash("y", menuTargetY, "time", _transitionTime, "easetype", _easeType));

            Finish();
        }
    } 
}
