using UnityEngine;

public class TranslateTargetSlot : MonoBehaviour {
	/// <summary>
	/// Compared with TranslateTarget.code and needCode to tell which slot a plug is in.
	/// </summary>
	public int code;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
