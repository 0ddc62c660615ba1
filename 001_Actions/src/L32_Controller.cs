using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Eight crystals around a piston that turns in 45 degree steps; each press toggles three crystals
/// and all eight lit wins.
/// </summary>
public class L32_Controller : MonoBehaviour 
{
	public L32_Piston piston;
	public GameObject[] crystals;
	public L32_Button[] buttons;
	
	private int _pos = 0;
	private int[] _c;
	/// <summary>
	/// One flag per crystal; its length must match crystals and the eight rotation positions.
	/// </summary>
	private bool[] _states = new bool[8];
	
	private void Start()
	{
		// Both crystal sprites start fully transparent so that every crystal begins unlit.
		Color c = new Color( 1,1,1,0 );
		
		_c = new int[3];

		foreach( GameObject g in crystals )
		{
			g.GetComponent<exSprite>().color = c;
			g.transform.GetChild(0).GetComponent<exSprite>().color = c;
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

		// _pos wraps within 0..7, e.g. 7 plus 1 gives 0 and 0 minus 1 gives 7.
		_pos += ( dir ) ? 1 : -1;

		if( _pos == 8 ) _pos = 0;
		if( _pos == -1 ) _pos = 7;
		
		// Input stays blocked until the 0.5 s rotation ends, so presses cannot pile up mid-turn.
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
	
	private void MovePiston( GameObject ob, float x1, float y1 )
	{
		iTween.MoveTo( ob, iTween.Hash( "x", x1, "y", y1, "z", ob.transform.localPosition.z, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.3f ) );
	}
	
	private IEnumerator EnterAction()
	{
		UtilsMG.Block();
		
		yield return new WaitForSeconds( 0.5f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_piston03" ) );
		
		// Crystals two steps either side of the piston position, wrapped into 0..7; for _pos 1
		// this gives 7, 1, 3.
		_c[1] = _pos;
		_c[0] = _pos-2;
		if( _c[0] == -1 ) _c[0] = 7;
		if( _c[0] == -2 ) _c[0] = 6;
		_c[2] = _pos+2;
		if( _c[2] == 8 ) _c[2] = 0;
		if( _c[2] == 9 ) _c[2] = 1;
		if( _c[2] == 10 ) _c[2] = 2;

		// Pistons extend outward, and are pulled back to the positions further down after the
		// crystals toggle.
		MovePiston( piston.pist[0], -301, -110 );
		MovePiston( piston.pist[1], 1, 197 );
		MovePiston( piston.pist[2], 296, -110 );
		
		yield return new WaitForSeconds( 0.75f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_piston03" ) );
		
		CrystalBurn( _c[0] );
		CrystalBurn( _c[1] );
		CrystalBurn( _c[2] );
		
		yield return new WaitForSeconds( 0.75f );
		
		StartCoroutine( PlaySound.PlayTestSound( "S32_cristall01" ) );
		
		MovePiston( piston.pist[0], -281, -110 );
		MovePiston( piston.pist[1], 1, 177 );
		MovePiston( piston.pist[2], 276, -110 );
		
		yield return new WaitForSeconds( 0.75f );
		UtilsMG.BlockOff();
		WinCheck();
	}
	
	/// <summary>
	/// Toggles one crystal: fades it in when unlit and out when lit, then flips its flag.
	/// </summary>
	private void CrystalBurn( int num )
	{
		
		if( !_states[num] ) 
			StartCoroutine( UnityEngineExtensions.FadeTo( crystals[num], 1, 0.5f, 0, true, true ) );
		else
		    StartCoroutine( UnityEngineExtensions.FadeTo( crystals[num], 0, 0.5f, 1, true, true ) );
		
		_states[num] = !_states[num];
	}
	
	private void WinCheck()
	{
		bool win = true;
		
		foreach( bool val in _states )
			win = win && val;
		
		if( win )
		{
			PlayMakerFSM _StateMachine = GetComponent<PlayMakerFSM>();
			_StateMachine.Fsm.Event("Global_MGSkip");
			return;
		}
	}
	
	public void FinalState()
	{
		foreach( GameObject g in crystals )
			StartCoroutine( UnityEngineExtensions.FadeTo( g, 1, 1.5f, -1, true, true ) );
		for( int i = 0; i < _states.Length; i++ )
			_states[i] = true;
	}
	
	public void FullReset()
	{
		_pos = 0;
		// The piston turns back to no rotation.
		piston.transform.rotation = Quaternion.identity;
		_states = new bool[8];
		// Start is called again to make all crystals transparent once more.
		Start();
	}
}
