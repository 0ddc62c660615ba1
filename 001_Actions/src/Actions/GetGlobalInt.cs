/*
 * Reads an integer from the current profile's Hash, keyed by the GlobalInt's name, into an FSM int
 * and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

using System;

namespace Actions
{
    [ActionCategory((ActionCategory)27)]
    [Tooltip("Get global int variable.")]
    public class GetGlobalInt : FsmStateAction
    {
        public GlobalInt intVar;

        public FsmInt storeInt;

        private int _intVar;

        public override void Reset()
        {
            storeInt = null;
        }

        public override void OnEnter()
        {
            if (storeInt != null)
            {
                try
                {
                    // The stored value is turned into text and parsed, so a stored 5 or "5" gives
                    // 5; a missing key, a null or a non-numeric value throws and falls back to 0.
                    _intVar = int.Parse(Services.SaveLoad.CurrentProfile.Hash[intVar.ToString()].ToString());
                }
                catch (Exception)
                {
                    _intVar = 0;
                }
                storeInt.Value = _intVar;
            }
            Finish();
        }
    }
}
