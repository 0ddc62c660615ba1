/*
 * Declares press and release callback signatures that receive the affected L04_PaperTile.
 */
using UnityEngine;


namespace L04MG
{
    public delegate void OnTilePress (L04_PaperTile tile);
    public delegate void OnTileRelease (L04_PaperTile tile);
}
