/*
 * Plays a sound named by _unit from a PlayMaker state, either loaded from Resources or, when
 * HintsUtil.TestSound is set, streamed from an .ogg file under the data folder by a coroutine. The
 * clip goes to the background track, a system sound, ordinary sound playback, or an AudioSource on
 * one "TEST_SOUND" object shared by every instance. The value "Stop" destroys that object instead.
 * On the Resources path the state finishes at once; on the file path it finishes only after the
 * download. BlockActiveZone either spawns an untracked temporary blocker, or adds or removes one
 * shared blocker and keeps the global ESC-blocked flag in step with it.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections;

namespace Actions 
{
	[ActionCategory(ActionCategory.Resources)]
	[Tooltip("Download and play sound.")]
	public class AddSound : FsmStateAction{
		
		[RequiredField]
		public string _unit;
		public bool _isTrack;
		public bool _isSpecial;
		public bool _loop4Special;
		
		private static GameObject _specialSoundObject = null;
		
		public override void Reset()
		{
			_unit = string.Empty;
			_isTrack = false;
			_isSpecial = false;
			_loop4Special = false;
			_specialSoundObject = null;
		}
		
		public override void OnEnter()
		{
			// "Stop" plays nothing. It removes the special sound object, looked up by name.
			if(_unit.Equals("Stop"))
			{
				if(GameObject.Find("TEST_SOUND"))
				{
					GameObject.Destroy(GameObject.Find("TEST_SOUND"));
				}
				Finish();
			}
			else
			{
				if(HintsUtil.TestSound)
				{
					string path = string.Empty;
					if(_isTrack)
					{
						path = "file:///" + Application.dataPath + "/Sound/Background/" + _unit + ".ogg";
					}
					else
					{
						path = "file:///" + Application.dataPath + "/Sound/" + _unit + ".ogg";
					}
					// An action is not a MonoBehaviour, so the coroutine runs on the owner's
					// PlayMakerFSM. Finish is called from inside it.
					Owner.GetComponent<PlayMakerFSM>().StartCoroutine(GetSound(path));
				}
				else
				{
					string res = string.Empty;
					if(_isTrack)
					{
						res = "Sound/Background/" + _unit;
					}
					else
					{
						res = "Sound/" + _unit;
					}
					
					// Resources.Load takes a path with no extension, relative to a Resources
					// folder.
					AudioClip clip = Resources.Load(res ) as AudioClip;
					
					if(_isTrack)
					{
						Services.AudioPlayer.PlayBackgroundTrack( clip, true );
					}
					else if( _unit.StartsWith( "menusnd_" ) )
					{
						Services.AudioPlayer.PlaySystemSound( clip );
					}
					else if(_isSpecial)
					{
						AudioSource source;
						
						// A GameObject tests false once destroyed, for example by "Stop", so a
						// fresh object and AudioSource are created in that case.
						if(!_specialSoundObject)
						{
							_specialSoundObject = new GameObject("TEST_SOUND");
							source = _specialSoundObject.AddComponent<AudioSource>();
						}
						else
						{
							source = _specialSoundObject.GetComponent<AudioSource>();
						}
						
						source.clip = clip;
						source.loop = _loop4Special;
						// The volume is read from the current profile once, when playback starts.
						source.volume = Services.SaveLoad.CurrentProfile.SoundVolume;
						source.Play();
					}
					else
					{
						Services.AudioPlayer.PlaySound( clip );
					}
					
					Finish();
				}
			}
		}
		
		private IEnumerator GetSound(string path)
		{
			WWW www = new WWW(path);
			
			yield return www;
			
			AudioClip clip = www.GetAudioClip(false);
			
			// If the clip is not ready, nothing plays, but the state still finishes below.
			if(clip.isReadyToPlay)
			{
				// Unlike OnEnter, the prefix check comes first here and applies only when
				// _isSpecial is false.
				if( _unit.StartsWith( "menusnd_" ) && !_isSpecial )
				{
					Services.AudioPlayer.PlaySystemSound( clip );
				}
				else if(_isTrack)
				{
					Services.AudioPlayer.PlayBackgroundTrack( clip, true );
				}
				else if(_isSpecial)
				{
					AudioSource source;
						
					if(!_specialSoundObject)
					{
						_specialSoundObject = new GameObject("TEST_SOUND");
						source = _specialSoundObject.AddComponent<AudioSource>();
					}
					else
					{
						source = _specialSoundObject.GetComponent<AudioSource>();
					}
					
					source.clip = clip;
					source.loop = _loop4Special;
					source.volume = Services.SaveLoad.CurrentProfile.SoundVolume;
					source.Play();
				}
				else
				{
					Services.AudioPlayer.PlaySound( clip );
				}
			}
			
			Finish();
		}
	}
	
	[ActionCategory(ActionCategory.Resources)]
	[Tooltip("Block everything.")]
	public class BlockActiveZone : FsmStateAction{
		
		[RequiredField]
		public bool _block;
		public bool _temporarilyBlock;
		
		/// <summary>
		/// Static, so all BlockActiveZone instances share a single blocker object.
		/// </summary>
		private static GameObject _blockObj = null;
		
		public override void Reset()
		{
			_block = false;
			_temporarilyBlock = false;
		}
		
		public override void OnEnter()
		{
			if(_temporarilyBlock)
			{
				// This instance keeps no reference, so this action never removes the temporary
				// blocker.
				GameObject.Instantiate(Resources.Load("Prefabs/BlockAllTemporarilyPrefab") as GameObject);
			}
			else
			{	
				if(_block)
				{
					// A second block request is ignored while a blocker exists, so the flag and
					// the object change together.
					if(!_blockObj)
					{
						FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = true;
						_blockObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/BlockAllPrefab") as GameObject);
					}
				}
				else
				{
					if(_blockObj)
					{
						FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = false;
						GameObject.Destroy(_blockObj);
					}
				}
			}
			Finish();
		}
	}
}
