/*
 * Runs a puzzle with a rotating piston and eight crystals. MoveButton turns the piston 45 degrees
 * per press and keeps _pos in 0..7 with wraparound. EnterButton runs EnterAction, which extends
 * three arms and toggles the crystals at _pos-2, _pos and _pos+2, wrapped into 0..7, then retracts
 * the arms. Input is blocked through UtilsMG during each animation. When all eight flags are true,
 * Global_MGSkip is sent to its PlayMakerFSM.
 */
using UnityEngine;
using System;
using System.Collections;

public class L32_Controller : MonoBehaviour 
{
	public L32_Piston piston;
	public GameObject[] crystals;
	public L32_Button[] buttons;
	
	private int _pos = 0;
	private int[] _hitCrystals;
	/// <summary>
	/// There is one lit flag per crystal index 0..7, so crystals needs at least eight entries.
	/// </summary>
	private bool[] _states = new bool[8];
	
	private void Start()
	{
		Color transparent = new Color( 1,1,1,0 );
		
		_hitCrystals = new int[3];

		foreach( GameObject crystal in crystals )
		{
			// Each crystal sprite and its first child start with alpha 0.
			crystal.GetComponent<exSprite>().color = transparent;
			crystal.transform.GetChild(0).GetComponent<exSprite>().color = transparent;
		}
	}
	
	public void MoveButton( bool dir )
	{
		StartCoroutine( PlaySound.PlayTestSound( "S32_piston02" ) );
		UtilsMG.Block();
		
		if( dir ) 
			buttons[0].Push( true );
		else
			buttons[1].Push( true );

		// Left adds 1 with a z turn of -45, and Right subtracts 1 with +45. For example, _pos 7
		// plus Left gives 8, which wraps to 0.
		_pos += ( dir ) ? 1 : -1;

		if( _pos == 8 ) _pos = 0;
		if( _pos == -1 ) _pos = 7;
		
		iTween.RotateAdd( piston.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", ( dir ) ? -45f : 45f, "easetype", iTween.EaseType.linear, "time", 0.5f,
		  "oncomplete", (Action<System.Object>)delegate( System.Object x ){ 
			if( dir )
				buttons[0].Push( false );
			else
				buttons[1].Push( false );

				UtilsMG.BlockOff();
		
		} ) );
	}
	
	public void EnterButton()
	{
		StartCoroutine( PlaySound.PlayTestSound( "S32_but01" ) );
		
		StartCoroutine( EnterAction() );
	}
	
	private void MovePiston( GameObject arm, float x, float y )
	{
		iTween.MoveTo( arm, iTween.Hash( "x", x, "y", y, "z", arm.transform.localPosition.z, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.3f ) );
	}
	
	private IEnumerator EnterAction()
	{
		UtilsMG.Block();
		
		yield return new WaitForSeconds( 0.5f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_piston03" ) );
		
		// This wraps each index by hand. For example, _pos 1 gives 7, 1 and 3, and _pos 7 gives 5,
		// 7 and 1.
		_hitCrystals[1] = _pos;
		_hitCrystals[0] = _pos-2;
		if( _hitCrystals[0] == -1 ) _hitCrystals[0] = 7;
		if( _hitCrystals[0] == -2 ) _hitCrystals[0] = 6;
		_hitCrystals[2] = _pos+2;
		if( _hitCrystals[2] == 8 ) _hitCrystals[2] = 0;
		if( _hitCrystals[2] == 9 ) _hitCrystals[2] = 1;
		if( _hitCrystals[2] == 10 ) _hitCrystals[2] = 2;

		// The arms move out here and back 20 px at the second set of moves. Each move tweens for
		// 0.3 s inside a 0.75 s wait.
		MovePiston( piston.pist[0], -301, -110 );
		MovePiston( piston.pist[1], 1, 197 );
		MovePiston( piston.pist[2], 296, -110 );
		
		yield return new WaitForSeconds( 0.75f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_piston03" ) );
		
		// Toggling means a hit on a lit crystal turns it off. For example, from all off at _pos 0,
		// crystals 6, 0 and 2 light.
		CrystalBurn( _hitCrystals[0] );
		CrystalBurn( _hitCrystals[1] );
		CrystalBurn( _hitCrystals[2] );
		
		yield return new WaitForSeconds( 0.75f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_cristall01" ) );
		
		MovePiston( piston.pist[0], -281, -110 );
		MovePiston( piston.pist[1], 1, 177 );
		MovePiston( piston.pist[2], 276, -110 );
		
		yield return new WaitForSeconds( 0.75f );
		UtilsMG.BlockOff();
		WinCheck();
	}
	
	private void CrystalBurn( int index )
	{
		
		// The fade is chosen by the current flag, and the flag flips at once, before the fade
		// ends.
		if( !_states[index] ) 
			StartCoroutine( UnityEngineExtensions.FadeTo( crystals[index], 1, 0.5f, 0, true, true ) );
		else
		    StartCoroutine( UnityEngineExtensions.FadeTo( crystals[index], 0, 0.5f, 1, true, true ) );
		
		_states[index] = !_states[index];
	}
	
	private void WinCheck()
	{
		bool win = true;
		
		foreach( bool val in _states )
			win = win && val;
		
		if( win )
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
			return;
		}
	}
	
	/// <summary>
	/// Fades every crystal up and marks all flags true, without moving the piston.
	/// </summary>
	public void FinalState()
	{
		foreach( GameObject crystal in crystals )
			StartCoroutine( UnityEngineExtensions.FadeTo( crystal, 1, 1.5f, -1, true, true ) );
		for( int i = 0; i < _states.Length; i++ )
			_states[i] = true;
	}
	
	public void FullReset()
	{
		_pos = 0;
		// The piston turns back to no rotation.
		piston.transform.rotation = Quaternion.identity;
		// Start is rerun to rebuild the hit array and make the crystals transparent again.
		_states = new bool[8];
		Start();
	}
}
