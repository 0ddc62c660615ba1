/*
 * A clickable digit wheel that shows one digit object at a time. Clicks act only while the profile
 * flag L04_isCode is true, and otherwise show a HUD message. Each step records whether the shown
 * index equals winNum and asks the controller to recheck every wheel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Element : MonoBehaviour
{
	public L04Safe_Controller controller;
	public List<GameObject> digits;
	
	public int initNum = 1, winNum = 3;
	
	private int _currentNum = 0;
	
	private bool _done = false;
	
	void Start ()
	{
		foreach (GameObject digit in digits) {
			digit.renderer.enabled = false;
		}
		
		digits[initNum].renderer.enabled = true;
		_currentNum = initNum;
	}
	
	void OnMouseDown()
	{
		if(System.Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash["L04_isCode"]))
		{
			digits[_currentNum].renderer.enabled = false;
			// Wraps past the last digit: with 10 digits, index 9 goes back to 0.
			if(_currentNum + 1 < digits.Count)
			{
				_currentNum++;
			}
			else
			{
				_currentNum = 0;
			}
			
			digits[_currentNum].renderer.enabled = true;

			_done = _currentNum == winNum;
			
			controller.WinCheck();
			StartCoroutine(PlaySound.PlayTestSound("S04_knob01"));
		}
		else
		{
			Services.HUD.ShowMessageNew(534);
		}
	}
	
	void Update ()
	{
	}
	
	public bool Check()
	{
		return _done;
	}
}
