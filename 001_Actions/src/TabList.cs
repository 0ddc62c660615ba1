using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lays out hidden-object labels in a grid of _nColumns per row, keyed by the label's string line
/// so they can be recoloured, struck out, swapped or removed later.
/// </summary>
public class TabList : MonoBehaviour {	
	[SerializeField]
	private Toggle _tabToggle;
	
	[SerializeField]
	private int _nMaxHiddenObjects = 15;
					
	[SerializeField]	
	private int _nColumns = 5;

	[SerializeField]
	private int _labelWidth = 110;

	[SerializeField]
	private int _labelHeight = 20;

	[SerializeField]
	private Vector2 _offset = Vector2.zero;
	
	[SerializeField]
	private GameObject _hiddenLabelEffectPrefab;
	
	[SerializeField]
	private GameObject _hoLabelPrefab;

	[SerializeField]
	private Color _disabledTextColor = new Color(.5f, .5f, .5f, 1f);

	[SerializeField]
	private GameObject _labelStrikePrefab;

	protected int _iColumns;
	protected int _iRows;
	
	protected List<string> _disabledLabelList = new List<string>();
	
	protected Dictionary<string, TextMesh> _labelMap = new Dictionary<string, TextMesh>();

	///<summary>
	///	Show or hide the tab according to the state of its toggle, and follow the toggle from then on
	///</summary>
	private void Start() {
		if(_tabToggle != null) {
			_tabToggle.onToggledOn += transform.Activate;
			_tabToggle.onToggledOff += transform.Deactivate;
			if(_tabToggle.state == Toggle.State.ToggledOn) {
				transform.Activate(gameObject, EventArgs.Empty);
			} else if(_tabToggle.state == Toggle.State.ToggledOff) {
				transform.Deactivate(gameObject, EventArgs.Empty);
			}
		}
	}

	///<summary>
	///	On level loaded
	///</summary>
	private void OnLevelWasLoaded() {
		// Labels survive scene loads; they are cleared only when the new level's name lacks "HO",
		// so moving between HO scenes keeps the list.
		if(!Application.loadedLevelName.Contains("HO")) {
			RemoveHiddenLabels();
		}
	}

	/// <summary>
	/// Restarts grid placement only; existing labels and the label map are kept.
	/// </summary>
	public void ResetLabels() { _iRows = _iColumns = 0; }
	
	#region HIDDEN OBJECT LABELS
	///<summary>
	///	Add a text label
	///</summary>
	///<param name="go">the instance</param>
	///<param name="e">the <c>TextLabel</c></param>
	public void AddTextLabel(GameObject go, HiddenObject.TextLabel e) {
		// New row
		if(_iColumns == _nColumns) {
			// Wraps before placing, so with 5 columns the sixth label goes to column 0 of row 1.
			_iColumns = 0;
			_iRows++;
		}

		// New label
		GameObject label = Instantiate(_hoLabelPrefab) as GameObject;
		label.transform.parent = transform;
		label.name = go.name + "_label";
		// A duplicate line key overwrites the map entry, and the earlier label object stays in the
		// scene untracked.
		_labelMap[e.id.line] = label.GetComponent<TextMesh>();
		_labelMap[e.id.line].text = Services.Localizator.GetString(e.id);
		
		// Set label position and color
		if(e.offset == Vector3.zero) {
			// Grid position, e.g. column 2, row 1 with width 110, height 20 and zero offset gives
			// (220, -20) from the tab; z sits one unit in front of the tab.
			_labelMap[e.id.line].transform.position = transform.position + new Vector3(_iColumns * _labelWidth + _offset.x, -(_iRows * _labelHeight - _offset.y), transform.localPosition.z - 1f);
		} else {
			_labelMap[e.id.line].transform.localPosition = e.offset;
		}

		Color textColor;
		
		// Disable the label if the user has found its hidden object
		if(e.disabled) {
			textColor = _disabledTextColor;
			GameObject strike = Instantiate(_labelStrikePrefab) as GameObject;
			// Stretches the strike prefab by text length plus 2, so a 6-character label adds 8 to
			// its x scale.
			strike.transform.localScale += Vector3.right * (_labelMap[e.id.line].text.Length + 2);
			// The strike is scaled before parenting, so the stretch is in its own units and it
			// then moves with the label.
			strike.transform.parent = _labelMap[e.id.line].transform;
			strike.transform.localPosition = new Vector3(0f, 5f, -1f);
		}
		// Or set it with the new color
		else {
			textColor = e.color;
		}

		_labelMap[e.id.line].GetComponent<Renderer>().material.color = textColor;
		_labelMap[e.id.line].gameObject.layer = LayerMask.NameToLayer("GUI");
		// New labels take the tab's current active state so a hidden tab does not show them.
		_labelMap[e.id.line].gameObject.active = gameObject.active;
		
		_iColumns++;
	}
	
	public void ChangeLabelColor(GameObject go, HiddenObject.TextLabel e) {
		if(_labelMap.ContainsKey(e.id.line)) {
			Color color = e.color;
			// Keeps the current alpha so a fade in progress is not undone by the colour change.
			color.a = _labelMap[e.id.line].GetComponent<Renderer>().material.color.a;
			_labelMap[e.id.line].GetComponent<Renderer>().material.color = color;
		}
	}
	
	public void DisableTextLabel(GameObject go, HiddenObject.TextLabel e) {
		if(_labelMap.ContainsKey(e.id.line)) {
			Color color = _disabledTextColor;
			color.a = _labelMap[e.id.line].GetComponent<Renderer>().material.color.a;
			_labelMap[e.id.line].GetComponent<Renderer>().material.color = color;

			// Update disabled elements list
			_disabledLabelList.Add(go.name);
			
			GameObject strike = Instantiate(_labelStrikePrefab) as GameObject;
			strike.transform.localScale += Vector3.right * (_labelMap[e.id.line].text.Length + 2);
			strike.transform.parent = _labelMap[e.id.line].transform;
			strike.transform.localPosition = new Vector3(0f, 5f, -1f);
		}
	}
	
	/// <summary>
	/// Coroutine; it does nothing if the label key is unknown, and the label is destroyed only
	/// after the full time has passed.
	/// </summary>
	public IEnumerator RemoveTextLabel(HiddenObject ho, float time, bool mustAnimate) {

		if(_labelMap.ContainsKey(ho.labelID.line)) {

			if(mustAnimate) {
				GameObject effect = Instantiate(_hiddenLabelEffectPrefab) as GameObject;
				effect.transform.parent = _labelMap[ho.labelID.line].transform;
				effect.transform.localPosition = new Vector3(0f, -10f, -10f);
				
				System.Random rnd = new System.Random((int)System.DateTime.Now.Ticks);
				// Next(0, 1) always returns 0, so delay is always 0 and the wait below is the full
				// time.
				float delay = rnd.Next(0, 1) / 2f;
				
				yield return new WaitForSeconds(delay);
				
				ParticleEmitter pe = effect.GetComponent<ParticleEmitter>();
				pe.emit = true;

				yield return new WaitForSeconds(time - delay);
				
				pe.emit = false;
			} else {
				yield return new WaitForSeconds(time);
			}
			
			Destroy(_labelMap[ho.labelID.line].gameObject);
			_labelMap.Remove(ho.labelID.line);
		}
	}
	
	/// <summary>
	/// Swaps oldHO's label for newHO's in place: the effect plays on oldHO, then a copy of oldHO's
	/// label at the same position is retitled for newHO and oldHO's label is destroyed.
	/// </summary>
	public IEnumerator ChangeTextLabel(HiddenObject oldHO, HiddenObject newHO, float time) {
		
		if(_labelMap.ContainsKey(oldHO.labelID.line)) {
			
			string oldLabelID, newLabelID;
			oldLabelID = oldHO.labelID.line;
			newLabelID = newHO.labelID.line;
			
			GameObject effect = Instantiate(_hiddenLabelEffectPrefab) as GameObject;
			effect.transform.parent = _labelMap[oldLabelID].transform;
			effect.transform.localPosition = new Vector3(0f, 5f, -10f);
			
			System.Random rnd = new System.Random((int)System.DateTime.Now.Ticks);
			float delay = rnd.Next(0, 1) / 2f;
			
			yield return new WaitForSeconds(delay);
			
			ParticleEmitter pe = effect.GetComponent<ParticleEmitter>();
			pe.emit = true;
			
			yield return new WaitForSeconds(time - delay);
			
			pe.emit = false;
			// Detaches the effect so destroying oldHO's label below does not take it along; the
			// effect is destroyed 3 seconds later.
			pe.transform.parent = null;
			
			// Cloning keeps oldHO's strike or effect children and material, and newHO's colour is
			// then reapplied through UpdateLabelColor.
			GameObject newLabelGO = Instantiate(_labelMap[oldLabelID].gameObject) as GameObject;
			newLabelGO.transform.parent = transform;
			newLabelGO.transform.localPosition = _labelMap[oldLabelID].transform.localPosition;
			newLabelGO.name = newLabelID + "_label";
			
			_labelMap[newLabelID] = newLabelGO.GetComponent<TextMesh>();
			_labelMap[newLabelID].text = Services.Localizator.GetString(newHO.labelID);
			
			Destroy(_labelMap[oldLabelID].gameObject);
			_labelMap.Remove(oldLabelID);
			
			newHO.UpdateLabelColor();
			
			yield return new WaitForSeconds(3f);
			
			Destroy(pe.gameObject);
			
		}
	}

	/// <summary>
	/// Hard-Resets the tab, clearing the hidden objects list and destroying the labels.
	/// </summary>
	public void Reset() {

		_disabledLabelList.Clear();
		// Destroys only labels still in the map; other children of the tab are left.
		foreach (KeyValuePair<string, TextMesh> label in _labelMap)
		{
			Destroy(label.Value.gameObject);
		}
		_labelMap.Clear();

		_iColumns = _iRows = 0;
		
	}

	/// <summary>
	/// Soft-Resets the tab, clearing the hidden objects list.
	/// </summary>
	public void SoftReset() {
		
		_disabledLabelList.Clear();
		_labelMap.Clear();
		_iColumns = _iRows = 0;

	}
	#endregion
	
	///<summary>
	///	Remove hidden objects labels
	///</summary>
	public void RemoveHiddenLabels() {		
		// Destroys every child first, including strikes, effects and untracked labels; Reset then
		// clears the map and grid.
		foreach(Transform child in transform) {
			Destroy(child.gameObject);
		}
		
		Reset();
	}
}
