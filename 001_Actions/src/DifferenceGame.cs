/*
 * Finish sets the global PlayMaker bool named variableName to true and saves the current profile.
 * It then deactivates toolPrefab's hierarchy and activates activate's, skipping either one left
 * unassigned.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class DifferenceGame : MonoBehaviour
{
    public GameObject toolPrefab;
    public GameObject windowPrefab;
    public GameObject activate;
    public string variableName = string.Empty;
    public string nextLevel = string.Empty;

    public void Finish()
    {
        FsmBool variable = FsmVariables.GlobalVariables.GetFsmBool(variableName);
        variable.Value = true;
        Services.SaveLoad.SaveCurrentProfile(false);

        if (toolPrefab != null)
            toolPrefab.SetActiveRecursively(false);

        if (activate != null)
            activate.SetActiveRecursively(true);
    }
}
