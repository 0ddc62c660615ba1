/*
 * Abstract MonoBehaviour base for actions run through Do with a MyParams.
 */
using UnityEngine;

public abstract class IGameAction : MonoBehaviour
{
	public abstract void Do(MyParams p);
}
