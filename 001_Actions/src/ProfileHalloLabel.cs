using UnityEngine;
using System;

using Object = UnityEngine.Object;

/**
 * Label that greets the current player.
 */
public class ProfileHalloLabel : MonoBehaviour {
    public int _id;

    TextMesh _textMesh;

    public event Handler onSelect;

    /** 
     * Sets the greeting with the player name to the label.
     */
    private void Awake() {
        _textMesh = GetComponent<TextMesh>();

        string playerName = Services.SaveLoad.Config.CurrentProfileName;

        // An empty saved name shows a localized fallback instead.
        if(playerName == string.Empty)
            playerName = Services.Localizator.GetString(695); // noname

        // The greeting is built once in Awake; a later profile change does not update it.
        _textMesh.text = Services.Localizator.GetString(_id) + " " + playerName + "!";
    }
}
