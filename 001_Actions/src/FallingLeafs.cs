/*
 * Spawns LEAFS_COUNT leaves at start from randomly chosen prefabs, parenting each here with a Leaf
 * that points back to this component.
 */
using UnityEngine;

public class FallingLeafs : MonoBehaviour
{
    protected const int LEAFS_COUNT = 5;

    protected GameObject[] leafsPool;

    public GameObject[] leafPrefabs;

    void Start()
    {
        InitializeLeafs();
    }

    private void InitializeLeafs()
    {
        leafsPool = new GameObject[LEAFS_COUNT];
        for (var i = 0; i < LEAFS_COUNT; i++)
        {
            // The int Random.Range excludes its max, so every prefab index can be drawn.
            GameObject leaf = Instantiate(leafPrefabs[Random.Range(0, leafPrefabs.Length)], Vector3.zero, Quaternion.identity) as GameObject;
            leaf.AddComponent<Leaf>();
            leaf.transform.parent = transform;
            leaf.GetComponent<Leaf>().fallingLeafs = this;
        }
    }
	
}
