/*
 * Post-process: pushes col into mat's _ColorMain and blits every rendered frame through mat.
 */
using UnityEngine;

public class FadeScreen : MonoBehaviour
{
    public Color col;
    public Material mat;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        mat.SetColor("_ColorMain", col);
        Graphics.Blit(source, destination, mat);
    }
}
