/*
 * Shows a centered credits box once the letters of "author" are typed in order. Any wrong key
 * restarts the sequence, and the box hides again on the next key press.
 */
using System.Collections.Generic;
using MonoServices.Interfaces;
using MonoServices.Utilities;
using UnityEngine;

namespace MonoServices.KeyCatchers
{
    internal class Author : AMono
    {
        private List<KeyCode> _keyCodes;
        private int _currentPos;

        public override void Init()
        {
            Key = "author";
            _keyCodes = Util.GetKeyCodesFromString(Key);
        }

        public override void DoUpdate()
        {
            int oldPos = _currentPos;
            if (_currentPos < _keyCodes.Count && Input.GetKeyDown(_keyCodes[_currentPos]))
            {
                _currentPos++;
            }

            // A key down that did not advance the position resets it. For example, after typing
            // "auth" the position is 4, and a stray key returns it to 0, even if that key is 'a'.
            if (oldPos == _currentPos && Input.anyKeyDown)
            {
                _currentPos = 0;
            }
        }

        public override void DoOnGUI()
        {
            // Draws only while the position equals the key count, meaning all six keys were hit in
            // order.
            if (_currentPos != _keyCodes.Count)
            {
                return;
            }

            GUI.Box(
            new Rect(Screen.width*0.5f - 150, Screen.height*0.5f - 22 - 11, 300, 66),
            "Project - 'Lake'.\nCompany - 'Northwind Studio'.\nDeveloper - Elbeno Lanberix.\n 19.05.2013 (v1.0)");
        }
    }
}
