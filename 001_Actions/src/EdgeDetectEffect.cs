/*
 * Each camera frame gets a color edge-detection pass, and the shader receives the threshold
 * squared.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Edge Detection (Color)")]
public class EdgeDetectEffect : ImageEffectBase {
	
	public float threshold = 0.2f;
		
		
		// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		
		// The value is squared before it is uploaded, so a threshold of 0.2 reaches the shader as
		// 0.04.
		material.SetFloat("_Treshold", threshold*threshold);
		
		Graphics.Blit (source, destination, material);
		
	}
}
