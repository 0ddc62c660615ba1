/*
 * Fades a task panel and its child TextMesh in and out by driving the alpha of both materials.
 * Awake sets up two MathExtension ramps: the show ramp goes from 0 to 1 over _blendTime, and the
 * hide ramp from 1 to 0 over 0.1 seconds. Awake also clears the text. SetText fills in the text,
 * and StartShow runs Show. Hide fades the panel out and then destroys the game object. Both
 * coroutines step m_alfaValue through GetNewValue until it returns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Show task.
/// </summary>
public class ShowTask : MonoBehaviour 
{
	/// <summary>
	/// Only x is used as the alpha.
	/// </summary>
	private Vector2 m_alfaValue;	   // for alfa blending

    [SerializeField] private float _blendTime = 1.0f;

	private MathExtension _show = new MathExtension();
	private MathExtension _hide = new MathExtension();

	public float bT;

	private TextMesh _textMesh;

	void Awake()
	{
		// Exposes the configured blend time as a public field.
		bT = _blendTime;
		// init math extensions
		_show.Init(new Vector2(0,0), new Vector2(1,0), _blendTime);
		_hide.Init(new Vector2(1,0), new Vector2(0,0), 0.1f);

		_textMesh = GetComponentInChildren<TextMesh>();  

		_textMesh.text = string.Empty;
		
		// Puts the TextMesh found among the children directly under this object.
		_textMesh.transform.parent = this.transform;
	}

    /// <summary>
    /// Sets the text.
    /// </summary>
    /// <param name="_text">_text.</param>
    /// <param name="posx">Posx.</param>
    /// <param name="posy">Posy.</param>
    public void SetText(string _text, float posx, float posy)
	{
		if(_textMesh == null)
			return;

        _textMesh.text = _text;
	}

    public void StartShow()
    {
        // Starting the coroutine by name lets StopCoroutine("Show") stop it.
        StartCoroutine("Show");
    }

    public IEnumerator Show()
    {
        // The text takes this renderer's starting RGB, not its own.
        Color startColor = this.renderer.material.color;
        
        while(_show.GetNewValue(ref m_alfaValue))
        {
            float alpha = m_alfaValue.x;
            _textMesh.renderer.material.color = new Vector4(startColor.r, startColor.g, startColor.b, alpha);
            this.renderer.material.color = new Vector4(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, alpha);
		    yield return null;
        }
        
        // After the ramp ends, both alphas are set to exactly 1 in case the last step fell short.
        _textMesh.renderer.material.color = new Vector4(startColor.r, startColor.g, startColor.b, 1);
        this.renderer.material.color = new Vector4(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, 1);
    }

    public IEnumerator Hide()
    {
        // this != null uses Unity's overloaded comparison, so the fade stops if the component was
        // destroyed during it.
        while(_hide.GetNewValue(ref m_alfaValue) && this != null)
        {
            this.renderer.material.color = new Vector4(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, m_alfaValue.x);
            // Reads this renderer's color after the update above, so the text gets the same RGB
            // and alpha.
            _textMesh.renderer.material.color = new Vector4(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, m_alfaValue.x);
		    yield return null;
        }
        if(this != null)
            DestroyObject(this.gameObject);
    }
}
