/*
 * Service contract for the HUD: start and finish events for sliding away and sliding back,
 * activation events, and accessors for its tabs, toggles, book, GameObject and camera.
 */
using UnityEngine;

using Actions;
using HUD;
using HUD.QuestDevice;


public interface IHUD : IService
{
    event Handler onSlidingAway;
    event Handler onSlidedAway;

    event Handler onSlidingBack;
    event Handler onSlidedBack;

    event Handler onActivated;
    event Handler onDeactivated;

    TabList TabList { get; }
    TabInventory TabInventory { get; }

    Toggle TabsToggle { get; }
    Toggle MenuToggle { get; }

    Book Book { get; }

    GameObject gameObject { get; }

    Camera Camera { get; }
}
