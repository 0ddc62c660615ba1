/*
 * Removes its game object as soon as the attached ParticleSystem stops playing, checked every
 * frame.
 */
using UnityEngine;

public class HintsActiveReset : MonoBehaviour
{
    ParticleSystem particleSystem;

    private void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (particleSystem.isStopped)
        {
            Destroy(gameObject);
        }
    }
}
