using UnityEngine;

/// <summary>
/// Marker component. Only its position is used, as a snap target for PuzzlePart.
/// </summary>
public class PuzzleSlot : MonoBehaviour {

    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}
}
