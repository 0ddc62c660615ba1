using UnityEngine;
using Hats;

public class MoviePlayer : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	   
	}
}
