/*
 * Flips at random among a list of renderer frames to fake mouth movement. Each step shows one
 * frame or, on a spare extra index, hides them all. The frame time is picked once per coroutine
 * run. StopAnim lets the loop exit at its next check, and StartAnim restarts it only when stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Lipsing : MonoBehaviour 
{
	public List<Renderer> frames;
	public float time = 0.2f;
	public float deltaTime = 0.1f;
	public bool play = true;
	
	private void Start()
	{
		Reset();
		
		// At least one frame is required.
		frames[0].enabled = true;
		
		StartCoroutine( Play() );
	}
	
	private IEnumerator Play()
	{
		Renderer shownFrame = frames[0];
		
		// For example, 0.2 ± 0.1 gives one random value from 0.1 to 0.3 s, used for every step of
		// this run.
		float frameTime = Random.Range( time - deltaTime, time + deltaTime );
		
		while( play )
		{
			// The integer Random.Range excludes its upper bound, so 3 frames give 0..3, and 3
			// means blank.
			int frameIndex = Random.Range( 0, frames.Count + 1 );
			
			if( frameIndex == frames.Count )
			{
				Reset();
				yield return new WaitForSeconds( frameTime );
				continue;
			}
			else
			{
				shownFrame.enabled = false;
				frames[ frameIndex ].enabled = true;
				
				shownFrame = frames[ frameIndex ];
				
				yield return new WaitForSeconds( frameTime );
			}
		}
	}
	
	private void Reset()
	{
		foreach( Renderer rend in frames )
		{
			rend.enabled = false;
		}
	}
	
	public void StopAnim()
	{
		play = false;
	}
	
	public void StartAnim()
	{
		if( play ) return;
		
		Reset();
		play = true;
		
		// A loop stopped but still in its wait would go on as well, so it is ended here.
		StopAllCoroutines();
		StartCoroutine( Play() );
	}
}
