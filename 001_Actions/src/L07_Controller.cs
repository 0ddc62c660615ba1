/*
 * Controls a fuse-swapping machine. A grabber moves between five vertical stops. On Take it slides
 * out, swaps the pair of fuses at its stop with the pair it holds, and slides back. The fuses list
 * is the live arrangement, compared index by index with wins, and when all six match
 * "Global_MGSkip" is sent. Each move calls UtilsMG.Block and calls BlockOff only when its tween
 * completes, with the pressed button hidden in between.
 */
using UnityEngine;
using System.Collections.Generic;

public class L07_Controller : MonoBehaviour {
	
	public GameObject grabber;
	public GameObject buttonUp, buttonDown, buttonCenter;
	public List<GameObject> fuses;
	public List<GameObject> wins;
	
	private int _currentPos = 0;
	
	private GameObject grabOb1 = null, grabOb2 = null;

	private bool isWin = true;
	
	/// <summary>
	/// Snapshot of the starting fuse order, restored by FullReset.
	/// </summary>
	GameObject[] _initFuses = new GameObject[6];
	private List<Vector3> _initPos;
	private Vector3 _initGrabPos;
	private List<Vector3> _initFusePos;
	
	void Start()
	{
		_initFuses[5] = fuses[5];
		_initFuses[4] = fuses[4];
		_initFuses[3] = fuses[3];
		_initFuses[2] = fuses[2];
		_initFuses[1] = fuses[1];
		_initFuses[0] = fuses[0];
		
		_initPos = new List<Vector3>(6);
		// Stores the wins positions in the order 5, 4, 3, 1, 2, 0. FinalState therefore moves
		// wins[0] to where wins[5] started and wins[3] to where wins[1] started.
		_initPos.Add(wins[5].transform.position);
		_initPos.Add(wins[4].transform.position);
		_initPos.Add(wins[3].transform.position);
		_initPos.Add(wins[1].transform.position);
		_initPos.Add(wins[2].transform.position);
		_initPos.Add(wins[0].transform.position);
		
		_initGrabPos = grabber.transform.position;
		
		_initFusePos = new List<Vector3>(6);
		foreach (GameObject fuse in wins) {
			_initFusePos.Add(fuse.transform.position);
		}
	}
	
	public void MoveUp()
	{
		_currentPos ++;
		if(_currentPos > 4)
			_currentPos = 4;


		MoveToPos (_currentPos, buttonUp);
	}
	
	public void MoveDown()
	{
		_currentPos --;
		if(_currentPos < 0)
			_currentPos = 0;

		MoveToPos (_currentPos, buttonDown);
	}
	
	
	private void MoveToPos(int pos, GameObject button)
	{
		button.renderer.enabled = false;
		UtilsMG.Block ();
		StartCoroutine (PlaySound.PlayTestSound ("S07_click01"));
		Vector3 position = grabber.transform.localPosition;
		
		float time = 0.5f;
		// Stop k sits at local y -260 + 160k: stop 0 is at -260 and stop 4 at 380.
		position.y = -260 + pos * 160;
		
		
		iTween.MoveTo(grabber, iTween.Hash("position", position, "islocal", true, "easetype", iTween.EaseType.linear, "time", time, "oncomplete", new System.Action<object>(delegate(object x) {
			UtilsMG.BlockOff();
			button.renderer.enabled = true;
		})));
	}
	
	public void Take()
	{
		buttonCenter.renderer.enabled = false;
		Vector3 position = grabber.transform.localPosition;
		
		float time = 0.75f;
		position.x = -128;
		
		UtilsMG.Block ();
		
		StartCoroutine (PlaySound.PlayTestSound ("S07_safety_latch01"));
		
		// Input stays blocked through the whole grab; BlockOff only runs in MoveBack's completion.
		iTween.MoveTo(grabber, iTween.Hash("position", position, "islocal", true, "easetype", iTween.EaseType.linear, "time", time, "oncomplete", new System.Action<object>(delegate(object x) {
			Grab();
			MoveBack();
		})));
		
	}
	
	private void Grab()
	{
		
		
		// Stop k reaches slots 4-k and 5-k: stop 0 takes slots 4 and 5, and stop 4 takes slots 0
		// and 1.
		if(fuses[4 - _currentPos] != null)
		{
			fuses[4 - _currentPos].transform.parent = grabber.transform;
		}
		
		if(fuses[5 - _currentPos] != null)
		{
			fuses[5 - _currentPos].transform.parent = grabber.transform;
		}
		
		// Fuses held before this grab are released where they are, keeping their world position.
		if(grabOb1 != null)
		{
			grabOb1.transform.parent = null;
		}
		
		if(grabOb2 != null)
		{
			grabOb2.transform.parent = null;
		}
		
		GameObject held1 = grabOb1;
		
		// Swaps the held pair with the slot pair; a slot becomes null if the grabber held nothing.
		grabOb1 = fuses[4 - _currentPos];
		fuses[4 - _currentPos] = held1;
		
		GameObject held2 = grabOb2;
		grabOb2 = fuses[5 - _currentPos];
		fuses[5 - _currentPos] = held2;
		
		// If the grabber was empty, the fuses just picked are written back for WinCheck only, so a
		// pick from an already-matching stop still counts as a match. The two assignments after
		// WinCheck restore the real swap result.
		if(fuses[4 - _currentPos] == null)
		{
			fuses[4 - _currentPos] = grabOb1;
		}
		
		if(fuses[5 - _currentPos] == null)
		{
			fuses[5 - _currentPos] = grabOb2;
		}
		
		WinCheck();
		if(isWin)
		{
			// On a win, the fuses at this stop are detached from the grabber so they do not ride
			// back with it.
			fuses[4 - _currentPos].transform.parent = null;
			fuses[5 - _currentPos].transform.parent = null;
		}
		
		fuses[4 - _currentPos] = held1;
		fuses[5 - _currentPos] = held2;
	}
	
	private void MoveBack()
	{
		StartCoroutine (PlaySound.PlayTestSound ("S07_electricity01"));
		// WinCheck may have hidden the fuses now held, so they are shown again unless the board is
		// solved.
		if(grabOb1 != null && !isWin)
		{
			grabOb1.renderer.enabled = true;
		}
		
		if(grabOb2 != null && !isWin)
		{
			grabOb2.renderer.enabled = true;
		}
		
		Vector3 position = grabber.transform.localPosition;
		
		position.x = 322;
		float time = 0.75f;
		
		iTween.MoveTo(grabber, iTween.Hash("position", position, "islocal", true, "easetype", iTween.EaseType.linear, "time", time, "oncomplete", new System.Action<object>(delegate(object x) {
			UtilsMG.BlockOff();
			buttonCenter.renderer.enabled = true;
		})));
	}
	
	private void WinCheck()
	{
		isWin = true;
		for(int i=0; i<6; i++)
		{
			// A matched fuse is hidden, an unmatched non-null fuse is shown, and null slots are
			// skipped.
			isWin = isWin && (fuses[i] == wins[i]);
			if(fuses[i] == wins[i])
			{
				fuses[i].renderer.enabled = false;
			}
			else if(fuses[i])
			{
				fuses[i].renderer.enabled = true;
			}
		}
		
		if(isWin)
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	public void FinalState()
	{
		for(int i = 0; i < 6; i ++)
		{
			wins[i].transform.position = _initPos[i];
			wins[i].renderer.enabled = false;
		}
	}

	public void FullReset()
	{
		_currentPos = 0;

		if(grabOb1)
			grabOb1.transform.parent = null;
		if(grabOb2)
			grabOb2.transform.parent = null;

		grabOb1 = null;
		grabOb2 = null;

		isWin = true;

		grabber.transform.position = _initGrabPos;
		for(int i = 0; i < 6; i ++)
		{
			wins[i].transform.position = _initFusePos[i];
			wins[i].renderer.enabled = true;
		}

		// A fresh list is built from the snapshot so that later swaps do not write into
		// _initFuses.
		List<GameObject> initFuses = new List<GameObject> ();
		initFuses.AddRange (_initFuses);
		fuses = initFuses;
	}
}
