/*
 * On entry, sets useOutline on the owner's exSpriteFont to isEnabled; the owner must carry that
 * component, and Reset restores the default of true.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
    [ActionCategory((ActionCategory)29)]
    [Tooltip("Enable/Disable outline for ex2d sprite.")]
    public class Ex2dEnableOutline : FsmStateAction
    {
        public bool isEnabled = true;

        public override void Reset()
        {
            isEnabled = true;
        }

        public override void OnEnter()
        {
            Owner.GetComponent<exSpriteFont>().useOutline = isEnabled;
        }
    }
}
