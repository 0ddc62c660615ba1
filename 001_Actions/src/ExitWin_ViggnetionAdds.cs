/*
 * Fades a Vignetting effect in when the object starts and out when Die runs. Each iTween update
 * writes the tweened value to intensity and a fifth of it to blur. Die destroys the children one
 * per frame, then fades out in a quarter second and destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Vignetting))]
public class ExitWin_ViggnetionAdds : MonoBehaviour 
{
	private Vignetting _vignett;
	
	public float ToValue = 5f;
	
	void Start()
	{
		_vignett = GetComponent<Vignetting>();

		ShowIn();
	}

	void ShowIn()
	{
		// With the default ToValue of 5, intensity rises from 0 to 5 and blur from 0 to 1 over
		// half a second.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ToValue, "time", 0.5f, "easetype", iTween.EaseType.linear, 
		"onupdate", (System.Action<object>)(newVal =>  { var intensity = (float)newVal; _vignett.intensity = intensity; _vignett.blur = intensity / 5; })));
	}
	
	System.Collections.IEnumerator Die()
	{
		while(transform.childCount > 0)
		{
			Destroy(transform.GetChild(0).gameObject);
			yield return new WaitForEndOfFrame();
		}
		// Stopping the fade-in first keeps two tweens from writing intensity at the same time.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", ToValue, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.linear, 
		"onupdate", (System.Action<object>)(newVal =>  { var intensity = (float)newVal; _vignett.intensity = intensity; _vignett.blur = intensity / 5; }),
		"oncomplete", (System.Action<object>)(x => Destroy(gameObject) ) ));
	}
}
