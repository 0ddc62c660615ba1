/*
 * Forwards its step count, five positions by default, to DiscRotate.
 */
using UnityEngine;

public class L01_Tile : MonoBehaviour
{
    public L01_Controller controller;
    public int moveBy = 5;

    private void DoAction()
    {
        controller.DiscRotate(moveBy);
    }
}
