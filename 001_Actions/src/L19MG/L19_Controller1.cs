/*
 * Drives a drag-and-drop assembly in which each L19_Tile reports its press and release here. A
 * press leaves only the pressed piece clickable. On release, a piece that ends within 40 units of
 * its AnchorPosition activates its Anchor, is destroyed and progress is saved; any other piece
 * goes back to its start. The puzzle is won once every StaticPart object is active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L19MG
{
	public class L19_Controller1 : MonoBehaviour {

		public List<L19_Tile> RecordParts;
		public List<GameObject> StaticPart;


		public GameObject StaticPartFixed;

		void Awake()
		{
			for (int i = 0; i < StaticPart.Count; i++)
			{
				StaticPart[i].SetActive(false);
			}

			foreach(var item in RecordParts)
			{
				item.OnPress = OnItemPress;
				item.OnRelease = OnItemRelease;
			}
			StaticPartFixed.SetActive(false);			
		}

		private void OnItemPress(L19_Tile item)
		{
			foreach(var tile in RecordParts)
			{
				if (tile != null)
					tile.collider.enabled = false;
			}
			item.collider.enabled = true;
			StaticPartFixed.SetActive(true);
		}

		private void OnItemRelease(L19_Tile item)
		{
			StaticPartFixed.SetActive(false);		

			foreach(var tile in RecordParts)
			{
				if (tile != null)
					tile.collider.enabled = true;
			}
			// Vector2.Distance drops the z part of localPosition. For example, an anchor at
			// (100,50) and a piece at (120,70) are about 28.3 apart, so the piece is placed.
			if (Vector2.Distance(item.AnchorPosition, item.transform.parent.localPosition) < 40)
			{
				item.Anchor.SetActive(true);
				Destroy(item.transform.parent.gameObject);
				SaveCache();
				bool win = true;
				for (int i = 0; i < StaticPart.Count; i++)
				{
					if (!StaticPart[i].activeSelf)
						win = false;
				}

				if (win)
				{
					PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
					fsm.Fsm.Event("Global_MGSkip");
				}
			}
			else
			{
				item.transform.parent.localPosition = item._initPos;
			}
		}

		private void SaveCache()
		{
			Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_Saved"] = true;
			for(int i = 0; i < StaticPart.Count; i++)
			{
				// Each StaticPart index is stored as 1 when its object is active and 0 otherwise.
				Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_" + i] = StaticPart[i].activeSelf? 1:0;
			}
		}
	}
}
