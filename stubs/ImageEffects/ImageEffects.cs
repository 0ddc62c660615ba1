// Stand-in for Unity's standard-asset image effects (ImageEffectBase, Vignetting, LuminanceEdgeBlur; the assets cannot be had): components holding their settings, no drawing.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material _material;

    protected Material material
    {
        get
        {
            if (_material == null)
            {
                _material = new Material(shader);
            }
            return _material;
        }
    }
}

public class Vignetting : MonoBehaviour
{
    public float intensity = 0.375f;
    public float chromaticAberration = 0.2f;
    public float blur = 0.1f;
}

public class LuminanceEdgeBlur : MonoBehaviour
{
    public float offsetScale;
    public float blurRadius;
}
