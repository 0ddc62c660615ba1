/*
 * Adds up the score reported by targets. Once the total reaches 600, it sets the global PlayMaker
 * bool tir_game_completed and saves the current profile, and it does so again on every later hit.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class TirGame : MonoBehaviour {
	
	//---Variables---
	private int count;
	
	#region Start and Update
	void Start () {
	
	}

	void Update () {
	}
	#endregion

	#region Methods
	public void AddScore(int score) {
		count+=score;
		if(count>=600){
			Finish();
		}
		else{
			Debug.Log(count);
		}
	}

	void Finish () {
		FsmBool completed = FsmVariables.GlobalVariables.GetFsmBool("tir_game_completed");
		completed.Value = true;
		Services.SaveLoad.SaveCurrentProfile(false);
	}
	#endregion
}
