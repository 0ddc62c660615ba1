/*
 * On Start, sets each named material texture to repeat wrapping, and skips names that give no
 * Texture2D.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterTextureFix : MonoBehaviour
{
	public List<string> textureNames;

	// Use this for initialization
	void Start ()
	{ 
		foreach(string textureName in textureNames)
		{
			Texture2D texture = renderer.material.GetTexture(textureName) as Texture2D;
			if (texture != null)
				texture.wrapMode = TextureWrapMode.Repeat;
		}
	}
}
