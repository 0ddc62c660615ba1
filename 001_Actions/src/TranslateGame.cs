/*
 * Checks the puzzle by comparing each TranslateTarget's code with its needCode. Any mismatch plays
 * the fail sound. Otherwise Finish plays the start sound and sends Global_MGSkip to the
 * promzone_move_car PlayMaker FSM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TranslateGame : MonoBehaviour {
	public string variable;
	public string levelName;
	public bool finished;
	
	public void Check() {
		TranslateTarget[] targets = FindObjectsOfType(typeof(TranslateTarget)) as TranslateTarget[];
		foreach(TranslateTarget target in targets) {
			if(target.code != target.needCode) {
				StartCoroutine(PlaySound.PlayTestSound("L07_mechfail"));
				return;
			}
		}
		Finish();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Finish () {
		// finished stops the completion from running twice, since Check is called after every drag
		// and every button press.
		if(!finished) {
			finished = true;
			StartCoroutine(PlaySound.PlayTestSound("L07_mechstart"));
			StartCoroutine(_Finish());
		}
	}
	
	IEnumerator _Finish() {
		PlayMakerFSM fsm = GameObject.Find("promzone_move_car").GetComponent<PlayMakerFSM>();
		fsm.SendEvent("Global_MGSkip");
		yield return null;
	}
	
	/// <summary>
	/// Moves every target to its solved position and snaps it into place.
	/// </summary>
	public void FinalState() {
		TranslateTarget[] targets = FindObjectsOfType(typeof(TranslateTarget)) as TranslateTarget[];
		foreach(TranslateTarget target in targets) {
			target.FinalState();
		}
	}
}
