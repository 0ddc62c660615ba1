/*
 * Runs a drag-the-pieces puzzle made of PuzzlePart children and tracks whether it is solved
 * through a global PlayMaker bool. On Start, an already solved puzzle deactivates itself.
 * Otherwise saved part positions are restored from the profile hash and the puzzle is checked
 * straight away. Parts call Store and CheckState after each drop. When every part passes its
 * Check, Finish sets the bool, activates the linked object, and then deactivates the puzzle or
 * only disables its colliders.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PuzzleGame : MonoBehaviour
{
    public GameObject toolPrefab;

    public GameObject windowPrefab;

    /// <summary>
    /// Name of the global FsmBool that records the solved state. It is read on Start and set in
    /// Finish.
    /// </summary>
    public string variable;
    public string levelName;

    public GameObject activate;

    /// <summary>
    /// When false, Finish leaves the puzzle visible but disables every child collider, so no part
    /// can be dragged again.
    /// </summary>
    public bool deactivate = true;

    void Update()
    {
        // F5 forces Finish without checking the parts.
        if (Input.GetKeyDown(KeyCode.F5))
        {
            Finish();
        }
    }

    void Start()
    {
        FsmBool solved = FsmVariables.GlobalVariables.GetFsmBool(variable);
        if (solved.Value)
        {
            this.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Restore();
            // Run after Restore, so a saved layout that is already correct finishes the puzzle on
            // load.
            CheckState();
        }
    }

    public void CheckState()
    {
        PuzzlePart[] parts = GetComponentsInChildren<PuzzlePart>();
        foreach (PuzzlePart part in parts)
        {
            // Stops at the first part out of place; Finish runs only if every part passes,
            // including when there are no parts.
            if (!part.Check())
            {
                return;
            }
        }
        
        Finish();
    }

    private void Finish()
    {
        FsmBool solved = FsmVariables.GlobalVariables.GetFsmBool(variable);
        solved.Value = true;

        if (toolPrefab != null)
        {
        }

        if (activate != null)
        {
            activate.SetActiveRecursively(true);
        }

        if (levelName != null && levelName != string.Empty)
        {

        }
        if (deactivate)
        {
            this.gameObject.SetActiveRecursively(false);
        }
        else
        { 
            Collider[] colliders = GetComponentsInChildren<Collider>();
            foreach (Collider c in colliders)
            {
                c.enabled = false;
            }
        }
    }

	string GetSaveKey(string childName) {
	    // For level "L1", object "Puzzle" and child "p1" the key is "L1.Puzzlep1.PuzzleGame".
	    // There is no separator between object name and child name.
	    return Services.SaveLoad.CurrentProfile.CurrentLevel + "." + name + childName + ".PuzzleGame";
	}

    public void Store()
    {
        PuzzlePart[] parts = GetComponentsInChildren<PuzzlePart>();
        foreach (PuzzlePart part in parts)
        {
            // Overwrites each part's entry with its current "x;y" local position.
            Services.SaveLoad.CurrentProfile.Hash[GetSaveKey(part.name)] = part.Serialize();
        }

    }

    private void Restore()
    {
        PuzzlePart[] parts = GetComponentsInChildren<PuzzlePart>();
        foreach (PuzzlePart part in parts)
        {
            // Parts with no saved entry keep their scene positions.
            if (Services.SaveLoad.CurrentProfile.Hash.ContainsKey(GetSaveKey(part.name)))
            {
                part.Deserialize((string)Services.SaveLoad.CurrentProfile.Hash[GetSaveKey(part.name)]);
            }
        }
    }

    GameObject HitTest()
    {
        Vector3 rayStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        rayStart.z = -100f;

        RaycastHit hit;
        // Casts from z = -100 along +z. Only a collider whose direct parent is this object counts
        // as a hit.
        if (Physics.Raycast(rayStart, new Vector3(0f, 0f, 200f), out hit) && hit.collider.transform.parent == transform)
        {
            return hit.collider.gameObject;
        }
        return null;

    }
}
