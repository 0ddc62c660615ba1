/*
 * Holds a tile's slot index for L11_MgController. Start captures the starting slot and position
 * for Reset, and the winTransform position for SetPos. Check passes clear tiles at slot 4 or 5 and
 * other tiles at winPos.
 */
using UnityEngine;

public class L11_Tile : MonoBehaviour {
	
	public int pos;
	public bool isClear;
	public int winPos;
	
	public Transform winTransform;
	
	private Vector3 _winPosition;
	private Vector3 _initPos;
	private int _initPosIndex;

	// Use this for initialization
	void Start () {
		_winPosition = winTransform.position;
		_initPos = transform.position;
		_initPosIndex = pos;
	}
	
	public bool Check()
	{
		if(isClear)
		{
			return pos == 4 || pos == 5;
		}
		else
		{
			return pos == winPos;
		}
	}
	
	public void SetPos()
	{
		transform.position = _winPosition;
	}

	public void Reset()
	{
		transform.position = _initPos;
		pos = _initPosIndex;
	}
}
