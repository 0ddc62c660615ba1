using UnityEngine;

/// <summary>
/// Plays a movie on this object's material, fitted and centred to the screen, and sends "Done" to
/// the PlayMaker FSM once it stops.
/// </summary>
public class PlayRenderVideo : MonoBehaviour {
	
	public MovieTexture movie;
	
	private Vector2 _movieRes	= Vector2.zero;
	private Vector2 _screenRes	= Vector2.zero;
	private Vector2 _playerRes	= Vector2.zero;
	private Vector2 _playerXY	= Vector2.zero;
	
	private void Start () {
		renderer.material.mainTexture = movie;
		movie.Play();
		
		// Movie resolution
		_movieRes.x = movie.width;
		_movieRes.y = movie.height;
	}
	
	void Update () {
		
		// "Done" is sent every frame while the movie is not playing, not just once.
		if(!movie.isPlaying) {
			var pmFsm = GetComponent<PlayMakerFSM>();
			pmFsm.Fsm.Event("Done");
		}
		
		var newScrW = Screen.width;
		var newScrH = Screen.height;

		// Refits only when the screen size changes; the first frame always refits since the stored
		// size starts at zero.
		if(_screenRes.x != newScrW || _screenRes.y != newScrH) {
			ReCalculate(newScrW, newScrH);
			
			// Reposition the movie
			Vector3 newPos = transform.localPosition;
			newPos.x = _playerXY.x;
			newPos.y = _playerXY.y;
			transform.localPosition = newPos;
		}
	}
	
	private void ReCalculate(float scrW, float scrH) {
		_screenRes.x = scrW;
		_screenRes.y = scrH;
		
		_playerXY = Vector2.zero;
		
		// the larger edge of the source image (rotated images flip to the inverse(h = w, w = h)) in aspect ratio
		float aspect;
		
		// The aspect is always 1 or more, the long edge over the short edge.
		if(_movieRes.x > _movieRes.y) {
			aspect = _movieRes.x / _movieRes.y;
		} else {
			aspect = _movieRes.y / _movieRes.x;
		}
		
		// Calculate the resolution
		if(_movieRes.x > _movieRes.y) {
			
			_playerRes.x = _screenRes.x;
			// E.g. a 1280x720 movie on 1024x768: aspect 1.78, player 1024x576, centred with y
			// offset 96.
			_playerRes.y = _screenRes.x / aspect;
			
			// Check that image also fits vertically, if not - fit by vertical resolution
			if(_playerRes.y > _screenRes.y) {
				_playerRes.y = _screenRes.y;
				// Too tall, so fit height instead: 1280x720 on 1920x800 gives 1422x800 and an x
				// offset of 249.
				_playerRes.x = aspect * _screenRes.y;
			}
		} else {
			
			_playerRes.x = _screenRes.y / aspect;
			_playerRes.y = _screenRes.y;
			
			// Check that image also fits horizontally, if not - fit by horizontal resolution
			if(_playerRes.x > _screenRes.x) {
				_playerRes.x = _screenRes.x;
				// A portrait movie is too wide at full height, so the width is fitted; height
				// scales by aspect.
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
	}
}
