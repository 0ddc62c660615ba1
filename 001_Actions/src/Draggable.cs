/*
 * ITool component whose name maps to the GameObject's name and whose Release does nothing.
 */
using UnityEngine;

[AddComponentMenu("GameLogic/Draggable")]
public class Draggable : MonoBehaviour, ITool
{
    #region ITool Members

    string ITool.name
    {
        get { return name; }
        set { name = value; }
    }

    public void Release()
    {
        
    }
    #endregion
}
