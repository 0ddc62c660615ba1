/*
 * Maps scene names to indices and loads scenes, writing the target index into the current profile
 * before loading. The indices come from the SceneNames component on the same object, in array
 * order. The ScreenEffect path zooms and moves the camera while an overlay fades in. When the fade
 * tween completes, it hands over to the same save-then-load coroutine. Between the start of the
 * effect and that callback, the pending target is held in _nextLevel and _nextLevelName.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Core.Localizator;

[AddComponentMenu("Services/LevelLoader")]
public class LevelLoader : MonoBehaviour
{
	[SerializeField]
	private GameObject _fadeObjectPrefab;
	
	private Dictionary<string, int> _levels = new Dictionary<string, int>();
	
	public Dictionary<string, int> Levels
	{
		get	{ return _levels; }
	}
	
	private int _nextLevel;
	private string _nextLevelName;

	private Camera _cam;
	private GameObject _targetCam;
	
	private void Awake(){
		SceneNames sceneNames = gameObject.GetComponent<SceneNames>();		
		string[] scenes=sceneNames.scenes;
		// Each scene's array position becomes its index, and a repeated name makes Dictionary.Add
		// throw.
		for(int i=0;i<scenes.Length;i++){
		  _levels.Add(scenes[i],i);
		}
	}

	public void LoadLevel(string levelName)
	{
		_nextLevelName = levelName;
		// For an unknown name the index falls back to the current scene, but LoadLevel() still
		// loads by the stored name.
		_nextLevel = GetLevelIndex(_nextLevelName);
		LoadLevel();
	}
	
	public void LoadLevel(int index)
	{
		// This path saves the index every time, 53 included.
		StartCoroutine(LoadLevel_CancelQD(index));
	}
	
	private IEnumerator LoadLevel_CancelQD(int index){
		yield return new WaitForEndOfFrame();
		SaveLoad sl = Services.SaveLoad;
		sl.CurrentProfile.CurrentLevel = index;
		sl.SaveCurrentProfile(false);
		Application.LoadLevel(index);
	}

	public int GetLevelIndex(string levelName)
	{
		if(!_levels.ContainsKey(levelName))
		{
			Debug.Log("Level named " + levelName + " was not found!!!");
			return Application.loadedLevel;	
		}
		
		return _levels[levelName];
	}
	
	#region New functional

	public void ScreenEffect(string nextLevel, Vector3 pos){
		ScreenEffect(nextLevel, pos, false);
	}
	
	public void ScreenEffect(int nextLevel,  Vector3 pos){
		ScreenEffect(nextLevel, pos, false);
	}

	public void ScreenEffect(string nextLevel, Vector3 pos, bool NoAnimationUse){
		_nextLevelName = nextLevel;
		_nextLevel = GetLevelIndex(_nextLevelName);
		if( NoAnimationUse ){
			ScreenEffectCallback( true );
		} else {
			// Camera.main is used when it exists, otherwise the HUD camera. An object named
			// TargetCamera must exist, because HandleCameraScale resizes it.
			_cam = Camera.main;
			GameObject fadeObject = (GameObject)Instantiate(_fadeObjectPrefab);
			fadeObject.renderer.material.color = new Vector4(0, 0, 0, 0);
			_targetCam = GameObject.Find("TargetCamera");

			if(_cam == null){
				_cam = Services.HUDCamera;
			}

			iTween.MoveTo(_cam.gameObject, iTween.Hash ("time", 1.0f, "position", pos, "easetype", iTween.EaseType.linear ));
			// Over the same 1.0 tween time the orthographic size goes from 384 down to 64 and the
			// overlay from 0 to 1. Only the fade tween's completion moves on to loading.
			iTween.ValueTo(gameObject, iTween.Hash("time", 1.0f, "from", 384.0f, "to", 64.0f, "onupdate", "HandleCameraScale", "onupdatetarget", gameObject));
			iTween.ValueTo(fadeObject, iTween.Hash("time", 1.0f, "from", 0.0f, "to", 1.0f, "onupdate", "HandleCameraFade", "oncomplete", "ScreenEffectCallback", "oncompletetarget", gameObject));
		}
	}
	
	public void ScreenEffect(int nextLevel, Vector3 pos, bool NoAnimationUse){
		_nextLevel = nextLevel;
		// Clearing the name makes the load step use the index.
		_nextLevelName = null;
		if( NoAnimationUse ){
			ScreenEffectCallback( true );
		} else {
			_cam = Camera.main;
			GameObject fadeObject = (GameObject)Instantiate(_fadeObjectPrefab);
			fadeObject.renderer.material.color = new Vector4(0, 0, 0, 0);
			_targetCam = GameObject.Find("TargetCamera");
			
			if(_cam == null){
				_cam = Services.HUDCamera;
			}
			
			iTween.MoveTo(_cam.gameObject, iTween.Hash ("time", 1.0f, "position", pos, "easetype", iTween.EaseType.linear ));
			iTween.ValueTo(gameObject, iTween.Hash("time", 1.0f, "from", 384.0f, "to", 64.0f, "onupdate", "HandleCameraScale", "onupdatetarget", gameObject));
			iTween.ValueTo(fadeObject, iTween.Hash("time", 1.0f, "from", 0.0f, "to", 1.0f, "onupdate", "HandleCameraFade", "oncomplete", "ScreenEffectCallback", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// All three cameras take the tweened size on each update, so they zoom together.
	/// </summary>
	private void HandleCameraScale(float orthoSize){
		Camera tgCam = _targetCam.camera;
		_cam.camera.orthographicSize = orthoSize;
		Services.HUDCamera.orthographicSize = orthoSize;
		tgCam.orthographicSize = orthoSize;
	}
	
	/// <summary>
	/// Parameterless form named as the fade tween's completion. Passing false restores size 384 on
	/// the main and HUD cameras before loading.
	/// </summary>
	private void ScreenEffectCallback(){
		ScreenEffectCallback(false);
	}
	
	private void ScreenEffectCallback(bool fromNoAnim){
		if( !fromNoAnim ){
			Services.HUDCamera.orthographicSize = 
				_cam.camera.orthographicSize = 384.0f;
		}
		StartCoroutine(LoadLevel_CancelQD());
		
	}
	
	private IEnumerator LoadLevel_CancelQD(){
		yield return new WaitForEndOfFrame();
		if(_nextLevel != 53){ // we are not saving QD progress
			SaveLoad sl = Services.SaveLoad;
			sl.CurrentProfile.CurrentLevel = _nextLevel;
			sl.SaveCurrentProfile(false);
		}
		// A non-empty name takes priority over the index when loading.
		if(string.IsNullOrEmpty(_nextLevelName))
		{
			Application.LoadLevel(_nextLevel);
		}
		else
		{
			Application.LoadLevel(_nextLevelName);
		}
	}
	
	/// <summary>
	/// Same steps as the parameterless coroutine above, but run at once without waiting for the end
	/// of the frame.
	/// </summary>
	private void LoadLevel()
	{
		if(_nextLevel != 53){ // we are not saving QD progress
			SaveLoad sl = Services.SaveLoad;
			sl.CurrentProfile.CurrentLevel = _nextLevel;
			sl.SaveCurrentProfile(false);
		}
		if(string.IsNullOrEmpty(_nextLevelName))
		{
			Application.LoadLevel(_nextLevel);
		}
		else
		{
			Application.LoadLevel(_nextLevelName);
		}
	}

	#endregion
}

public class SceneNames : MonoBehaviour {
	/// <summary>
	/// Array order sets the indices LevelLoader assigns.
	/// </summary>
	public string[] scenes;
}
