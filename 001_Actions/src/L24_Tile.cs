/*
 * Path tile that previews the selected base's colour on hover, keeps that colour once painted, and
 * passes clicks to the controller; the controller decides which tiles are clickable by switching
 * their colliders.
 */
using UnityEngine;

public class L24_Tile : MonoBehaviour {
	public 	L24_Controller		controller;
	public 	exSprite			sprite;
	public	L24_Tile[]			linkTiles;
			Color				_onColor;
			Color				_initColor;
			
			public bool			isActive 	= false;
			public bool			isFree 		= true;
	
	void Start () {
		_initColor = Color.white;
	}
	
	void OnMouseEnter () {
		_onColor = controller.GetActiveBase().color;
		sprite.color = _onColor;
	}
	
	void OnMouseExit () {
		if (!isActive) {
			sprite.color = _initColor;
		}
	}
	
	void OnMouseDown () {
		controller.TileAction(this);
	}
}
