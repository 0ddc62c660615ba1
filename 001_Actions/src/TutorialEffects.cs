/*
 * Animates screen effects for the tutorial on a LuminanceEdgeBlur assigned in the inspector and a
 * Vignetting on the same object. Start finds two PlayMaker FSMs by name, "FSM" and "AbortHandler",
 * and the Vignetting component. Each effect method tweens a number with iTween.ValueTo and writes
 * it into the effect on every update. When the tween completes, it sends "Done" to one FSM: the
 * ColdScreen methods report to _fsm, and the Vignetting methods report to _abortHandlerFsm. Start
 * must have run before any effect method, because the update and completion callbacks use the
 * references it sets.
 */
using UnityEngine;

/// <summary>
/// This comonent manage effects that will be on tutorial scene
/// </summary>
public class TutorialEffects : MonoBehaviour 
{
	[SerializeField] private LuminanceEdgeBlur _lumina;
	private PlayMakerFSM _fsm;
	private PlayMakerFSM _abortHandlerFsm;
	private Vignetting _vignett;

	// Use this for initialization
	void Start () 
	{
		PlayMakerFSM[] fsms = GetComponents<PlayMakerFSM>();

		foreach(PlayMakerFSM fsm in fsms)
		{
			// If several FSMs share a name, the last one found is kept.
			if(fsm.Fsm.Name == "FSM")
				_fsm = fsm;

			if(fsm.Fsm.Name == "AbortHandler")
				_abortHandlerFsm = fsm;
		}

		_vignett = GetComponent<Vignetting>();
	}

	private void ColdScreenIN()
	{
		// Ramps blur offset and radius from 0 to 20 over one second with cubic ease-in, so the
		// blur builds slowly and rises sharply at the end.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 20, "time", 1.0f, "easetype",
                                               iTween.EaseType.easeInCubic, 
		    									"onupdate", new System.Action<object>((newVal) => {
													// iTween passes the current value boxed as object,
													// so it is cast back to float.
													float value = (float)newVal;
													_lumina.offsetScale = value;
													_lumina.blurRadius = value;
												}),
                                                "oncomplete", new System.Action<object>((x)=> {                                                   
                                                    // Tells the main FSM the effect has finished so it
                                                    // can leave its waiting state.
                                                    _fsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}

	private void ColdScreenOUT()
	{
		// Reverses ColdScreenIN at a constant rate in half the time, from 20 back to 0.
		iTween.ValueTo(gameObject, iTween.Hash("from", 20, "to", 0, "time", 0.5f, "easetype",
                                               iTween.EaseType.linear, 
		    									"onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													_lumina.offsetScale = value;
													_lumina.blurRadius = value;
												}),
                                                "oncomplete", new System.Action<object>((x)=> {
                                                _fsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}

	private void VignettingIn_fsm1()
	{
		// Vignette ramp from 0 to 12 over half a second.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 12, "time", 0.5f, "easetype",
                                               iTween.EaseType.linear, 
		    									"onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													// Intensity stays 4 below chromatic aberration, so
													// it goes from -4 to 8 while aberration goes from 0
													// to 12.
													_vignett.intensity = value - 4;
													_vignett.chromaticAberration = value;
												}),
                                                "oncomplete", new System.Action<object>((x)=> {                                                
                                                    // Completion is reported to the abort handler FSM,
                                                    // not the main one.
                                                    _abortHandlerFsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}
		
	private void VignettingOut_fsm1()
	{
		// Fades back from 12 to 0 in half the time of VignettingIn_fsm1; intensity ends at -4, not
		// 0.
		iTween.ValueTo(gameObject, iTween.Hash("from", 12, "to", 0, "time", 0.25f, "easetype",
		                          		       iTween.EaseType.linear, 
		    								   "onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													_vignett.intensity = value - 4;
													_vignett.chromaticAberration = value;
												}),
                                               "oncomplete", new System.Action<object>((x)=> {                                
                                               		_abortHandlerFsm.Fsm.Event("Done");                                                   
                                                })
		    								   ));
	}

	/// <summary>
	/// This is identical to VignettingIn_fsm1 and also signals _abortHandlerFsm.
	/// </summary>
	private void VignettingIn()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 12, "time", 0.5f, "easetype",
                                               iTween.EaseType.linear, 
		    									"onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													_vignett.intensity = value - 4;
													_vignett.chromaticAberration = value;
												}),
                                                "oncomplete", new System.Action<object>((x)=> {                                                
                                                    _abortHandlerFsm.Fsm.Event("Done");                                                   
                                                })
		    									));
	}
		
	/// <summary>
	/// Uses the same values and completion target as VignettingOut_fsm1.
	/// </summary>
	private void VignettingOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 12, "to", 0, "time", 0.25f, "easetype",
		                          		       iTween.EaseType.linear, 
		    								   "onupdate", new System.Action<object>((newVal) => {
													float value = (float)newVal;
													_vignett.intensity = value - 4;
													_vignett.chromaticAberration = value;
												}),
                                               "oncomplete", new System.Action<object>((x)=> {                                
                                               		_abortHandlerFsm.Fsm.Event("Done");                                                   
                                                })
		    								   ));
	}
}
