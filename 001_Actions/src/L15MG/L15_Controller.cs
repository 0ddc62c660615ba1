/*
 * Runs a drag-and-drop assembly of L15_Tile pieces. Awake hides the static parts and
 * StaticPartFixed and wires each tile's callbacks. While a piece is held, only its collider is
 * enabled and StaticPartFixed is shown. A released piece within 30 units of its AnchorPosition
 * turns on its Anchor, has its parent destroyed and writes the per-index record keys. When every
 * StaticPart is active, "Fire" is sent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L15MG
{

	public class L15_Controller: MonoBehaviour {
		
		public List<L15_Tile> RecordParts;
		public List<GameObject> StaticPart;
		
		public GameObject StaticPartFixed;
		
		private void Awake()
		{
			for(int i = 0; i < StaticPart.Count; i++)
			{
				StaticPart[i].SetActive(false);
			}
			foreach (L15_Tile tile in RecordParts) {
				tile.OnPress = OnItemPress;
				tile.OnRelease = OnItemRelease;
			}
			StaticPartFixed.SetActive (false);
		}
		
		private void OnItemPress(L15_Tile item)
		{
			foreach (L15_Tile tile in RecordParts) {
				if (tile != null)
					tile.collider.enabled = false;
			}
			item.collider.enabled = true;
			StaticPartFixed.SetActive (true);
		}
		
		private void OnItemRelease(L15_Tile item)
		{
			StaticPartFixed.SetActive (false);
			foreach (L15_Tile tile in RecordParts) {
				if (tile != null)
					tile.collider.enabled = true;
			}
			// The distance is measured in x and y only, because the Vector2 conversion drops z.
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
				Services.SaveLoad.CurrentProfile.Hash["L10MG_TheRecord_" + i] = StaticPart[i].activeSelf ? 1 : 0;
			}
		}
	}
}
