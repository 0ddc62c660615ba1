/*
 * Drifts the object, one leg at a time, to random points within _distans of its starting x and y.
 * Start records the centre and bounds, GoGo picks a target and restarts Move, and Move
 * interpolates over _time seconds, pauses _sleep seconds and calls GoGo again. In scenes whose
 * name contains "HO", with _HOGdepend set, the object stays still.
 */
using System;
using System.Collections;
using UnityEngine;

public class Levitation : MonoBehaviour
{
    private Vector3 _constPos;
    private Vector3 _toPoint;
	private Vector2 _distanceX;
	private Vector2 _distanceY;
    [SerializeField]
    private bool _local;
    [SerializeField]
    private bool _HOGdepend;
	
	private bool _HOGlevel;
	
	[SerializeField] float _time = 2.0f;
    [SerializeField] float _distans = 10.0f;
    [SerializeField] float _sleep = 1.0f;
	
	MathExtension _move = new MathExtension();

	// Use this for initialization
	void Start () 
    {
		_HOGlevel = Application.loadedLevelName.Contains("HO");
        if(_HOGlevel && _HOGdepend)
        {
            _distans = 0;
            return;
        }
        _constPos = _local ? transform.localPosition : transform.position;
		_distanceX.x = _constPos.x - _distans;
        _distanceX.y = _constPos.x + _distans;

		_distanceY.x = _constPos.y - _distans;
        _distanceY.y = _constPos.y + _distans;

        GoGo();
	}

    void GoGo()
    {
        // StopCoroutine with a name only stops coroutines started with a string, which is why Move
        // is also started by name.
        StopCoroutine("Move");
        // A new generator, seeded from the clock ticks truncated to int, is made on each leg.
        System.Random rdm = new System.Random((int)DateTime.Now.Ticks);
		// Bounds are cast to int and Next excludes its upper bound, so a centre x of 100 with
		// _distans 10 gives targets from 90 to 109.
		_toPoint.x = rdm.Next((int)_distanceX.x, (int)_distanceX.y);
		_toPoint.y = rdm.Next((int)_distanceY.x, (int)_distanceY.y);
        _toPoint.z = _local ? transform.localPosition.z : transform.position.z;
        StartCoroutine("Move");
    }
	
	IEnumerator Move()
	{
		_move.Init((Vector2)(_local ? transform.localPosition : transform.position), _toPoint, _time);
		Vector2 newpos = Vector2.zero;

        // z is read once per leg and held, so only x and y move.
        float posZ = _local ? transform.localPosition.z : transform.position.z;
		while(_move.GetNewValue(ref newpos))
		{
            if (_local)
            {
                transform.localPosition = new Vector3(newpos.x, newpos.y, posZ);
            }
            else
            {
			    transform.position = new Vector3(newpos.x, newpos.y, posZ);
            }
			yield return null;
		}
		yield return new WaitForSeconds(_sleep);

		GoGo();
	}
}
