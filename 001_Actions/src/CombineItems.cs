using UnityEngine;

public class CombineItems : MonoBehaviour {
	
	[SerializeField]
	private GameObject _combinePrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Removes every object tagged CombineItem and then spawns the combined prefab; with no tagged
	/// objects the prefab is still spawned.
	/// </summary>
	void OnMouseDown(){
		
		GameObject[] items=GameObject.FindGameObjectsWithTag("CombineItem");
		if(items!=null && items.Length>0){
			foreach(GameObject item in items){
			
				Destroy(item);
				
			}
	
		}
		
	Instantiate(_combinePrefab);

	}
}
