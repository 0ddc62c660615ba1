using System.Collections.Generic;
using UnityEngine;

public class WaterTextureFix : MonoBehaviour
{
	public List<string> textureNames;

	// Use this for initialization
	void Start ()
	{ 
		// Each listed texture name is looked up on the material; names that are missing or not 2D
		// are skipped.
		foreach(string i in textureNames)
		{
			Texture2D _texture = renderer.material.GetTexture(i) as Texture2D;
			if (_texture != null)
				_texture.wrapMode = TextureWrapMode.Repeat;
		}
	}
}
