/*
 * Shows a localized name hint above its object while the mouse is over it. Start builds the hint
 * from a prefab as a hidden child. The mouse handlers grow or shrink it with iTween, which passes
 * each value to HintEffectHandler on this object and, after shrinking, calls OnMouseExitHandler to
 * hide it.
 */
using UnityEngine;
using System;

public class ViewNameOnScene : MonoBehaviour
{
	[SerializeField]
	private GameObject HintPrefab;
	private exSpriteFont _hint;
	public StringID HintID = new StringID("tools", string.Empty);
	private void Start()
	{
		string ownerName = this.transform.name;
		// A hint left by an earlier Start is removed first so only one exists.
		Transform oldHint = this.transform.FindChild(ownerName+"_hintName");
		if(oldHint)
			Destroy(oldHint.gameObject);
		float hintOffset = 50f;
		GameObject newHint = Instantiate(HintPrefab) as GameObject;
		_hint = newHint.GetComponent<exSpriteFont>();
		_hint.text = Services.Localizator.GetString(HintID);
		_hint.gameObject.layer = 0;
		Transform hintTransform = newHint.transform;
		hintTransform.parent = this.transform;
		hintTransform.localPosition = new Vector3(0f,hintOffset,0f);
		Vector3 pos = hintTransform.position;
		// World z is set to -99 after the hint is placed 50 units above its owner.
		pos.z = -99f;
		hintTransform.position = pos;
		newHint.name = ownerName+"_hintName";
		newHint.active = false;
		
	}

	private void OnMouseEnter()
	{
		try {
			iTween.Stop(_hint.gameObject);
		} catch (Exception) {}
		_hint.gameObject.active = true;
		_hint.enabled = true;
		_hint.scale = Vector2.zero;
		iTween.ValueTo(_hint.gameObject, iTween.Hash(
			"time",0.25f,
			"from",0f,
			"to",1f,
			"onupdate","HintEffectHandler",
			"onupdatetarget",this.gameObject,
			"easetype",iTween.EaseType.spring));
    }
	

	private void OnMouseExit()
	{
		try {
			iTween.Stop(_hint.gameObject);
		} catch (Exception) {}
		// Shrinking starts from the current scale, so leaving during the grow does not jump.
		float currentScale = _hint.scale.x;
		iTween.ValueTo(_hint.gameObject, iTween.Hash(
			"time",0.1f,
			"from",currentScale,
			"to",0f,
			"onupdate","HintEffectHandler",
			"onupdatetarget",this.gameObject,
			"oncomplete","OnMouseExitHandler",
			"oncompletetarget",this.gameObject,
			"easetype",iTween.EaseType.spring));
	}

    private void HintEffectHandler( float value )
	{
		_hint.scale = new Vector2(value, value);
	}
	
	private void OnMouseExitHandler()
	{
		_hint.gameObject.active = false;
		_hint.enabled = false;
	}
}
