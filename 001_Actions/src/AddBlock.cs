/*
 * On every scene load with build index 4 or higher, spawns one block at z = -95 and one
 * item-release block parented to the main camera so it moves with the view.
 */
using UnityEngine;

public class AddBlock : MonoBehaviour {

    [SerializeField]
    private GameObject _blockPrefab;
    
    [SerializeField]
    private GameObject _itemReleaseBlockPrefab;

    void OnLevelWasLoaded(int level)
    {
        if (level >= 4)
        {
            var block = (GameObject)Instantiate(_blockPrefab);
            block.transform.position = new Vector3(0, 0, -95);
            var itemReleaseBlock = (GameObject)Instantiate(_itemReleaseBlockPrefab);
            itemReleaseBlock.transform.parent = Camera.main.transform;
        }
    }
}
