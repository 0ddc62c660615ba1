/*
 * On click, shows downState and disables the collider for half a second, then calls
 * TranslateGame.Check and restores both, so clicks during the wait are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TranslateCheckButton : MonoBehaviour {
	public GameObject downState;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() {
		StartCoroutine("OnButtonDown");
	}
	
	IEnumerator OnButtonDown() {
		downState.active = true;
		collider.enabled = false;
		yield return new WaitForSeconds(0.5f);
		TranslateGame game = FindObjectOfType(typeof(TranslateGame)) as TranslateGame;
		game.Check();
		downState.active = false;
		collider.enabled = true;
	}
}
