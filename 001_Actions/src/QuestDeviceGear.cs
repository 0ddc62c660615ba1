/*
 * Drives one gear of a quest device. It rotates the gear in 40° steps, tints its ghost and
 * background sprites to show a finished state, and on finish sends "FadeOut" to the gear's own
 * PlayMaker FSM.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

public class QuestDeviceGear : MonoBehaviour {
	
	public GameObject toolGhost;

	[SerializeField]
	private exSprite _bgSprite;

	private exSprite _ghostSprite;
	
	private bool _isFinished = false;
	public bool isFinished { get { return _isFinished;}}
	
	/// <summary>
	/// Runs its body only once. Later calls end at once because _isFinished is already true.
	/// </summary>
	public IEnumerator FinishEffect()
	{
		if (!_isFinished)
		{
			_isFinished = true;
			_ghostSprite = toolGhost.GetComponent<exSprite>();
			
			SetFinished(true);
			
			// Short pause so the finished tint shows before the FSM gets "FadeOut".
			yield return new WaitForSeconds(0.1f);
			
			PlayMakerFSM fsm=gameObject.GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("FadeOut");
		}
	}
	
	public void SetFinished(bool isFinished)
	{
		// Fetched lazily, so this works even before FinishEffect has run.
		if (_ghostSprite == null)
		{
			_ghostSprite = toolGhost.GetComponent<exSprite>();
		}
		
		if (isFinished == true)
		{
			_ghostSprite.color = Color.white;
			// The background turns yellow when finished and white otherwise. The ghost stays white
			// either way.
			_bgSprite.color = Color.yellow;
			_isFinished = true;
		}
		else
		{
			_ghostSprite.color = Color.white;
			_bgSprite.color = Color.white;		
			_isFinished = false;
		}
	}

	public void MoveOnePosition()
	{
		float angleZ=transform.localEulerAngles.z;
		// Adds 40° to the current z angle. RotateTo then tweens the whole gear there over 0.9 s.
		angleZ += 40;
		// Uses the second child, or the first one when the second is the "bg" sprite, so the
		// background is never spun.
		GameObject spinningChild=transform.GetChild(1).gameObject;
		if (spinningChild.name=="bg") {
			spinningChild=transform.GetChild(0).gameObject;
		}
		// iTween RotateBy takes whole turns, so -0.11 is about -39.6°. This spins the child
		// against the gear's +40°.
		iTween.RotateBy(spinningChild,iTween.Hash("amount",new Vector3(0,0,-0.11f),"time",0.9f));
		iTween.RotateTo(gameObject,iTween.Hash("z",angleZ,"time",0.9f));
	}
	
	void OnMouseEnter()
	{
	}

	void OnMouseExit()
	{
	}


	void HandleEffect(Vector3 value)
	{
		// x sets the ghost's grey level and alpha together. y and z set the background's green and
		// blue, while red and alpha stay full.
		_ghostSprite.color = new Color(value.x, value.x, value.x, value.x);
		_bgSprite.color = new Color(1.0f, value.y, value.z, 1.0f);
	}
}
