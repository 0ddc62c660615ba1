using UnityEngine;

public class L11_Tile : MonoBehaviour {
	
	public int pos;
	public bool isClear;
	public int winPos;
	
	public Transform winTransform;
	
	private Vector3 _pos;
	private Vector3 _initPos;
	private int _intPos;

	// Use this for initialization
	void Start () {
		_pos = winTransform.position;
		_initPos = transform.position;
		_intPos = pos;
	}
	
	/// <summary>
	/// A clear tile counts as placed on either shared position, 4 or 5; any other tile needs
	/// exactly winPos.
	/// </summary>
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
		transform.position = _pos;
	}

	public void Reset()
	{
		transform.position = _initPos;
		pos = _intPos;
	}
}
