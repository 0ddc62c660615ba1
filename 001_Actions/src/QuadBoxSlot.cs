/*
 * A single grid cell. It stores its row and column, whether a piece occupies it, and shows
 * highlighting by turning its renderer on or off.
 */
using UnityEngine;

public class QuadBoxSlot : MonoBehaviour
{
    private int _x;
    private int _y;

    private bool _isTaken;

    public int X{ get{return _x;} set{_x = value;} }
    public int Y{ get{return _y;} set{_y = value;} }

    public bool IsTaken { get {return _isTaken;} set {_isTaken = value;} }
    /// <summary>
    /// The highlight is the renderer's visibility, so an unhighlighted slot is not drawn.
    /// </summary>
    public bool IsHighlighted { get {return renderer.enabled;} set{renderer.enabled = value;} }


}
