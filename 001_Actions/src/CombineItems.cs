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
		
		GameObject[] gObj=GameObject.FindGameObjectsWithTag("CombineItem");
		if(gObj!=null && gObj.Length>0){
			foreach(GameObject g in gObj){
			
				Destroy(g);
				
			}
	
		}
		
	GameObject combined= (GameObject)Instantiate(_combinePrefab);	

	}
}
