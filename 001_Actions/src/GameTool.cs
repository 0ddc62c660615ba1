/*
 * Empty component that requires a BoxCollider and is listed under GameLogic/Tool.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
[AddComponentMenu("GameLogic/Tool")]
public class GameTool : MonoBehaviour
{
}
