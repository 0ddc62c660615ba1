using UnityEngine;

public class example : MonoBehaviour
{
  public float duration = 1f;
  void Update()
  {
    // Intensity follows a cosine from 1 down to 0 and back every duration seconds.
    float phi = Time.time / duration * 2 * Mathf.PI;
    float amplitude = Mathf.Cos(phi) * 0.5f + 0.5f;
    light.intensity = amplitude;
  }
}
