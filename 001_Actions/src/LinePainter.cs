/*
 * Lets the player draw on two diary pages with the pencil tool and checks the drawing against
 * control points. Update records each mouse stroke as a list of world points from this object's
 * camera. OnPostRender draws the page backgrounds and strokes with immediate-mode GL, samples the
 * rendered pixels at the control points, sets a completion flag in the save profile once all are
 * black, and draws the hidden image mesh last.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinePainter : MonoBehaviour 
{
    [SerializeField]
    private Rect _leftPage = new Rect (-380f,-200f,300f,500f);
    [SerializeField]
    private Rect _rightPage = new Rect (-25f,-180f,280f,500f);

    [SerializeField]
    private bool _drawPageBackground = true;
    [SerializeField]
	private bool _printCurrentPoint = true;
    [SerializeField]
    private float _lineWidth = 10.0f;
    [SerializeField]
    private Color _lineColor = Color.black;
    [SerializeField]
    private Color _bgColor = Color.white;

    [SerializeField]
    private Mesh _hiddenImage;
    [SerializeField]
    private Material _hiddenImageMaterial;
    [SerializeField]
    private UnityEngine.Vector3 _hiddenImagePos = UnityEngine.Vector3.zero;
    [SerializeField]
    private Vector2[] _controlPoints;
    [SerializeField]
    private string _finishFlag = "diary_complete";
    /// <summary>
    /// One list per stroke, started on mouse-down and extended while the button is held.
    /// </summary>
    private List<List<Vector2>> _vertices = new List<List<Vector2>>();
    private bool _isComplete = false;
    private Material _lineMaterial;
	
	void CreateLineMaterial() 
	{
        if (!_lineMaterial) 
        {
		    // A material built from inline shader source, with alpha blending and no depth write
		    // or culling; it is created once and kept hidden and out of saved data.
		    _lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" +
			    "SubShader { Pass { " +
			    "    Blend SrcAlpha OneMinusSrcAlpha " +
			    "    ZWrite Off Cull Off Fog { Mode Off } " +
			    "    BindChannels {" +
			    "      Bind \"vertex\", vertex Bind \"color\", color }" +
			    "} } }");
	        _lineMaterial.hideFlags = HideFlags.HideAndDontSave;
	        _lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	// Use this for initialization
	void Start () 
    {
        CreateLineMaterial();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Drawing input is read only while the held tool is named "pencil_diary".
        if(Services.HUD.TabInventory.TakenTool == null || Services.HUD.TabInventory.TakenTool.name != "pencil_diary")
            return;

        Vector2 pos = camera.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0)) 
        {
            _vertices.Add(new List<Vector2>());
			if(this._printCurrentPoint)
				print(pos);
        }
        // A stroke held since before the pencil was taken has no list yet and draws nothing.
        else if (Input.GetMouseButton(0) && _vertices.Count > 0)
        {
            List<Vector2> lastList = _vertices[_vertices.Count - 1];
            // Skips a point already in this stroke, e.g. when the mouse hasn't moved since the
            // last frame.
            if (!lastList.Contains(pos))
            {
                lastList.Add(pos);
            }
        }
	}

	void OnPostRender()
	{
		_lineMaterial.SetPass(0);

        if( _drawPageBackground )
        {
		    GL.Color(_bgColor);
		    GL.Begin(GL.QUADS);
		    GL.Vertex3(_leftPage.x,_leftPage.y,0);
		    GL.Vertex3(_leftPage.x,_leftPage.y+_leftPage.height,0);
		    GL.Vertex3(_leftPage.x+_leftPage.width,_leftPage.y+_leftPage.height,0);
		    GL.Vertex3(_leftPage.x+_leftPage.width, _leftPage.y, 0);
		
		    GL.Vertex3(_rightPage.x, _rightPage.y, 0);
		    GL.Vertex3(_rightPage.x, _rightPage.y + _rightPage.height, 0);
		    GL.Vertex3(_rightPage.x + _rightPage.width, _rightPage.y + _rightPage.height, 0);
		    GL.Vertex3(_rightPage.x + _rightPage.width, _rightPage.y, 0);
		    GL.End();
        }

        GL.Color(_lineColor);
        GL.Begin(GL.QUADS);
		foreach (List<Vector2> list in _vertices) 
		{
			for (int i = 1; i < list.Count; i++)
			{
                // A segment is drawn only if both its ends lie in the same page, so strokes are
                // cut at the page edges and across the gap between the pages.
                if ((_leftPage.Contains(list[i-1]) && _leftPage.Contains(list[i]))
                 || (_rightPage.Contains(list[i-1]) && _rightPage.Contains(list[i])))
                {
                    // Each segment becomes four quads: a square of side _lineWidth at each end,
                    // and two bands joining opposite corners across both diagonals, so the stroke
                    // keeps its width whatever its direction.
                    float half = _lineWidth / 2;
                    Vector2 v1 = list[i - 1];
                    Vector2 v2 = list[i];
                    GL.Vertex3(v1.x - half, v1.y - half, 0f);
                    GL.Vertex3(v1.x - half, v1.y + half, 0f);
                    GL.Vertex3(v1.x + half, v1.y + half, 0f);
                    GL.Vertex3(v1.x + half, v1.y - half, 0f);

                    GL.Vertex3(v2.x - half, v2.y - half, 0f);
                    GL.Vertex3(v2.x - half, v2.y + half, 0f);
                    GL.Vertex3(v2.x + half, v2.y + half, 0f);
                    GL.Vertex3(v2.x + half, v2.y - half, 0f);

                    GL.Vertex3(v1.x - half, v1.y + half, 0f);
                    GL.Vertex3(v2.x - half, v2.y + half, 0f);
                    GL.Vertex3(v2.x + half, v2.y - half, 0f);
                    GL.Vertex3(v1.x + half, v1.y - half, 0f);

                    GL.Vertex3(v1.x + half, v1.y + half, 0f);
                    GL.Vertex3(v2.x + half, v2.y + half, 0f);
                    GL.Vertex3(v2.x - half, v2.y - half, 0f);
                    GL.Vertex3(v1.x - half, v1.y - half, 0f);
                }
            }
        }
        GL.End();

        Texture2D pixel = new Texture2D(1, 1);
        int pointIndex = 0;
        // Reads back the rendered colour under each control point and stops at the first that is
        // not black, so completion needs every point covered by lines rendered black, as the
        // default _lineColor is.
        for ( ; pointIndex < this._controlPoints.Length; pointIndex++)
        {
            Vector2 screenPoint = camera.WorldToScreenPoint(this._controlPoints[pointIndex]);
            pixel.ReadPixels(new Rect(screenPoint.x, screenPoint.y, 1, 1), 0, 0);
            Color color = pixel.GetPixel(0, 0);

            if (color != Color.black)
            {
                break;
            }
        }
        Destroy(pixel);
        // pointIndex reaches the array length only if every point was black, and with no control
        // points that holds on the first frame; the flag is stored only once.
        if (!_isComplete && pointIndex == _controlPoints.Length)
        {
			print("SPARTAAAA!!!");
            Services.SaveLoad.CurrentProfile.Hash[_finishFlag] = _isComplete = true;
        }
        // Drawn after the sampling, so the hidden image never affects the control-point check.
        _hiddenImageMaterial.SetPass(0);
        Graphics.DrawMeshNow(_hiddenImage, _hiddenImagePos, Quaternion.identity);
	}
}
