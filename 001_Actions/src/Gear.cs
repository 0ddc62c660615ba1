/*
 * Turns one gear of a puzzle in fixed steps and keeps its position index, key, in the save
 * profile. A left click on a gear that has both linked gears turns it and its connected gear
 * forward and its inversed gear back, and a right click does the reverse. The parent GearsGame
 * then compares all keys, and this gear ignores clicks for 1.2 seconds.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections;
using System;

public class Gear : MonoBehaviour
{
	
	public int key = 0;
	public int needKey = 0;
	public GameObject connectedGear;
	public GameObject inversedGear;
	
	private int step;	
	private bool locked = false;
	
	
	// Use this for initialization
	void Start () {		
		// Integer degrees per step, e.g. 6 children give 60; Restore needs this value, and a gear
		// with no children throws here.
		step = 360 / transform.childCount;
		Restore();
	}
	// Update is called once per frame
	void Update () {
		if((connectedGear != null) && (inversedGear != null))
			if(locked==false) {
			if ((Input.GetMouseButtonDown(0))&&(HitTest()))
			{
				Rotate();
				connectedGear.GetComponent<Gear>().Rotate();
				inversedGear.GetComponent<Gear>().RotateBackward();			
				Check();
				StartCoroutine(Lock());
			}
			else if ((Input.GetMouseButtonDown(1))&&(HitTest()))
			{
				RotateBackward();
				connectedGear.GetComponent<Gear>().RotateBackward();
				inversedGear.GetComponent<Gear>().Rotate();				
				Check();
				StartCoroutine(Lock());
			}
		}
	}
	private IEnumerator Lock()
	{
		locked = true;
		yield return new WaitForSeconds(1.2f);
		locked = false;
	}
	private void UpdateKey(int i) {
		key+=i;
		// Keeps key in 0..childCount-1: with 6 children, 0 - 1 becomes 5 and 5 + 1 becomes 0.
		if(key<0) key +=transform.childCount;
		key=key%(transform.childCount);
	}
	private void Check() {	
		transform.parent.gameObject.GetComponent<GearsGame>().Check();
	}
	private bool HitTest() {	
		Vector3 rayStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		rayStart.z = -100;
		RaycastHit hit;
		// True only if the first collider on a ray cast along +z from the click point is this
		// gear's own.
		if((Physics.Raycast(rayStart, new Vector3(0,0,200), out hit))&&(hit.collider.gameObject == gameObject))
			return true;
		return false;
	}
	
	public void Rotate() {
		UpdateKey(1);
		Store();
		
		iTween.RotateAdd(gameObject, iTween.Hash(
			"z", step,
			"time", 1.0f,
			"easetype", iTween.EaseType.easeInCubic));
		
		
	}
	
	public void RotateBackward() {
		UpdateKey(-1);
		Store();
		
		iTween.RotateAdd(gameObject, iTween.Hash(
			"z", -step,
			"time", 1.0f,
			"easetype", iTween.EaseType.easeInCubic));		
	}
	
	private void Store() {
		string saveKey = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".GearGame";
		 Services.SaveLoad.CurrentProfile.Hash[saveKey] = key.ToString();		
	}
	private void Restore() {
				
		string saveKey = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".GearGame";
		 String savedKey = (String)Services.SaveLoad.CurrentProfile.Hash[saveKey];
		if(savedKey != null) {
			key = int.Parse(savedKey);
			// Snaps to the saved angle without a tween: key 2 at step 60 gives 120 degrees about
			// z.
			transform.localEulerAngles = Vector3.forward*step*key;
		}
		
		
	}
}
