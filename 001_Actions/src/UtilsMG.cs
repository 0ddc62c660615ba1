using HutongGames.PlayMaker;
using UnityEngine;

public class UtilsMG : MonoBehaviour
{
    private static GameObject _blockObj;
	
	/// <summary>
	/// A second call while a blocker already exists does nothing, so only one blocker exists at a
	/// time.
	/// </summary>
	public static void Block()
	{
		if (_blockObj == null)
        {
		FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = true;
		_blockObj = (GameObject)Instantiate(Resources.Load("Prefabs/BlockAllPrefab") as GameObject);
        }
	}

	public static void BlockOff()
	{
		FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = false;
        Destroy(_blockObj);
	}

	/// <summary>
	/// Returns Vector3.zero for any slot outside 0 to 5.
	/// </summary>
	public static Vector3 L14_SlotPos(int pos)
	{
		switch (pos)
		{
			case 0 :
				return new Vector3(-716f, 496f, -10f);
			case 1 :
				return new Vector3(-357f, 72f, -10f);
			case 2 :
				return new Vector3(-2f, -356f, -10f);
			case 3 :
				return new Vector3(354f, 72f, -10f);
			case 4 :
				return new Vector3(711f, 496f, -10f);
			case 5 :
				return new Vector3(-2f, 496f, -10f);
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Shuffles the array, sorting the passed array randomly.
	/// </summary>
	/// <param name="arr">The array to shuffle.</param>
	public static void ShuffleArray<T>(T[] arr)
	{
		// Random.Range with ints excludes the upper bound, so rnd runs up to i and an element may
		// stay in place.
		for (int i = (arr.Length - 1); i > 0; i--)
		{
			//Randomize a number up to i (so that the range decreases each time)
			int rnd = Random.Range(0, i + 1);

			//Save the value of the current i, otherwise it'll overright when we swap the values
			T temp = arr[i];

			//Swap the new and old values
			arr[i] = arr[rnd];
			arr[rnd] = temp;
		}
	}
}
