/*
 * Runs a drag-and-drop assembly of L04_PaperTile pieces. Awake hides every StaticPart and
 * StaticPartFixed, and hands each tile this controller's press and release handlers. While a piece
 * is held, only its collider stays on and StaticPartFixed is shown. A released piece whose parent
 * lies within 30 units of its AnchorPosition turns on its Anchor, has its parent object destroyed
 * and saves progress. Once all StaticPart objects are active, the PlayMaker event "Fire" is sent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L04MG
{

public	class L04_PaperController: MonoBehaviour {
		
		public List<L04_PaperTile> RecordParts;
		public List<GameObject> StaticPart;
		
		public GameObject StaticPartFixed;
		
		private void Awake()
		{
			for(int i = 0; i < StaticPart.Count; i++)
			{
				StaticPart[i].SetActive(false);
			}
			foreach (L04_PaperTile tile in RecordParts) {
				tile.OnPress = OnItemPress;
				tile.OnRelease = OnItemRelease;
			}
			StaticPartFixed.SetActive (false);
		}
		
		private void OnItemPress(L04_PaperTile item)
		{
			foreach (L04_PaperTile tile in RecordParts) {
				// Destroyed tiles compare equal to null in Unity, so pieces already placed are
				// skipped.
				if (tile != null)
					tile.collider.enabled = false;
			}
			item.collider.enabled = true;
			StaticPartFixed.SetActive (true);
		}
		
		private void OnItemRelease(L04_PaperTile item)
		{
			StaticPartFixed.SetActive (false);
			foreach (L04_PaperTile tile in RecordParts) {
				if (tile != null)
					tile.collider.enabled = true;
			}
			// Only x and y count: the local position is converted to a Vector2, which drops z.
			if(Vector2.Distance(item.AnchorPosition, item.transform.parent.localPosition) < 30f)
			{
				item.Anchor.SetActive(true);
				Destroy(item.transform.parent.gameObject);
				SaveCache();
				bool win = true;
				for(int i = 0; i < StaticPart.Count; i++)
				{
					if(!StaticPart[i].activeSelf)
						win = false;
				}
				if(win)
				{
					PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
					fsm.Fsm.Event("Fire");
				}
			}
		}

		private void SaveCache()
		{
			Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_Saved"] = true;
			for(int i = 0; i < StaticPart.Count; i++)
			{
				// Each StaticPart index gets its own key, stored as 1 when active and 0 otherwise.
				Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_" + i] = StaticPart[i].activeSelf ? 1 : 0;
			}
		}
	}
}
