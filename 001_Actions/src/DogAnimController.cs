/*
 * Plays named clips on the Animation component. Action, Yawn and WakeUp start at once; Active and
 * Sleep start only when no clip is playing, so they never cut others off.
 */
using UnityEngine;

public class DogAnimController : MonoBehaviour {
	
	private Animation _anim;

	void Start () 
	{
		_anim = GetComponent<Animation>();
	}
	
	public void Action()
	{
		_anim.Play("ActionAnim");
	}
	public void Yawn()
	{
		_anim.Play("YawnAnim");
	}
	public void WakeUp()
	{
		_anim.Play("WakeUpAnim");
	}
	public void Active()
	{
		if(!_anim.isPlaying)
		{
			_anim.Play("ActiveAnim");
		}
	}
	public void Sleep()
	{
		if(!_anim.isPlaying)
		{
			_anim.Play("SleepAnimation");
		}
	}
}
