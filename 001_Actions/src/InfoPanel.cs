/*
 * Slides a panel between two serialized local positions with one-second spring-eased tweens,
 * starting at the inward position; moving outward also starts a sound coroutine.
 */
using UnityEngine;

public class InfoPanel: MonoBehaviour
{
	private bool _isBringingOut	= false;
	private bool _mouseIsOver = false;
	
	private BoxCollider _boxCollider;

	[SerializeField] private Vector3 _inPos = Vector3.zero;
	[SerializeField] private Vector3 _outPos = Vector3.zero;

	private void Start()
	{
		// Snaps to _inPos with no tween, so the panel begins where BringIn would leave it.
		transform.localPosition = _inPos;
	}

	private void Update()
	{
	}

	public void BringIn()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _inPos			,
								"time", 1f				,
								"isLocal", true			,				
								"easetype", iTween.EaseType.spring,
								"oncompletetarget", gameObject)
					);
	}
	
	public void BringOut() {
		iTween.MoveTo(gameObject, iTween.Hash("position", _outPos				,
							"time", 1f						,
							"isLocal", true					,				
							"easetype", iTween.EaseType.spring,
							"oncompletetarget", gameObject)
		);
		
		StartCoroutine(PlaySound.PlayTestSound("menusnd_11"));
	}
	
	/// <summary>
	/// True brings the panel in; false sends it out and plays the sound.
	/// </summary>
	public void movePanel(bool show) {
		if (!show) {
			BringOut();
		} else {
			BringIn();
		}
	}
}
