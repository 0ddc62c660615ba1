/*
 * Plays a movie texture and its audio as a full-screen GUI overlay, letterboxed to the screen and
 * laid out again whenever the resolution changes. Update counts down the remaining duration and
 * starts a fade of the picture in the last second. OnGUI draws the picture, a skip button and, if
 * chosen, a drawn cursor. Skipping, or the movie stopping, runs OnSkip, which sends the PlayMaker
 * event "Done"; Start sends it once as well.
 */
using UnityEngine;
using System.Collections;

public class PlayVideo : MonoBehaviour {
	
	public MovieTexture Movie;
	
	public GUISkin Skin;
	
	public Texture2D CursorTexture;
	
	private Vector2 _movieRes = Vector2.zero;
	private Vector2 _screenRes = Vector2.zero;
	private Vector2 _playerRes = Vector2.zero;
	private Vector2 _playerXY = Vector2.zero;
	
	/// <summary>
	/// When false, OnGUI draws CursorTexture at the mouse position on every GUI pass.
	/// </summary>
	private bool _systemCursor;
	
	private string _titleSkip;
	private Vector2 _skipBtnPos = Vector2.zero;
	private float _skipBtnWidth;
	/// <summary>
	/// Set by OnSkip. It stops OnGUI from starting OnSkip again on later passes while the movie is
	/// stopped, and it hides the picture and the button.
	/// </summary>
	private bool _skipCalled;
	
	/// <summary>
	/// Alpha applied to the movie picture; DarkScreen tweens it from 1 to 0.
	/// </summary>
	private float _darkAlpha = 1.0f;
	
	private float _duration;
	
	/// <summary>
	/// Set once the fade has begun, so Update neither restarts the fade nor keeps counting.
	/// </summary>
	private bool _enableDarkScreen;
	
	private void Start() {
		_titleSkip = Services.Localizator.GetString("gui", "skip");
		
		_duration = Movie.duration;
		
		// The movie's audio track plays through this object's AudioSource and starts together with
		// the picture.
		audio.clip = Movie.audioClip;
		
		Movie.Play();
		audio.Play();
		
		// Movie resolution
		_movieRes.x = Movie.width;
		_movieRes.y = Movie.height;
		
		var pmFsm = GetComponent<PlayMakerFSM>();
		pmFsm.Fsm.Event("Done");
		
		_systemCursor = Services.SaveLoad.CurrentProfile.IsSystemCursor;
	}
	
	private void Update() {
		if(_enableDarkScreen) {
			return;
		}
		// The fade starts when less than one second remains and lasts 0.8 seconds, so it ends
		// about 0.2 seconds before the movie does.
		if(_duration < 1) {
			DarkScreen();
		}
		_duration -= Time.deltaTime;
	}
	
	private void OnGUI() {
		if(!Movie.isPlaying && !_skipCalled) {
			StartCoroutine("OnSkip");
		}
		
		float newScrW = Screen.width;
		float newScrH = Screen.height;
		
		// The first pass always lays out, because _screenRes starts at zero.
		if(_screenRes.x != newScrW || _screenRes.y != newScrH) {
			ReCalculate(newScrW, newScrH);
		}
		
		GUI.skin = Skin;
		// The box reaches 100 pixels past each edge so that its borders stay off-screen. After a
		// skip it is the only thing drawn.
		GUI.Box(new Rect(-100f, -100f, newScrW + 200f, newScrH + 200f), string.Empty);
		
		if(_skipCalled) {
			return;
		}
		
		Color guiColor = GUI.color;
		GUI.color = new Color(guiColor.r, guiColor.g, guiColor.b, _darkAlpha);
		GUI.DrawTexture(new Rect(_playerXY.x, _playerXY.y, _playerRes.x, _playerRes.y), Movie);
		if(GUI.Button(new Rect(_skipBtnPos.x, _skipBtnPos.y, _skipBtnWidth, 30), _titleSkip)) {
			StartCoroutine("OnSkip");
		}
	
		if(!_systemCursor) {
			Vector3 mousePos = Input.mousePosition;
			// Input.mousePosition counts y from the bottom, while GUI rectangles count it from the
			// top.
			mousePos.y = newScrH - mousePos.y;
			GUI.DrawTexture(new Rect(mousePos.x, mousePos.y, 64f, 64f), CursorTexture);
		}
	}
	
	private void DarkScreen() {
		_enableDarkScreen = true;
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,
                                               "to", 0,
                                               "time", 0.8f,
                                               "easetype", iTween.EaseType.linear,
                                               "onupdate", (System.Action<object>)((newVal) =>
                                                                           {_darkAlpha = (float) newVal;})));
	}
	
	private IEnumerator OnSkip() {
		Movie.Stop();
		_skipCalled = true;
		// The short wait lets GUI passes draw without the picture before the event fires.
		yield return new WaitForSeconds(.1f);
		NextScene();
	}
	
	private void NextScene() {
		var pmFsm = GetComponent<PlayMakerFSM>();
		pmFsm.Fsm.Event("Done");
	}
	
	/// <summary>
	/// Fits the movie inside the screen at its own aspect ratio, centres it and places the skip
	/// button. For example, a 1280x720 movie on a 1024x768 screen gives an aspect of 1.78 and a
	/// player of 1024x576, which fits, so the y offset is (768-576)/2 = 96.
	/// </summary>
	private void ReCalculate(float scrW, float scrH) {
		_screenRes.x = scrW;
		_screenRes.y = scrH;
		
		_playerXY = Vector2.zero;
		
		// the larger edge of the source image (rotated images flip to the inverse(h = w, w = h)) in aspect ratio
		float aspect;
		
		if(_movieRes.x > _movieRes.y) {
			aspect = _movieRes.x / _movieRes.y;
		} else {
			aspect = _movieRes.y / _movieRes.x;
		}
		
		// Calculate the resolution
		if(_movieRes.x > _movieRes.y) {
			
			_playerRes.x = _screenRes.x;
			_playerRes.y = _screenRes.x / aspect;
			
			// Check that image also fits vertically, if not - fit by vertical resolution
			if(_playerRes.y > _screenRes.y) {
				_playerRes.y = _screenRes.y;
				_playerRes.x = aspect * _screenRes.y;
			}
		} else {
			
			_playerRes.x = _screenRes.y / aspect;
			_playerRes.y = _screenRes.y;
			
			// Check that image also fits horizontally, if not - fit by horizontal resolution
			if(_playerRes.x > _screenRes.x) {
				_playerRes.x = _screenRes.x;
				_playerRes.y = aspect * _screenRes.x;
			}
		}
		
		// Center
		if(_playerRes.x < _screenRes.x) {
			_playerXY.x += (_screenRes.x - _playerRes.x) * .5f;
		}
		if(_playerRes.y < _screenRes.y) {
			_playerXY.y += (_screenRes.y - _playerRes.y) * .5f;
		}

		// The width is 10 pixels per character of the localized title, so 4 characters give 40.
		// The button sits 20 pixels in from the right and bottom edges and is 30 pixels tall.
		_skipBtnWidth = _titleSkip.Length * 10f;
		_skipBtnPos.x = scrW - 20f - _skipBtnWidth;
		_skipBtnPos.y = scrH - 20f - 30f;
	}
}
