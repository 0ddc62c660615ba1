/*
 * On state entry, either goes fullscreen or drops to a 1024x768 window; it never calls Finish.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory(ActionCategory.Application)]
	[Tooltip("Enable/Disable fullscreen mode.")]
	public class SetupFullScreen : FsmStateAction
	{	
		public bool isFullscreen = true;

		public override void Reset()
		{
			isFullscreen = true;
		}
		
		public override void OnEnter()
		{
			if (isFullscreen){
				EnableFullScreen();
			}else{
				Screen.SetResolution(1024, 768, false);
			}
		}
		
		private void EnableFullScreen(){
			float epsilon = 0.01f;
			// A 5:4 desktop such as 1280x1024 (aspect 1.25) gets fullscreen at 1024x768; any
			// other, e.g. 1920x1080 at about 1.78, keeps its native size.
			float aspect = ((float)Screen.currentResolution.width)/Screen.currentResolution.height;
			if (Mathf.Abs(aspect - 1.25f) < epsilon)
				Screen.SetResolution(1024, 768, true);
			else
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
	}
}
