/*
 * Fire raises a Handler event only when it has subscribers, so callers such as Action.OnDone need
 * no null check.
 */
using UnityEngine;

public static class EventExtensions
{
    public static void Fire<T>(this Handler<T> myEvent, GameObject sender, T e) where T : System.EventArgs
    {
        Handler<T> myHandler = myEvent;
        if (myHandler != null)
            myHandler(sender, e);
    }

    public static void Fire(this Handler myEvent, GameObject sender, System.EventArgs e)
    {
        Handler myHandler = myEvent;
        if (myHandler != null)
            myHandler(sender, e);
    }
}
