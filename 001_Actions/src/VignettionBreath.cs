/*
 * Pulses the chromatic aberration of the Vignetting on this object under control of its PlayMaker
 * FSM. BreathIn raises the aberration from 7 to 12 over one second, and BreathOut lowers it back
 * over half a second. Each sends "Done" to the FSM when its tween finishes. Die stops any running
 * tween and fades aberration, intensity and blur down over half a second.
 */
using UnityEngine;

/// <summary>
/// This component manage lens animation when player reach a spark
/// </summary>
public class VignettionBreath : MonoBehaviour 
{
	private Vignetting _vignett;
	private PlayMakerFSM _fsm;

	private void Start () 
	{
		_vignett = GetComponent<Vignetting>();
		// Takes the first PlayMakerFSM on the object, which receives every "Done" event.
		_fsm = GetComponent<PlayMakerFSM>();	
	}

	private void BreathIn()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 7, "to", 12, "time", 1, "easetype",
                                               iTween.EaseType.linear, 
		    									"onupdate", new System.Action<object>((newVal) => {
													_vignett.chromaticAberration = (float)newVal;							 	
												}),
                                                "oncomplete", new System.Action<object>((x)=> {                                                
                                                    _fsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}

	private void BreathOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 12, "to", 7, "time", 0.5f, "easetype",
		                          		       iTween.EaseType.linear, 
		    								   "onupdate", new System.Action<object>((newVal) => {							   
													_vignett.chromaticAberration = (float)newVal;							
												}),
                                               "oncomplete", new System.Action<object>((x)=> {                                
                                               		_fsm.Fsm.Event("Done");                                                   
                                                })
		    								   ));
	}

	private void Die()
	{
		// Cancels every iTween running on this object, so an unfinished breath tween stops writing
		// the aberration and does not send its own "Done".
		iTween.Stop(gameObject);
		
		// Starts from 8 rather than the current value, so the aberration jumps to 8 before fading.
		iTween.ValueTo(gameObject, iTween.Hash("from", 8, "to", 0, "time", 0.5f, "easetype",
                                               iTween.EaseType.linear, 
		    									"onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													_vignett.chromaticAberration = value;
													_vignett.intensity = value;
													// Blur runs 2 below the other values, from 6 down to
													// -2.
													_vignett.blur = value - 2;
												}),
                                                "oncomplete", new System.Action<object>((x)=> {                                                
                                                    // Tells the FSM the fade-out has finished.
                                                    _fsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}
}
