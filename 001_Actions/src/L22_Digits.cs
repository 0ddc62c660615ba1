/*
 * Shows one digit renderer per number, plus renderer 10, which stays on. SetNumber hides the old
 * digit and shows the new one, so num must index the array.
 */
using UnityEngine;

public class L22_Digits : MonoBehaviour {
	
	public int number;
	public Renderer[] digits;
	
	// Use this for initialization
	void Start () {
		foreach (Renderer digit in digits)
			digit.enabled = false;
		digits[10].enabled = true;
		digits[number].enabled = true;
	}
	
	public void SetNumber(int num) {
		digits[number].renderer.enabled = false;
		digits[num].renderer.enabled = true;
		number = num;
	}
	

}
