/*
 * Shows a timed message box, one at a time: starting a box destroys any box already shown and sets
 * a static flag. A loop in the Start coroutine closes the box after five seconds, or on any key
 * press once more than two seconds have passed. Closing fades the text, then the box, and destroys
 * it. When BlockCursor is set before Start, a 1024 by 768 GUI-layer collider is added as a child.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MessageBox : MonoBehaviour
{
	/// <summary>
	/// Set when a box starts and cleared when the shown box is destroyed.
	/// </summary>
	public static bool isActive = false;
	
	private static MessageBox _instance;
	
	private bool _isAnnihilating = false;
	private bool _blockCursor = false;
	
  [SerializeField] private StringID   _textID;
  [SerializeField] private TextMesh   _textMesh;

	
	public StringID textID
	{
		get { return _textID;  }
		set { _textID = value; }
	}


  [SerializeField] protected bool    _hidden           = false;
  [SerializeField] protected Color   _defaultTextColor = Color.black;
  private float closeTime = 5.0f; 
  private float timer;

  public Color defaultTextColor {
    get { return _defaultTextColor; }
    set { _defaultTextColor = value; }
  }

  public bool IsAnnihilating
  {
    get
    {
      return _isAnnihilating;
    }
  }

	public bool BlockCursor
	{
		get { return _blockCursor; }
		set { _blockCursor = value; }
	}
	
  private IEnumerator Start()
  {
		if (_blockCursor) 
		{
			GameObject cursorBlocker = new GameObject("cursorBlocker");
		
			var bc = cursorBlocker.AddComponent<BoxCollider>();
		
			bc.size = new Vector3(1024,768,0);
			cursorBlocker.transform.parent = transform;
			cursorBlocker.transform.position = Vector3.forward*-50;
			cursorBlocker.layer = LayerMask.NameToLayer("GUI");
		}
	  
	  // The previous box is destroyed outright, without its fade.
	  if(_instance != null) {
		  Destroy(_instance.gameObject);
	  }
 
	  _textMesh.renderer.material.color = _defaultTextColor;
	  
	  isActive = true;
	  _instance = this;
	  
	  // Annihilate ends with Destroy, which stops this loop along with the object.
	  while(true) {

	    timer += Time.deltaTime;
	    if(timer > closeTime) {
	      yield return StartCoroutine(Annihilate());
	    }

	    if(Input.anyKeyDown && timer > 2)
	      yield return StartCoroutine(Annihilate());

	    yield return null;
	  }
  }

  public IEnumerator Annihilate()
  {
    _isAnnihilating = true;

    yield return StartCoroutine(_textMesh.renderer.Disappear(0.25f));
	yield return StartCoroutine(renderer.Disappear(0.25f));


 
    // Cleared before Destroy so that OnDestroy sees a null instance and clears isActive.
    _instance = null;

    Destroy(gameObject);
    _isAnnihilating = false;
  }
	
  private void OnDestroy()
  {
    // A box replaced by a newer one leaves the flag to that box.
    if(_instance == null || _instance == this)
      isActive = false;
  }

}
