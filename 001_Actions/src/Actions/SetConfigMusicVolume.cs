/*
 * Writes the music volume both to the current profile, so the profile keeps it, and to the audio
 * player, so it applies at once.
 */
using HutongGames.PlayMaker;

namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Set Music Volume")]
 
public class SetConfigMusicVolume : FsmStateAction
{
  public FsmFloat _value;

	public override void Reset()
	{
      _value = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      var ap = Services.AudioPlayer;
      var value = _value.Value;
      Services.SaveLoad.CurrentProfile.MusicVolume = value;
      ap.MusicVolume = value;
      Finish();
	}
}
}
