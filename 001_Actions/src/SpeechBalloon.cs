/*
 * Shows a balloon that steps through the localized strings of one unit. Start loads the strings,
 * shows the first one and hides the text, hiding the balloon too when _hidden is set. Appear fades
 * in the balloon and then the text, and Disappear reverses that order, each raising one event
 * before and one after. NextStep fades the text out and either shows the next string or, after the
 * last one, runs Disappear. The coroutines need _textMesh, so they must run after Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpeechBalloon : MonoBehaviour
{
  public event Handler onAppearing;
  public event Handler onAppeared;
  public event Handler onDisappearing;
  public event Handler onDisappeared;

  private string[]   _strings;

  [SerializeField] protected int    _currentStringID    = 0;
  [SerializeField] protected string _unitID;
  [SerializeField] protected bool   _hidden             = true;
  [SerializeField] protected Color  _defaultTextColor   = Color.black;
  [SerializeField] protected float  _animationSpeed     = 0.5f;
  [SerializeField] protected float  _textChangeSpeed    = 0.5f;
  
  [HideInInspector]
  protected int    _nStrings; 
  protected TextMesh _textMesh;

  public Color defaultTextColor {
    get { return _defaultTextColor; }
    set { _defaultTextColor = value; }
  }

  public float animationSpeed {
    get { return _animationSpeed; }
    set { _animationSpeed = value; }
  }

  public float textChangeSpeed {
    get { return _textChangeSpeed; }
    set { _textChangeSpeed = value; }
  }

  public int nStrings
  {
    get
    {
      return _nStrings;
    }
  }

  /// <summary>
  /// Reads and writes the unit ID, not displayed text; the ID is only read in Start, so setting it
  /// later changes nothing shown.
  /// </summary>
  public string text
  {
    get
    {
      return _unitID;
    }
    set
    {
      _unitID = value;
    }
  }

  private void Start()
  {
    _textMesh = GetComponentInChildren<TextMesh>();

    _strings = Services.Localizator.GetUnit(_unitID);

    // _currentStringID must be a valid index into the unit's strings, or this throws.
    _textMesh.text = _strings[_currentStringID];
    _textMesh.renderer.material.color = _defaultTextColor;
    _textMesh.renderer.Hide();

    _nStrings = _strings.Length;
    if(_hidden)
    {
      renderer.Hide();
    }
  }


  public IEnumerator Appear()
  {
    // Fire is called on the event field directly, so behavior with no subscribers depends on that
    // extension.
    onAppearing.Fire(gameObject, EventArgs.Empty);
    yield return StartCoroutine(renderer.Appear(_animationSpeed));
    yield return StartCoroutine(_textMesh.renderer.Appear(_textChangeSpeed));
    onAppeared.Fire(gameObject, EventArgs.Empty);
  }

  public IEnumerator Disappear()
  {
    onDisappearing.Fire(gameObject, EventArgs.Empty);
    yield return StartCoroutine(_textMesh.renderer.Disappear(_textChangeSpeed));
    yield return StartCoroutine(renderer.Disappear(_animationSpeed));
    onDisappeared.Fire(gameObject, EventArgs.Empty);
  }

  public IEnumerator NextStep()
  {
    // The fade out and the following fade in each get half of _textChangeSpeed.
    yield return StartCoroutine(_textMesh.renderer.Disappear(_textChangeSpeed/2.0f));
    
	// With 3 strings, steps from index 0 and 1 show strings 1 and 2; the step at index 2 closes
	// the balloon instead.
	if(_currentStringID < _strings.Length - 1)
    {
      _textMesh.text = _strings[++_currentStringID];
      yield return StartCoroutine(_textMesh.renderer.Appear(_textChangeSpeed/2.0f));
    }
    else
    {
      yield return StartCoroutine(Disappear());
    }
  }

}
