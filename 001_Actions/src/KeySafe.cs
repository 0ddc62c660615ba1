/*
 * Appends each key press to a code and checks it; an exact match sets a PlayMaker flag, saves the
 * profile and deactivates the safe's object tree.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class KeySafe : MonoBehaviour 
{
    public string needCode = "1234";
    public string code = string.Empty;
   
    public void CheckCode()
    {
        if(code == needCode)
        {
            Finish();   
        }
    }

    void Finish()
    {
        FsmBool completed = FsmVariables.GlobalVariables.GetFsmBool("key_safe_completed");
        completed.Value = true;
        Services.SaveLoad.SaveCurrentProfile(false);
        gameObject.SetActiveRecursively(false);
    }
    
    public void Reset()
    {
        code = string.Empty;
    }

    public void KeyInput(string key)
    {
        // Only Reset clears extra input, so a code longer than needCode never matches.
        code += key;
        CheckCode();
    }
}
