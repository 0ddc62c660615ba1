/*
 * Declares press and release callback signatures that receive the affected L15_Tile.
 */
using UnityEngine;

namespace L15MG
{
    public delegate void OnTilePress (L15_Tile tile);
    public delegate void OnTileRelease (L15_Tile tile);
}
