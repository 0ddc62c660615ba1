/*
 * Serializable bundle of an int, float, GameObject and string passed to IGameAction.Do.
 */
using System; 
using UnityEngine;

[Serializable]
public class MyParams
{
	public int param1;
	public float param2; 
	public GameObject go; 
	public string str;
}
