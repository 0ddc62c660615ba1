using System;
using UnityEngine;

public class MainMenuGreetings : MonoBehaviour
{
    public int _welcomeID;

    void Start()
    {
        TextMesh _tm;
        _tm = GetComponent<TextMesh>();
        StringID i = new StringID("gui", String.Empty);
        var _profileName = Services.SaveLoad.Config.CurrentProfileName;
        // An empty profile name falls back to a localized string from the gui table.
        if (_profileName == string.Empty) _profileName = Services.Localizator.GetString(i);
        _tm.text = Services.Localizator.GetString(_welcomeID) + " " + _profileName;
    }
}
