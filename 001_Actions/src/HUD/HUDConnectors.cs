/*
 * Declares HUD callback signatures and IConnector, whose OnCall, like TriggerConnector, takes an
 * untyped object that receivers must cast.
 */
using UnityEngine;
using System;

namespace HUD
{
    public delegate bool ReturnSomeBool ();
    public delegate void OnMainCameraMove ();
    public delegate void OnCloseBtn (bool withAbort);
    public delegate void OnToolAppliedCall (String id);
    public delegate void TriggerConnector (System.Object data);

    public interface IConnector
    {
        void OnCall (System.Object data);
    }
}
