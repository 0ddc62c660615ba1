/*
 * Shows a hint when this object's collider is clicked, and handles the cheat keys. Each click asks
 * HintsUtil for the lowest-numbered item the player has not taken. It then places an effect prefab
 * on one object: a host object that stands in for the item, the item itself with its tools, or the
 * transition that leads toward the item's location and sub-zone. Only the branches that highlight
 * the host or the item restart the hint animation and clear IsFullHint. Expert mode gives no hint.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using System.IO;

public class HintsPassive : MonoBehaviour
{
	private float _endTime = 60f;
	[SerializeField]
	private HintAnimate _hintAnimate;
	[SerializeField]
	private GameObject _activeEffectPrefab;
	[SerializeField]
	private GameObject _activeEffect4ToolPrefab;
	private GameObject _sparks;
	private GameObject _activeEffect;
	private GameObject[] _activeEffect4Tool;
	private int _zoomZoneNumber;
	private DogAnimController _dogAnimController;
	private float _inc;
	private Vector3 _position;

	private void Awake()
	{
		// Loads the item, level and map tables once, before any click can query them.
		HintsUtil.GetInstance();
	}

    private void Update()
    {
        // The quick menu opens only with cheats on, a scene index of at least four and no existing
        // QuickMenu, so repeated presses create just one instance.
        if (Input.GetKeyDown(KeyCode.F5) && HintsUtil.CheatFlag && Application.loadedLevel >= 4)
        {
            UnityEngine.Object quickMenu = GameObject.FindObjectOfType(typeof(QuickMenu));
            if (quickMenu == null)
            {
                UnityEngine.Object.Instantiate(Resources.Load("Prefabs/QuickMenu") as GameObject);
            }
        }
		// F1 toggles cheats and mirrors the state into the PlayMaker global 00Sys_isCheatOn;
		// switching them on also needs cheaton.txt in the folder above the data path.
		if (Input.GetKeyUp(KeyCode.F1))
		{
			if (HintsUtil.CheatFlag)
			{
				HintsUtil.CheatFlag = false;
				FsmVariables.GlobalVariables.GetFsmBool("00Sys_isCheatOn").Value = false;
				Services.HUD.ShowMessageNew(141);
			}
			else if (File.Exists(Application.dataPath + "/../cheaton.txt"))
			{
				HintsUtil.CheatFlag = true;
				FsmVariables.GlobalVariables.GetFsmBool("00Sys_isCheatOn").Value = true;
				Services.HUD.ShowMessageNew(122);
			}
		}
    }

	private void AddActiveEffect(Transform hostTransform)
	{
		_activeEffect = (GameObject)Instantiate(_activeEffectPrefab);
		// The cast to Vector2 drops z, so the effect sits at the host's x and y with z at zero.
		_activeEffect.transform.position = (Vector2)hostTransform.position;
	}

	private void AddActiveEffect4Tool(Transform hostTransform, int i)
	{
		_activeEffect4Tool[i] = (GameObject)Instantiate(_activeEffect4ToolPrefab);
		_activeEffect4Tool[i].transform.position = (Vector2)hostTransform.position;
	}

	private int GetZoneNumber()
	{
		return HintsUtil.GetZoneNumber();
	}

    private void OnMouseDown()
    {
		//only in normal and advanced
		if (Services.SaveLoad.CurrentProfile.GameMode == GameMode.Expert)
		{
			Services.HUD.ShowMessageNew(1);
			return;
		}


        StartCoroutine(PlaySound.PlayTestSound("menusnd_14"));

		Debug.Log("ItemToFind: " + HintsUtil.Info().Name);

		// The name comes from the smallest key left after taken keys are removed; it throws once
		// every item is taken, because the key list is then empty.
		string itemName = HintsUtil.GetFirstItemName(true);

		string actHost = String.Empty;

		// Some items are hinted through a host object instead, for example L01S0_Cloth through
		// L01S0_BlueprintTube; names without an entry leave actHost empty.
		if (itemName.Equals("L01S0_Cloth"))
		{
			actHost = "L01S0_BlueprintTube";
		}
		else if (itemName.Equals("L02S0_StraightenedPaperClip"))
		{
			actHost = "L02S0_PaperClip";
		}
		else if (itemName.Equals("L02S0_SilverFork"))
		{
			actHost = "L02S1_SilverBox";
		}
		else if (itemName.Equals("L04S0_HiddenCode"))
		{
			actHost = "L04S0_PhotoScraps";
		}
		else if (itemName.Equals("L09S0_Lighter"))
		{
			actHost = "L08S1_EmptyLighter";
		}
		else if (itemName.Equals("L08S0_DynamiteWithFuse"))
		{
			actHost = "L08S2_DynamiteWithoutFuse";
		}
		else if (itemName.Equals("L10S0_Lamp"))
		{
			actHost = "L10S0_LampOff";
		}
		else if (itemName.Equals("L08S0_Pickaxe"))
		{
			actHost = "L08S1_PickaxeHandle";
		}
		else if (itemName.Equals("L14S0_LilyCup"))
		{
			actHost = "L14S1_LilyPad";
		}
		else if (itemName.Equals("L14S0_AmuletSolid"))
		{
			actHost = "L11S0_AmuletPart1";
		}
		else if (itemName.Equals("L15S0_Shield"))
		{
			actHost = "L15S1_ShieldShard";
		}
		else if (itemName.Equals("L23S1_PilgrimCup"))
		{
			actHost = "L23S1_PilgrimCup2";
		}
		else if (itemName.Equals("L26S0_TellurRightPalm"))
		{
			actHost = "L26S0_TellurRightFist";
		}
		else if (itemName.Equals("L28S0_FireStone"))
		{
			actHost = "L28S1_Flint";
		}
		else if (itemName.Equals("L28S0_Mold"))
		{
			actHost = "L28S0_MoldHalf2";
		}
		else if (itemName.Equals("L29S0_Halberd"))
		{
			actHost = "L31S1_HalberdsShaft";
		}
		else if (itemName.Equals("L32S0_Staff"))
		{
			actHost = "L30S1_Staff1";
		}
		else if (itemName.Equals("L32S0_Cryptex"))
		{
			actHost = "L01S2_Cryptex";
		}

		// The host is highlighted only while it is in the loaded scene; otherwise the checks below
		// lead toward the item.
		if (!actHost.Equals(string.Empty) && GameObject.Find(actHost) != null)
		{
            HintsInfo hi = HintsUtil.Info();

            // Each matching Tool-tagged object from DependItems gets its own effect in a fresh
            // array, and the HUD panel is brought in; with no dependent names or no match, nothing
            // is added.
            if (hi.DepNames != null && hi.DepNames.Length > 0)
            {
                GameObject[] dependItems = HintsUtil.DependItems;
                if (dependItems != null && dependItems.Length > 0)
                {
                    _activeEffect4Tool = new GameObject[dependItems.Length];

                    int i = 0;
                    foreach (GameObject element in dependItems)
                    {
                        AddActiveEffect4Tool(element.transform, i);
                        i++;
                    }
                    Services.HUD.Panel.BringIn();
                }
            }

            AddActiveEffect(GameObject.Find(actHost).transform);

			Services.SaveLoad.CurrentProfile.IsFullHint = false;
			_hintAnimate.ResetAndStart(true);

            StartCoroutine(PlaySound.PlayTestSound("menusnd_13"));
			return;
		}

		// if we on right level then look for tools
		string locName = Application.loadedLevelName;
		if (locName.Equals("HenrysTable"))
		{
			locName = "HenrysCabinet";
		}
		else if (locName.Equals("Train"))
		{
			locName = "Train2";
		}
		else if (locName.Equals("Table"))
		{
			locName = "EngineerHouse";
		}
		else if (locName.Equals("Car"))
		{
			locName = "Fork";
		}
        else if (locName.Equals("MG_Idol"))
		{
			locName = "MountainTrail";
		}
        else if (locName.Equals("MG_Potion"))
		{
			locName = "Hut";
		}
        else if (locName.Equals("MG_Gear"))
		{
			locName = "Crossing";
		}
        else if (locName.Equals("MG_Puzzle"))
		{
			locName = "Arbour";
		}
		else if (locName.Equals("MG_Origin"))
		{
			locName = "Storage";
		}
        else if (locName.Equals("MG_Pottery"))
		{
			locName = "Pottery";
		}
		else if (locName.Equals("Cave") || locName.Equals("MG_InTemple"))
		{
			locName = "InTemple";
		}
		else if (locName.Equals("Bas"))
		{
			locName = "Cave1";
		}
		else if (locName.Equals("FirePlace"))
		{
			locName = "MineDown";
		}
		else if (locName.Equals("Balloon") || locName.Equals("MG_Tomb"))
		{
			locName = "Mountain";
		}

        // GetLocationName maps the item's first three characters through the level list, e.g.
        // L02S1_SilverBox uses the L02 entry.
        if (locName.Equals(HintsUtil.GetLocationName()))
		{
			// The fifth character of the name is the sub-zone, so L02S1_SilverBox needs zone 1;
			// when the current zoom zone matches, the item and its tools are highlighted.
			if (HintsUtil.GetFirstItemSubSceneNo() == GetZoneNumber())
			{
                HintsInfo hi = HintsUtil.Info();
                
                if (hi.DepNames != null && hi.DepNames.Length > 0)
                {
                    GameObject[] dependItems = HintsUtil.DependItems;
                    if (dependItems != null && dependItems.Length > 0)
                    {
                        _activeEffect4Tool = new GameObject[dependItems.Length];

                        int i = 0;
                        foreach (GameObject element in dependItems)
                        {
                            AddActiveEffect4Tool(element.transform, i);
                            i++;
                        }
                        Services.HUD.Panel.BringIn();
                    }
                }
				AddActiveEffect(HintsUtil.GetFirstItem(true).transform);
				Services.SaveLoad.CurrentProfile.IsFullHint = false;

			    _hintAnimate.ResetAndStart(true);

                StartCoroutine(PlaySound.PlayTestSound("menusnd_13"));
			}
			else if (GetZoneNumber() == 0)
			{
				// From zone 0 the effect goes on the transition whose name contains the item's
				// S<n>_ part, S1_ for L02S1_SilverBox.
				AddActiveEffect(HintsUtil.GetFirstItemSubSceneTransition().transform);
			}
			else
			{
				// In any other zone the way out is highlighted first: ExitButton plus the zone
				// number, e.g. ExitButton2, or the GoBack transition when that button is absent.
				GameObject exitTransition = GameObject.Find("ExitButton" + GetZoneNumber());

				if (exitTransition != null)
				{
					AddActiveEffect(exitTransition.transform);
				}
				else
				{
					AddActiveEffect(HintsUtil.GetGoBackTransition().transform);
				}
			}
		}
		else
		{
			// On the wrong location, zone 0 points along the level map through GetPath, while a
			// zoomed zone again points to its exit first.
			if (GetZoneNumber() == 0)
			{
				// Null where no way leads on, as in a search without a way back.
				GameObject path = HintsUtil.GetPath();
				if (path != null) AddActiveEffect(path.transform);

			}
			else
			{
				GameObject exitTransition = GameObject.Find("ExitButton" + GetZoneNumber());

				if (exitTransition != null)
				{
					AddActiveEffect(exitTransition.transform);
				}
				else
				{
					AddActiveEffect(HintsUtil.GetGoBackTransition().transform);
				}
			}
		}
    }
}
