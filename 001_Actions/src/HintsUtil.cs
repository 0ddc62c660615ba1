/*
 * Answers hint queries from three lazily loaded static tables. The first holds items by number,
 * the second location names by a three-character prefix, and the third which location numbers each
 * location links to. Item names carry their place in fixed positions, as in L02S1_SilverBox: L02
 * selects the level entry, 02 the map node, 1 the sub-zone and S1_ the transition name. The
 * current goal is the smallest item key not in the profile's PlayerItemList. Path hints run
 * DepthFirstSearch over the map and pick a Transition-tagged object for the first step.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

public static class HintsUtil
{
	private static Dictionary<int, HintsInfo> _itemsList;
	private static Dictionary<string, string> _levelList;
	private static Dictionary<int, int[]> _levelMap;
	private static bool _testSound;
	private static bool _cheatFlag = true;

	public static bool CheatFlag
	{
		get { return _cheatFlag;}
		set { _cheatFlag = value;}
	}

	public static bool TestSound
	{
		get { return _testSound; }
		set { _testSound = value; }
	}

	/// <summary>
	/// Each table is created and filled only while its field is null, so repeated calls do not
	/// reload it.
	/// </summary>
	public static void GetInstance()
	{
		if (null == _itemsList)
		{
			_itemsList = new Dictionary<int, HintsInfo>();
			HintsDB.LoadItems(_itemsList);
		}
		if (null == _levelList)
		{
			_levelList = new Dictionary<string, string>();
			HintsDB.LoadLevelList(_levelList);
		}
		if (null == _levelMap)
		{
			_levelMap = new Dictionary<int, int[]>();
			HintsDB.LoadLevelMap(_levelMap);
		}
	}

	public static Dictionary<int, int[]> GetLevelMap()
	{
		// An empty table triggers GetInstance again, but that only fills null fields, so an empty
		// table stays empty.
		if ((null == _levelMap) || (0 == _levelMap.Count))
		{
			GetInstance();
		}

		return _levelMap;
	}

	private static Dictionary<int, HintsInfo> GetItemList()
	{
		if ((null == _itemsList) || (0 == _itemsList.Count))
		{
			GetInstance();
		}

		return _itemsList;
	}

	/// <summary>
	/// With withoutTaken set, this returns a copy minus the player's keys, so the master table is
	/// not altered; with no player keys, or with withoutTaken false, it returns the master table
	/// itself.
	/// </summary>
	public static Dictionary<int, HintsInfo> GetItemList(bool withoutTaken)
	{
		if (withoutTaken)
		{
			if (PlayerItemList.Count != 0)
			{
				Dictionary<int, HintsInfo> tempItemList = new Dictionary<int, HintsInfo>();
				foreach (KeyValuePair<int, HintsInfo> element in GetItemList())
				{
					tempItemList.Add(element.Key, element.Value);
				}
				foreach (int i in PlayerItemList)
				{
					if (tempItemList.ContainsKey(i))
					{
						tempItemList.Remove(i);
					}
				}
				return tempItemList;
			}
			return GetItemList();
		}
		return GetItemList();
	}

	public static Dictionary<string, string> GetLevelList()
	{
		if ((null == _levelList) || (0 == _levelList.Count))
		{
			GetInstance();
		}

		return _levelList;
	}

	public static GameObject GetItem(int index)
	{
		Dictionary<int, HintsInfo> itemList = GetItemList();

		if (itemList.ContainsKey(index))
		{
			return GameObject.Find(itemList[index].Name);
		}
		return null;
	}

	public static int GetItemKey(string name)
	{
		Dictionary<int, HintsInfo> itemList = GetItemList();
		foreach (KeyValuePair<int, HintsInfo> element in itemList)
		{
			if (element.Value.Name.Equals(name))
			{
				return element.Key;
			}
		}
		// 0 means not found, which is why the add and remove helpers ignore key 0.
		return 0;
	}

	public static List<int> GetItemsKeyList(bool withoutTaken)
	{
		List<int> keyList = new List<int>();

		Dictionary<int, HintsInfo> itemList = GetItemList(withoutTaken);

		foreach (KeyValuePair<int, HintsInfo> element in itemList)
		{
			keyList.Add(element.Key);
		}
		return keyList;
	}

	/// <summary>
	/// The keys are sorted ascending, so the lowest remaining key is the current goal; an empty
	/// list makes list[0] throw.
	/// </summary>
	public static int GetFirstItemKey(bool withoutTaken)
	{
		List<int> list = GetItemsKeyList(withoutTaken);
		list.Sort();
		return list[0];
	}

	public static GameObject GetFirstItem(bool withoutTaken)
	{
		return GetItem(GetFirstItemKey(withoutTaken));
	}

	public static GameObject[] DependItems
	{
#region code
		get
		{
			// For the current goal, this gathers every active Tool-tagged object whose name
			// exactly matches a dependent name, in name order. A new List starts with Capacity 0,
			// so null comes back when nothing matched, as well as when there are no names or no
			// tools.
			HintsInfo hi = GetItemList(true)[GetFirstItemKey(true)];
			List<GameObject> depItems = null;
			if (hi.DepNames != null && hi.DepNames.Length > 0)
			{
				string[] depItemNames = hi.DepNames;

				GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
				if (tools != null && tools.Length>0)
				{
					depItems = new List<GameObject>();
					for (int i = 0; i < depItemNames.Length; i++)
					{
						foreach (GameObject elem in tools)
						{
							if (elem.name == depItemNames[i])
							{
								depItems.Add(elem);
							}
						}
					}
				}

				if (depItems != null && depItems.Capacity > 0)
				{
					return depItems.ToArray();
				}
				else return null;
			}
			else
			{
				return null;
			}
		}
#endregion
	}

	public static string GetFirstItemName(bool withoutTaken)
	{
		return GetItemList(withoutTaken)[GetFirstItemKey(withoutTaken)].Name;
	}

	public static string GetLocationName(string itemName)
	{
		// Substring(0, 3) of L02S1_SilverBox is L02; a prefix missing from the level list throws
		// KeyNotFoundException.
		return GetLevelList()[itemName.Substring(0, 3)];
	}

	public static string GetLocationName()
	{
		return GetLocationName(GetFirstItemName(true));
	}

	public static int GetFirstItemSubSceneNo()
	{
		return int.Parse(GetFirstItemName(true).Substring(4, 1));
	}

	public static GameObject GetFirstItemSubSceneTransition()
	{
		GameObject[] transitions = GameObject.FindGameObjectsWithTag("Transition");
		foreach (GameObject element in transitions)
		{
			// Returns the first Transition whose name contains characters 3 to 5 of the item name,
			// S1_ in the example, or null when none does.
			if (element.name.Contains(GetFirstItemName(true).Substring(3, 3)))
			{
				return element;
			}
		}
		return null;
	}

	public static GameObject GetGoBackTransition()
	{
		GameObject[] transitions = GameObject.FindGameObjectsWithTag("Transition");
		foreach (GameObject element in transitions)
		{
			if (element.name.Contains("GoBack"))
			{
				return element;
			}
		}
		return null;
	}

	public static List<int> PlayerItemList
	{
		get { return Services.SaveLoad.CurrentProfile.PlayerItemList; }
	}

	public static void AddKeyToPlayerItemList(string itemName)
	{
		int key = GetItemKey(itemName);
		if ((0 != key) && (!PlayerItemList.Contains(key)))
		{
			PlayerItemList.Add(key);
		}
	}

	public static void RemoveKeyFromPlayerItemList(string itemName)
	{
		int key = GetItemKey(itemName);
		if ((0 != key) && (PlayerItemList.Contains(key)))
		{
			PlayerItemList.Remove(key);
		}
	}

	public static HintsInfo Info()
	{
		return GetItemList(true)[GetFirstItemKey(true)];
	}

	public static GameObject GetPath()
	{
		int currLocNo = GetCurrLoc();
		// A scene off the level map (a search or mini-game) has no place in it: only its way back.
		if (-1 == currLocNo) return GetGoBackTransition();
		// Characters 1 and 2 give the location number, so 02 becomes 2; GetCurrLoc reads
		// level-list keys the same way.
		int locNo = int.Parse(GetFirstItemName(true).Substring(1, 2));
		return TracePath(currLocNo, locNo, GetLevelMap());
	}

	public static GameObject TracePath(int fromLoc, int toLoc, Dictionary<int, int[]> locList)
	{
		// A location with a null link list falls back to the first GoBack transition; when none
		// exists, the search below still runs.
		if (null == locList[fromLoc])
		{
			GameObject[] transitions = GameObject.FindGameObjectsWithTag("Transition");
			foreach (GameObject element in transitions)
			{
				if (element.name.Contains("GoBack"))
				{
					return element;
				}
			}
		}
		DepthFirstSearch dfs = new DepthFirstSearch(fromLoc, toLoc, locList);
		// The search result is passed to Transition as the location to step to, together with the
		// current location's own links.
		return Transition(dfs.GetPath(), locList[fromLoc]);
	}

	public static GameObject Transition(int toLocNo, int[] curLocTrans)
	{
		GameObject[] transitions = GameObject.FindGameObjectsWithTag("Transition");
		//if element.name.toLocNo -> return element
		foreach (GameObject element in transitions)
		{
			// A direct link picks the transition whose name starts with L, the number and an
			// underscore, e.g. L12_; otherwise the first GoBack transition is used, and null comes
			// back when neither exists.
			if (curLocTrans.Contains(toLocNo))
			{
				if (element.name.StartsWith("L" + toLocNo + "_"))
				{
					return element;
				}
			}
			else if (element.name.Contains("GoBack"))
			{
				return element;
			}
		}
		return null;
	}

	public static bool isConnected(int fromLocNo, int toLocNo,
		Dictionary<int, int[]> connectionsList)
	{
		List<int> trans = GetTransitions(fromLocNo, connectionsList);
		if (trans.Contains(toLocNo))
		{
			return true;
		}
		else return false;
	}

	public static List<int> GetTransitions(int curLocNo,
		Dictionary<int, int[]> locList)
	{
		List<int> transitions = new List<int>();
		// Links count both ways: the location's own list plus every location that lists it, and a
		// null list adds nothing.
		foreach (int elem in locList[curLocNo] ?? new int[0])
		{
			transitions.Add(elem);
		}
		foreach (KeyValuePair<int, int[]> elem in locList)
		{
			if (elem.Value != null && elem.Value.Contains(curLocNo))
			{
				transitions.Add(elem.Key);
			}
		}
		return transitions;
	}

	public static int GetCurrLoc()
	{
		foreach (KeyValuePair<string, string> elem in GetLevelList())
		{
			if (elem.Value.Equals(Application.loadedLevelName))
			{
				// The first level-list entry naming the loaded scene gives the location, e.g. key
				// L08 gives 8; the result is -1 when the scene is not in the list.
				return int.Parse(elem.Key.Substring(1, 2));
			}
		}
		return -1;
	}

	public static int GetZoneNumber()
	{
		// Reads the PlayMaker global ZoomZoneNumber, which HintsPassive compares with an item's
		// sub-zone.
		return FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value;
	}
}
