/*
 * Carries one StringID, HintID, built with "tools" as its first argument.
 */
using UnityEngine;

public class HoldItemName : MonoBehaviour
{
	public StringID HintID = new StringID("tools",string.Empty);
}
