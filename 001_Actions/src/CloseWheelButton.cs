/*
 * Swaps four child frame objects to show a button's main, hover and pressed looks in response to
 * Unity mouse messages, and raises onClick when a press is released over it.
 */
using UnityEngine;



public class CloseWheelButton : MonoBehaviour
{
    /// <summary>
    /// Raised with this button's GameObject as sender and empty event args.
    /// </summary>
    public event Handler onClick;

    public enum State{Main, Hover , Active , Disabled};


    [SerializeField]
    GameObject[] _frames;


    void Awake()
    {
        // With fewer than four frames the error is logged and no frame is changed. The mouse
        // handlers below still index the array and would go out of range.
        if (_frames.Length < 4)
        {
            Debug.LogError("Not all state sprites are set for 'Button'");
        }
        else
        {
            _frames[(int)State.Hover].SetActive(false);
            _frames[(int)State.Active].SetActive(false);
            _frames[(int)State.Disabled].SetActive(false);
            _frames[(int)State.Main].SetActive(true);
        }
    }

    void OnMouseEnter()
    {
        _frames[(int)State.Main].SetActive(false);
        _frames[(int)State.Hover].SetActive(true);
    }

    void OnMouseExit()
    {
        _frames[(int)State.Hover].SetActive(false);
        _frames[(int)State.Active].SetActive(false);
        _frames[(int)State.Main].SetActive(true);
    }

    void OnMouseDown()
    {
        _frames[(int)State.Hover].SetActive(false);
        _frames[(int)State.Active].SetActive(true);
    }

    /// <summary>
    /// Unity sends this only when the release happens over the same collider that took the press,
    /// so a drag off the button fires no click.
    /// </summary>
    void OnMouseUpAsButton()
    {
        _frames[(int)State.Active].SetActive(false);
        _frames[(int)State.Main].SetActive(true);

        if (onClick != null)
        {
            onClick(gameObject, System.EventArgs.Empty);
        }
    }
}
