/*
 * Replays one named animation at random intervals, each time choosing at random whether to play it
 * forward or backward at its original speed.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParticleAnimete : MonoBehaviour
{
	private float _speed;
	
	[SerializeField] private string _animationName = string.Empty;
	
	private bool _reversed = true;

	private void Start() 
	{
		// The speed is captured once, so negating it for reverse never compounds.
		_speed = animation[_animationName].speed;
		StartCoroutine("CheckAnimation");
	}

	private void PlayAnimation() 
	{
		var rnd = new System.Random((int)System.DateTime.Now.Ticks);
		
		_reversed = (rnd.Next(2) == 0);
		
		if (_reversed)
		{
			animation[_animationName].speed = -_speed;
			
			// A reversed play starts at the clip's end so negative speed runs it back to the
			// start.
			animation[_animationName].time = animation[_animationName].length;
	
			animation.Play(_animationName);
		}
		else 
		{
			animation[_animationName].speed = _speed;
			
			animation[_animationName].time = 0;
			
			animation.Play(_animationName);	
		}
		
		StartCoroutine("CheckAnimation");
	}

	private IEnumerator CheckAnimation ()
	{
		while (animation.isPlaying)
		{
			yield return null;	
		}
		
		var rnd = new System.Random((int)System.DateTime.Now.Ticks);
		
		// Next excludes the upper bound, so the wait is 6, 7 or 8 seconds.
		yield return new WaitForSeconds(rnd.Next(6, 9));
		
		PlayAnimation();
	}
}
