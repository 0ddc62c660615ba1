/*
 * Empty component listed under GameLogic/SceneCamera in the component menu.
 */
using UnityEngine;

[AddComponentMenu("GameLogic/SceneCamera")]
public class SceneCamera : MonoBehaviour
{
}
