/*
 * Shows one frame of a texture atlas on a mesh by swapping the mesh UVs. Awake converts each
 * _frames rectangle (x, y, width in z, height in w) into four UV corners through the
 * ISpriteFactory service. The frame property then applies the chosen set of corners.
 */
using UnityEngine;

/// <summary>
/// Sprite sheet
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SpriteSheet : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means Awake applies no frame.
    /// </summary>
    [SerializeField] int _defaultFrame = -1;
    ISpriteFactory _spriteFactory;
    [HideInInspector] Vector2[][] _uvs;
    [HideInInspector] Mesh _mesh;
    int _frame = 0;

    [SerializeField] Vector4[] _frames;

    public int frame {
        get { return _frame; }
        // _frame is stored even when SetFrame ignores the index.
        set { SetFrame(value); _frame = value; }
    }

    public int nFrames {
        get { return _frames != null ? _frames.Length : 0; }
    }

    //---Methods---
    void Awake() {
        _spriteFactory = Locator.GetService<ISpriteFactory>();

        _mesh = GetComponent<MeshFilter>().mesh;		// get mesh
        _uvs = new Vector2[_frames.Length][];			// init _Uv's

        Material material = GetComponent<MeshRenderer>().sharedMaterial;	// get material
        if (material == null) {
            return;
        }

        Texture texture = material.mainTexture;			// get texture
        // init _Uv's
        for (int i = 0; i < _frames.Length; i++) {
            _uvs[i] = new Vector2[4];
            // Corner order example: frame (10, 20, 32, 16) gives pixel corners (10,36), (42,36),
            // (10,20), (42,20) before conversion to UVs.
            _uvs[i][0] = _spriteFactory.PixelCoordToUVCoord(_frames[i].x, _frames[i].y + _frames[i].w, texture);
            _uvs[i][1] = _spriteFactory.PixelCoordToUVCoord(_frames[i].x + _frames[i].z, _frames[i].y + _frames[i].w, texture);
            _uvs[i][2] = _spriteFactory.PixelCoordToUVCoord(_frames[i].x, _frames[i].y, texture);
            _uvs[i][3] = _spriteFactory.PixelCoordToUVCoord(_frames[i].x + _frames[i].z, _frames[i].y, texture);
        }
		
		if ( _defaultFrame > -1) {
			SetFrame( _defaultFrame );
		}
    }

    void SetFrame(int index) {
		// Does nothing before Awake builds the mesh and table, or when the index is at or past the
		// end of the table.
		if( _mesh != null && _uvs.Length > 0 && index < _uvs.Length )
        	_mesh.uv = _uvs[index];
    }
	
	/// <summary>
	/// Maps the whole texture onto the shared mesh, using the same corner order as the frame UVs:
	/// (0,0), (1,0), (0,1), (1,1).
	/// </summary>
	void DefaultUV() {
		Vector2[] uvs = new Vector2[4];
		for( int i = 0; i < uvs.Length; i++ ) {
			uvs[0] = new Vector2(0.0f, 0.0f);
			uvs[2] = new Vector2(0.0f, 1.0f);
			uvs[3] = new Vector2(1.0f, 1.0f);
			uvs[1] = new Vector2(1.0f, 0.0f);
		}
		GetComponent<MeshFilter>().sharedMesh.uv = uvs;
	}
}
