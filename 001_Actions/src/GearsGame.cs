using UnityEngine;
using HutongGames.PlayMaker;

public class GearsGame : MonoBehaviour
{
	// Use this for initialization
	
	
	void Start () {		
		
	}	
	// Update is called once per frame
	void Update () {		
	}
	/// <summary>
	/// Sets the global PlayMaker flag as soon as every gear sits at its needed key; it stays set
	/// after that.
	/// </summary>
	public void Check() {		
		Gear[] gears = GetComponentsInChildren<Gear>();	
		foreach (Gear gear  in gears){
			if(gear.key != gear.needKey) return;
		}
		Finish();
		return;
	}
	private void Finish() {
		FsmBool gameCompleted = FsmVariables.GlobalVariables.GetFsmBool("gate_game_completed");
		gameCompleted.Value = true;
	}
}
