/*
 * Saves the full-screen choice to the profile and applies it: full screen at the last listed
 * resolution, or a 1024×768 window.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Set Full Screen")]

public class SetConfigFullScreen : FsmStateAction
{
  public FsmBool _value;
  
	public override void Reset()
	{
      _value = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      var value = _value.Value;
      Services.SaveLoad.CurrentProfile.IsFullScreen = value;
      if (value)
      {
          // Screen.resolutions lists the modes the display supports; the last entry is taken as
          // the full-screen size.
          var resolutions = Screen.resolutions;
          int width  = resolutions[resolutions.Length - 1].width;
          int height = resolutions[resolutions.Length - 1].height;
          Screen.SetResolution(width, height, true);
      }
      else
      {
          Screen.SetResolution(1024, 768, false);
      }
      
      Finish();
	}
}
}
