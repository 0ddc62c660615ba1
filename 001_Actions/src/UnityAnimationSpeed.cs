/*
 * At start, sets the default clip's playback speed to speed when an Animation is attached.
 */
using UnityEngine;

public class UnityAnimationSpeed : MonoBehaviour
{
    public float speed = 1;

    void Start()
    {
        if (animation != null)
            animation[animation.clip.name].speed = speed;
    }
}
