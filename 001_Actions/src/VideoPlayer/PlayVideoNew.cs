/**
 * This class is the unique instance for playing video scenes of the world map
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VideoPlayer
{
	/// <summary>
	/// Plays one movie chosen by the profile's "clipNo" value. It draws the movie letterboxed with
	/// optional subtitles and a skip button, and sends the PlayMaker "Done" event when playback
	/// ends or is skipped.
	/// </summary>
	public class PlayVideoNew : MonoBehaviour {
		public MovieTexture Movie1;
		public MovieTexture Movie2;
		public MovieTexture Movie3;
		public MovieTexture Movie4;
		public MovieTexture Movie5;
		public MovieTexture Movie6;
		public MovieTexture Movie7;
		public MovieTexture Movie8;
		public MovieTexture Movie9;
		public MovieTexture Movie10;
		public MovieTexture Movie11;
		public MovieTexture Movie12;
		public MovieTexture Movie13;
		
		public GUISkin		Skin;
		public bool			ShowSkip	= true;
		public Texture2D	CursorTexture;
		public Texture2D	BackgroundTexture;
		public Font			_font;
		
		private Vector2		_movieRes	= Vector2.zero;
		private Vector2		_screenRes	= Vector2.zero;
		private Vector2		_playerRes	= Vector2.zero;
		private Vector2		_playerXY	= Vector2.zero;
		private Vector2 	_skipBtnPos = Vector2.zero;
		private float		_skipBtnWidth;
		
		private bool		_skipCalled;
		private string 		_titleSkip;
		private float		_duration;
		
		private float		_darkAlpha	= 1f;
		private bool		_enableDarkScreen;
		
		private MovieTexture _movie;
		private GUIStyle 	_style = new GUIStyle();
		private string		_subtitles = string.Empty;
		private float		_time;
		
		private Dictionary<int, SubInfo>	_subtitlesList;
		private string		_dialogBG = string.Empty;
		
		
		// Use this for initialization
		void  Start () {
			Services.HUDCamera.enabled = false;
			
			_style.alignment				= TextAnchor.MiddleCenter;
			_style.normal.textColor 		= Color.white;
			_style.font 					= _font;
			_style.fontSize 				= 24;
			_titleSkip 						= Services.Localizator.GetString(365);
			
			// A missing key defaults to clip 1, and parsing through ToString accepts the value
			// whether it is stored as a number or as text.
			if (!Services.SaveLoad.CurrentProfile.Hash.ContainsKey("clipNo")) {
				Services.SaveLoad.CurrentProfile.Hash["clipNo"] = 1;
			}
			int clipNo = int.Parse(Services.SaveLoad.CurrentProfile.Hash["clipNo"].ToString());
			
			InitSub(clipNo);
			
			Services.AudioPlayer.MuteMusic(true);
				
			if (_movie != null) {
				_duration = _movie.duration;
				_movie.Play();
				
				// The track name comes from InitSub, so InitSub must run before this; the track
				// plays while the music is muted.
				string musicPath = "Sound/" + _dialogBG;
				var videoAudio   = Resources.Load(musicPath) as AudioClip;
				
				Services.AudioPlayer.PlayBackgroundTrack(videoAudio, false);
				
				_movieRes.x = _movie.width;
				_movieRes.y = _movie.height;
			} else {
				Debug.LogError("There is no movie!!!", this.gameObject);
			}
			
			// Each call adds 0.5 to _time, so subtitle start and end times only match when they
			// are multiples of 0.5.
			InvokeRepeating("AddSubtitles", 0f, 0.5f);
		}
		
		void Update()
		{
			
		}
		
		void OnGUI()
		{
			if (_movie != null) {
				// Once the movie stops, this starts OnSkip; _skipCalled keeps it from starting
				// again on later frames.
				if (_movie.isPlaying == false && !_skipCalled) {
					StartCoroutine(OnSkip());
				}
				
				float sw = Screen.width;
				float sh = Screen.height;
			
				// Check if screen is resized, recalculate.
				if (_screenRes.x != sw || _screenRes.y != sh) {
					ReCalculate(sw, sh);
				}
				
				GUI.skin = Skin;
				// An oversized box covers the whole screen as a backdrop behind the movie.
				GUI.Box(new Rect(-100, -100, sw + 200, sh + 200), string.Empty);
				
				// After a skip only the backdrop is drawn until NextScene runs.
				if (_skipCalled) return;  // Prevent flicker problem.
				
				Color guiColor = GUI.color;
				// _darkAlpha falls from 1 to 0 during DarkScreen, fading everything drawn after
				// this line.
				GUI.color = new Color(guiColor.r, guiColor.g, guiColor.b, _darkAlpha);  // Dark effect
				
				GUI.DrawTexture(new Rect(_playerXY.x, _playerXY.y, _playerRes.x, _playerRes.y), _movie);
				
				if (_subtitlesList != null && _subtitlesList.Count > 0) {
					GUI.DrawTexture(new Rect(0f, Screen.height - 120, Screen.width, 120), BackgroundTexture);
				}
				
				if (ShowSkip && GUI.Button(new Rect(_skipBtnPos.x, _skipBtnPos.y, _skipBtnWidth, 30), _titleSkip)) {
					StartCoroutine(OnSkip());
				}
				
				if (_subtitlesList != null && _subtitlesList.Count > 0) {
					GUI.Label(new Rect(0, Screen.height - 140, Screen.width, 150), _subtitles, _style);
				}
			}
		}

		private void DarkScreen()
		{
			_enableDarkScreen = true;
			// iTween writes each interpolated value into _darkAlpha over 0.8 seconds.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.8f, "easetype", iTween.EaseType.linear, "onupdate", new System.Action<System.Object>((newVal) => {_darkAlpha = (float)newVal;})));
		}
		
		private IEnumerator OnSkip()
		{
			_movie.Stop();
			// The flag is set right after stopping, so OnGUI stops drawing the movie during the
			// 0.1 second wait.
			_skipCalled = true;
			yield return new WaitForSeconds(0.1f);
			NextScene();
		}
		
		private void NextScene()
		{
			Services.AudioPlayer.MuteMusic(false);
			PlayMakerFSM fsm = this.GetComponent<PlayMakerFSM> ();
			// Requires a PlayMakerFSM on the same GameObject to move on to the next state.
			fsm.Fsm.Event ("Done");
		}
		
		private void ReCalculate(float scrW, float scrH)
		{
			_screenRes.x = scrW;
			_screenRes.y = scrH;
			_playerXY = Vector2.zero;
			
			// Calculate ratio.
			float ratio;
			// The ratio is always the long side over the short side, so it is at least 1.
			if (_movieRes.x > _movieRes.y) {
				ratio = _movieRes.x / _movieRes.y;
			} else {
				ratio = _movieRes.y / _movieRes.x;
			}
			
			// Landscape: fit to the screen width, then fall back to the height if too tall.
			// Example: a 1280x720 movie on a 1024x768 screen gives 1024x576, centred at y = 96.
			if (_movieRes.x > _movieRes.y) {
				_playerRes.x = _screenRes.x;
				_playerRes.y = _screenRes.x / ratio;
				
				if (_playerRes.y > _screenRes.y) {
					_playerRes.y = _screenRes.y;
					_playerRes.x = ratio * _screenRes.y;
				}
			} else {
				// Portrait or square: fit to the screen height, then fall back to the width if too
				// wide.
				_playerRes.x = _screenRes.y / ratio;
				_playerRes.y = _screenRes.y;
				
				if (_playerRes.x > _screenRes.x) {
					_playerRes.x = _screenRes.x;
					_playerRes.y = ratio * _screenRes.x;
				}
			}
			
			// Recalculate position
			if (_playerRes.x < _screenRes.x) {
				_playerXY.x += (_screenRes.x - _playerRes.x) * 0.5f;
			}
			
			if (_playerRes.y < _screenRes.y) {
				_playerXY.y += (_screenRes.y - _playerRes.y) * 0.5f;
			}

			// Recalculate skip button position	
			_skipBtnWidth = _titleSkip.Length * 16f;
			_skipBtnPos.x = scrW - 20 - _skipBtnWidth;
			_skipBtnPos.y = scrH - 40;
		}
		
		private void AddSubtitles()
		{
			// Once the fade begins, subtitles stop changing and _time stops advancing.
			if (_enableDarkScreen) {
				return;
			}
			
			foreach (KeyValuePair<int, SubInfo> sub in _subtitlesList) {
				// Exact float comparison: the text appears on the tick equal to Start and clears
				// on the tick equal to End.
				if (_time == sub.Value.Start) {
					_subtitles = Services.Localizator.GetString(sub.Key);
				} else if (_time == sub.Value.End) {
					_subtitles = string.Empty;
				}
			}
			
			// The fade starts on the first tick at or after the whole-second duration, so a 36.7 s
			// movie fades from 36 s.
			if (_time >= Mathf.FloorToInt(_duration)) {
				DarkScreen();
			}
			
			_time += 0.5f;
		}
		
		private void InitSub(int movieId)
		{
			_subtitlesList = new Dictionary<int, SubInfo>();
			
			// Values below 2, including 0 and negatives, choose Movie1; values above 13 leave
			// _movie unset, so Start logs an error.
			if (movieId < 2)
			{
				_movie = Movie1;
				_dialogBG = "R01";
				
				// Keys are localization string ids, and values give the display window in seconds.
				_subtitlesList.Add(15, new SubInfo(3f, 11f));
				_subtitlesList.Add(403, new SubInfo(11.5f, 17f));
			} else if (movieId == 2) {
				_movie = Movie2;
				_dialogBG = "R02";
				
				_subtitlesList.Add(404, new SubInfo(14f, 28f));
				_subtitlesList.Add(405, new SubInfo(29f, 44f));
			} else if (movieId == 3) {
				_movie = Movie3;
				_dialogBG = "R03";
			} else if (movieId == 4) {
				_movie = Movie4;
				_dialogBG = "R04";
			} else if (movieId == 5) {
				_movie = Movie5;
				_dialogBG = "R13";
			} else if (movieId == 6) {
				_movie = Movie6;
				_dialogBG = "R12";
			} else if (movieId == 7) {
				_movie = Movie7;
				_dialogBG = "R07";
			} else if (movieId == 8) {
				_movie = Movie8;
				_dialogBG = "R06";
			} else if (movieId == 9) {
				_movie = Movie9;
				_dialogBG = "R08";
				
				_subtitlesList.Add(406, new SubInfo(0.5f, 8.5f));
				_subtitlesList.Add(407, new SubInfo(9f, 15f));
			} else if (movieId == 10) {
				_movie = Movie10;
				_dialogBG = "R09";
				
				_subtitlesList.Add(410, new SubInfo(0.5f, 8.5f));
				_subtitlesList.Add(411, new SubInfo(9f, 15f));
			} else if (movieId == 11) {
				_movie = Movie11;
				_dialogBG = "R05";
			} else if (movieId == 12) {
				_movie = Movie12;
				_dialogBG = "R10";
				
				_subtitlesList.Add(418, new SubInfo(6f, 14.5f));
				_subtitlesList.Add(422, new SubInfo(15f, 20.5f));
				_subtitlesList.Add(426, new SubInfo(21f, 29.5f));
				_subtitlesList.Add(427, new SubInfo(30f, 36f));
			} else if (movieId == 13) {
				_movie = Movie13;
				_dialogBG = "R11";
				
				_subtitlesList.Add(430, new SubInfo(0.5f, 9f));
				_subtitlesList.Add(431, new SubInfo(9.5f, 16f));
				_subtitlesList.Add(432, new SubInfo(16.5f, 24f));
				_subtitlesList.Add(439, new SubInfo(24.5f, 29.5f));
				_subtitlesList.Add(440, new SubInfo(30f, 35f));
			}
		}
	}
	
	
	/// <summary>
	/// A fixed start and end time in seconds, set once through the constructor.
	/// </summary>
	public class SubInfo
	{
		private float 	_startSub;
		private float 	_endSub;
		
		public SubInfo(float startSub, float endSub)
		{
			_startSub = startSub;
			_endSub   = endSub;
		}
		
		public float Start {
			get {
				return _startSub;
			}
		}
		
		public float End {
			get {
				return _endSub;
			}
		}
	}
}
