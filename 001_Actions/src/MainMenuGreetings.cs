/*
 * Shows the localized welcome string followed by the profile name.
 */
using System;
using UnityEngine;

public class MainMenuGreetings : MonoBehaviour
{
    public int _welcomeID;

    void Start()
    {
        TextMesh textMesh;
        textMesh = GetComponent<TextMesh>();
        StringID nonameID = new StringID("gui", String.Empty);
        var profileName = Services.SaveLoad.Config.CurrentProfileName;
        // An empty profile name is replaced by a localized string from the "gui" group.
        if (profileName == string.Empty) profileName = Services.Localizator.GetString(nonameID);
        textMesh.text = Services.Localizator.GetString(_welcomeID) + " " + profileName;
    }
}
