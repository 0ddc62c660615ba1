/*
 * Starts the default animation clip at a random point within its length.
 */
using UnityEngine;

public class UnityAnimationPass : MonoBehaviour
{
    void Start()
    {
        var anim = GetComponent<Animation>();
        anim[anim.clip.name].time = Random.Range(0, anim.clip.length);
    }
}
