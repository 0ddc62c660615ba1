/*
 * OnOk saves the current profile, unless OnMenu marked the menu as the caller or a PlayMaker
 * global flag blocks Escape, and then kills the process.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngineInternal;

public class ExitWindow : MonoBehaviour
{
    private bool _isMenuCaller;

    private void OnMenu()
    {
        _isMenuCaller = true;
    }

    private void OnOk()
    {
		var isESCBlocked = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value;
		
        if (!_isMenuCaller &&
		    !isESCBlocked)
        {
            Services.SaveLoad.SaveCurrentProfile(true);
        }

        // This runs only after the save call has returned.
        Process.GetCurrentProcess().Kill();
    }
}
