/*
 * Lets the player reveal one tile. A click turns the parent 180 degrees about y over 0.3 s and,
 * when the turn ends, hands the tile to the controller. The controller then either destroys the
 * tile or calls RotateBack, which turns it back to 0 and moves the shadow to the opposite z.
 */
using UnityEngine;

public class L16_Tile : MonoBehaviour {

	public L16_Controller controller;
	public int symbol;
	public GameObject destroyPrefab;
	
	private Renderer _select;
	private Renderer _shadow;
	
	private Vector3 shadowPos1 = new Vector3(0f,0f,2f);
	private Vector3 shadowPos2 = new Vector3(0f,0f,-2f);
	
	// Use this for initialization
	void Start () {
		// The select and shadow renderers are looked up as children of the parent, which is the
		// object that rotates.
		_select = transform.parent.FindChild("select").renderer;
		_select.enabled = false;
		_shadow =  transform.parent.FindChild("shadow").renderer;	
	}

	void OnMouseEnter() {
		_select.enabled = true;
	}

	void OnMouseExit() {
		_select.enabled = false;
	}

	void OnMouseDown() {
		StartCoroutine(PlaySound.PlayTestSound("S16_mosaic01"));
		UtilsMG.Block();
		_shadow.enabled = false;
		// Disabling the collider stops a second click on a tile that is turning or face up; the
		// controller turns the collider back on after a mismatch.
		collider.enabled = false;
		iTween.RotateTo(transform.parent.gameObject, 
			iTween.Hash("x", 0f, "y", 180f, "z", 0f, "islocal", true, 
				"easetype", iTween.EaseType.linear, "time", 0.3f, 
				"oncomplete", (System.Action<object>)((x) => {
					_shadow.enabled = true;
					_shadow.transform.localPosition = shadowPos2;
					controller.Check(this);
					UtilsMG.BlockOff();
			})));

	}
	
	public void RotateBack()
	{
		UtilsMG.Block();
		_shadow.enabled = false;
		iTween.RotateTo(transform.parent.gameObject, 
			iTween.Hash("x", 0f, "y", 0f, "z", 0f, "islocal", true, 
				"easetype", iTween.EaseType.linear, "time", 0.3f, 
				"oncomplete", (System.Action<object>)((x) => {
					_shadow.enabled = true;
					_shadow.transform.localPosition = shadowPos1;
					UtilsMG.BlockOff();
			})));
	}
	public void DestroyTile()
	{
		Destroy(transform.parent.gameObject);
		Instantiate(destroyPrefab, transform.position, new Quaternion(0f,0f,0f,0f));
	}
}
