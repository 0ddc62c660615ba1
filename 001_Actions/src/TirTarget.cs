/*
 * Moves right at speed units per second and wraps back to its starting x once x reaches 800. A
 * click adds speed to the scene's TirGame score and destroys the target.
 */
using UnityEngine;

public class TirTarget : MonoBehaviour {
	//---Variables---
	public float original;
	public int speed = 100;

	#region Start and Update

	// Use this for initialization
	void Start () {
		original = transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		pos.x += speed * Time.deltaTime;
		
		if(pos.x >= 800){
			pos.x = original; 
		}
		transform.position = pos;
	}
	#endregion
	
	#region Methods
	
	void OnMouseDown(){
		TirGame game = FindObjectOfType(typeof(TirGame)) as TirGame;
		game.AddScore(speed);
		Destroy(gameObject);
	}
	#endregion
	
}
