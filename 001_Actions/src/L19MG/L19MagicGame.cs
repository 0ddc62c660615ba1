/*
 * Declares press and release callback signatures that receive the affected L19_Tile.
 */
using UnityEngine;

namespace L19MG
{
    public delegate void OnTilePress (L19_Tile tile);
    public delegate void OnTileRelease (L19_Tile tile);
}
