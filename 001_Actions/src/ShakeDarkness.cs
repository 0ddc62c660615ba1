/*
 * Shake plays a half-second iTween shake along x while OnUpdate ties the black sprite's alpha to
 * its x. OnComplete then snaps to opaque black and fades alpha from 1 to 0 over one second.
 */
using UnityEngine;

public class ShakeDarkness : MonoBehaviour
{

    void Start()
    {
    }

    public void Shake()
    {
        // iTween calls these back by method name, so the strings must match the methods below.
        iTween.ShakePosition(gameObject,
                             iTween.Hash(
                                 "time", 0.5f,
                                 "x", 0.5,
                                 "onupdate", "OnUpdate",
                                 "oncomplete", "OnComplete"
                                 ));
    }


    void OnUpdate()
    {
        // e.g. x -0.2 gives alpha 0.3; x beyond ±0.5 clamps to 0 or 1.
        float alpha = 0.5f + transform.position.x;
        if (alpha < 0f)
            alpha = 0f;

        if (alpha > 1f)
            alpha = 1f;

        gameObject.GetComponent<exSprite>().color = new Color(0f, 0f, 0f, alpha);
    }


    void OnComplete()
    {
        gameObject.GetComponent<exSprite>().color = new Color(0f, 0f, 0f, 1f);
        iTween.ValueTo(gameObject,
                       iTween.Hash(
                           "time", 1.0f,
                           "from", 1,
                           "to", 0,
                           "onupdate", "OnUpdateFade"
                       ));
    }

    void OnUpdateFade(float val)
    {
        gameObject.GetComponent<exSprite>().color = new Color(0f, 0f, 0f, val);
    }
}
