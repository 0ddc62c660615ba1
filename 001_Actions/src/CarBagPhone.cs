/*
 * On start, runs FadeTo towards 1 and then towards 0 on each button in array order, each step
 * taking _animTime and finishing before the next begins.
 */
using System.Collections;
using UnityEngine;

public class CarBagPhone : MonoBehaviour
{
    [SerializeField]
    private exSprite[] _buttons;

    [SerializeField]
    private float _animTime = 0.15f;

    private IEnumerator Start()
    {
        var i = 0;

        while (i < _buttons.Length)
        {
            yield return StartCoroutine(_buttons[i].gameObject.FadeTo(1, _animTime, 0, true, true));
            yield return StartCoroutine(_buttons[i].gameObject.FadeTo(0, _animTime, -1, true, true));
            ++i;
        }
    }
}
