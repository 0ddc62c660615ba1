/*
 * A draggable wire plug. While dragged, the plug follows the pointer inside a fixed rectangle. On
 * release it snaps to the nearest free TranslateTargetSlot within 100 units, takes that slot's
 * code and asks TranslateGame to check the puzzle. Each frame AlignWire rotates and stretches the
 * wire sprite from source plus wireOffsetEnd to the plug.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TranslateTarget : MonoBehaviour {
	/// <summary>
	/// -1 means unplugged. AlignToNearest treats a slot as taken when another target holds its
	/// code.
	/// </summary>
	public int code = -1;
	public GameObject source;
	public GameObject wire;
	public ParticleEmitter smoke;
	public ParticleEmitter sparks;
	public int needCode;
	public Vector3 wireOffsetEnd;
	
	/// <summary>
	/// _deltaY holds the minimum and maximum y of the drag area, and _deltaX the minimum and
	/// maximum x.
	/// </summary>
	private Vector2 _deltaY = new Vector2(0,260);
	private Vector2 _deltaX = new Vector2(-1560, -1200);
	
	// Use this for initialization
	void Start () {
		if(GetComponent<Interactive>() == null)
			gameObject.AddComponent<Interactive>()._cursorIcon = CursorIcon.Hand;
	}
	
	// Update is called once per frame
	void Update () {
		AlignWire();
	}
	
	void OnMouseDown() {
		StartCoroutine(Drag());
	}
	
	IEnumerator Drag(){
		StartCoroutine(PlayTestSound("L07_wiretake"));
		// Polls each frame until the left button is released. While dragging, the plug sits at z
		// -30 and the wire at -35; a snap lowers them to -5 and -12.
		while(!Input.GetMouseButtonUp(0)){
			Vector3 mousePos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
			Vector3 plugPos = transform.position;
			plugPos.x = mousePos.x;
			plugPos.y = mousePos.y;
			plugPos.z = -30;
			
			if(plugPos.y < _deltaY.x) plugPos.y = _deltaY.x;
			if(plugPos.y > _deltaY.y) plugPos.y = _deltaY.y;
			if(plugPos.x < _deltaX.x) plugPos.x = _deltaX.x;
			if(plugPos.x > _deltaX.y) plugPos.x = _deltaX.y;
			transform.position = plugPos;
			wire.transform.position = new Vector3(wire.transform.position.x, wire.transform.position.y, -35);
			yield return null;
		}
		AlignToNearest();
		TranslateGame game = FindObjectOfType(typeof(TranslateGame)) as TranslateGame;
		game.Check();
	}
	
	void AlignToNearest() {
		TranslateTargetSlot[] slots = FindObjectsOfType(typeof(TranslateTargetSlot)) as TranslateTargetSlot[];
		ArrayList candidates = new ArrayList();
		candidates.AddRange(slots);
		TranslateTarget[] targets = FindObjectsOfType(typeof(TranslateTarget)) as TranslateTarget[];
		// Removes the slots whose code another target holds; the plug's own current slot stays a
		// candidate. ArrayList.Remove does nothing for an item already removed.
		foreach (TranslateTargetSlot slot in slots)
			foreach (TranslateTarget other in targets)
				if(slot.code == other.code && other.code != code)
					candidates.Remove(slot);
		slots = candidates.ToArray( typeof(TranslateTargetSlot) ) as TranslateTargetSlot[];
		// Example: with free slots at distances 40 and 120, the slot at 40 is found and, being
		// under 100, is taken. If the nearest were at 120, the plug would get code -1 and stay
		// where it was dropped.
		float minDistance = int.MaxValue;
		float distance;
		TranslateTargetSlot found = null;
		foreach (TranslateTargetSlot slot in slots){
			distance = Vector2.Distance( slot.transform.position, transform.position );
			if(distance < minDistance){
				minDistance = distance;
				found = slot;
			}
		}
		if(found!= null && minDistance < 100) {
			code = found.code;
			transform.position = new Vector3(found.transform.position.x, found.transform.position.y, -5);
			wire.transform.position = new Vector3(wire.transform.position.x, wire.transform.position.y, -12);
		}
		else{
			code = -1;
		}
		// Only codes above zero give feedback. The code matching the wire's name (red 3, green 20,
		// blue 9, white 12) runs smoke for 2 s, sparks for 0.75 s and the success sound; any other
		// code plays the wire-off sound.
		if(code>0) {
			
			switch(wire.name) {
				case "WireRed":
					if(code == 3) {
						StartCoroutine(EmitterActivate(2, smoke));
						StartCoroutine(EmitterActivate(.75f, sparks));
						StartCoroutine(PlaySound.PlayTestSound("L07_wireright"));
					}
					else {
						StartCoroutine(PlaySound.PlayTestSound("L07_wireoff"));
					}
					break;
				case "WireGreen":
					if(code == 20) {
						StartCoroutine(EmitterActivate(2, smoke));
						StartCoroutine(EmitterActivate(.75f, sparks));
						StartCoroutine(PlaySound.PlayTestSound("L07_wireright"));
					}
					else {
						StartCoroutine(PlaySound.PlayTestSound("L07_wireoff"));
					}
					break;
				case "WireBlue":
					if(code == 9) {
						StartCoroutine(EmitterActivate(2, smoke));
						StartCoroutine(EmitterActivate(.75f, sparks));
						StartCoroutine(PlaySound.PlayTestSound("L07_wireright"));
					}
					else {
						StartCoroutine(PlaySound.PlayTestSound("L07_wireoff"));
					}
					break;
				case "WireWhite":
					if(code == 12) {
						StartCoroutine(EmitterActivate(2, smoke));
						StartCoroutine(EmitterActivate(.75f, sparks));
						StartCoroutine(PlaySound.PlayTestSound("L07_wireright"));
					}
					else {
						StartCoroutine(PlaySound.PlayTestSound("L07_wireoff"));
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Emits for timeWait seconds and then stops.
	/// </summary>
	IEnumerator EmitterActivate(float timeWait, ParticleEmitter emitter) {
		emitter.emit = true;
		yield return new WaitForSeconds(timeWait);
		emitter.emit = false;
	} 
	
	void AlignWire() {
		exSprite sprite = wire.GetComponent<exSprite>();
		// The angle is atan2 of the vector from the wire start to the plug. The x scale is the
		// distance divided by the sprite width, so 300 units over a 100-wide sprite gives a scale
		// of 3.
		Vector2 end = transform.position - (source.transform.position + wireOffsetEnd);
		float distance = Vector2.Distance(transform.position, source.transform.position + wireOffsetEnd);
		
		float radians = Mathf.Atan2(end.y, end.x);
        sprite.gameObject.transform.eulerAngles = new Vector3(0, 0, radians * Mathf.Rad2Deg);
		sprite.scale = new Vector2(distance / sprite.width, 1);
	}
	
	/// <summary>
	/// Loads Sound/&lt;unit&gt;.ogg from the data folder through WWW and plays it through the audio
	/// service only once the clip is ready.
	/// </summary>
	public IEnumerator PlayTestSound(string unit) {
		string url = "file:///" + Application.dataPath + "/Sound/" + unit + ".ogg";
		var www = new WWW(url);
		yield return www;
		
		AudioClip clip = www.GetAudioClip(false);
		if (clip.isReadyToPlay)
			Services.AudioPlayer.PlaySound(clip);
	}
	
	public void FinalState() {
		Vector3 pos = transform.position;
		// Each wire colour has a fixed position offset from x -1400. AlignToNearest then snaps the
		// plug to a free slot within 100 units of it, or sets the code to -1.
		float x = -1400;
		switch(wire.name) {
			case "WireRed":
				pos.x = 18 + x;
				pos.y = 211;
				break;
			case "WireGreen":
				pos.x = 118 + x;
				pos.y = 61;
				break;
			case "WireBlue":
				pos.x = 69 + x;
				pos.y = 158;
				break;
			case "WireWhite":
				pos.x = -33 + x;
				pos.y = 99;
				break;
		}
		transform.position = pos;
		AlignToNearest();
	}
}
