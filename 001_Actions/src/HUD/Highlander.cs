/*
 * A component base whose OnNewObject raises a static event shared by every instance and subclass,
 * with a null sender and empty arguments.
 */
using System;
using UnityEngine;

namespace HUD
{
    public class Highlander : MonoBehaviour
    {
        protected static event Handler OnNewCome;

        protected void OnNewObject(string QDname)
        {
            OnNewCome.Fire(null, EventArgs.Empty);
        }
    }
}
