/*
 * Records the start local position and grid cell in Start so Reset can restore both.
 */
using UnityEngine;

public class L31_Tile : MonoBehaviour 
{
	public int row, col;
	public bool small;
	public bool down = true;
	
	private Vector3 _initPos;
	private int _initCol, _initRow;
	
	private void Start()
	{
		_initPos = transform.localPosition;
		
		_initRow = row;
		_initCol = col;
	}

	public void Reset()
	{
		transform.localPosition = _initPos;
		
		row = _initRow;
		col = _initCol;
	}
}
