/*
 * PlayMaker audio action that plays its clip as the main track or as a background track, depending
 * on _isMainTheme.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Actions
{
	[ActionCategory(ActionCategory.Audio)]
	[Tooltip("Plays ambient sound.")]
	public class PlayAmbientSound : FsmStateAction
	{
		[RequiredField]
		public AudioClip clip;

		public bool _isMainTheme = false;

		public override void Reset()
		{
		    _isMainTheme = false;
		}
		
		// Code that runs on entering the state.
		public override void OnEnter()
		{
            if (_isMainTheme)
                Services.AudioPlayer.PlayTrack(clip);
            else
		        Services.AudioPlayer.PlayBackgroundTrack(clip, true);
		    
            // Finish is called within OnEnter, so the action ends in the same frame it starts.
            Finish();
		}
	}
}
