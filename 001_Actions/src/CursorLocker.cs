/*
 * Counts rapid left clicks and, once _maxClicks land with no gap longer than _resetTime, starts
 * the cursor's BlowUp for _lockTime, calls SuperShaherMaher, waits out the lock and counts again.
 * Start subscribes to HiddenObject.onCollapsing so any collapse clears the count. Awake gathers
 * the HiddenObject set that both shuffles use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CursorLocker : MonoBehaviour
{
    private List<HiddenObject> _hiddenObjects = new List<HiddenObject>();
    private int _nClicks;
    private float _lastClickTime;

    [SerializeField]
    private int _maxClicks = 8128;

    [SerializeField]
    private float _lockTime = 2;

    [SerializeField]
    private float _resetTime = 1;

    private void Awake()
    {
        HiddenObject[] found = FindObjectsOfType(typeof(HiddenObject)) as HiddenObject[];
        if (found != null)
            _hiddenObjects.AddRange(found);
    }

    /// <summary>
    /// Removes every label over 2 seconds, then rebuilds. Collapsed or consistent objects get their
    /// labels back, random others fill the remaining NMaxHiddenObjects slots, and the shared
    /// counters are updated.
    /// </summary>
    private IEnumerator ShaherMaher()
    {
        List<HiddenObject> uniqueHOs = new List<HiddenObject>();
        List<HiddenObject> collectibleHOs = new List<HiddenObject>();

        int nCollected = 0;
        foreach (HiddenObject ho in _hiddenObjects)
        {
            if (ho.Collapsed)
                nCollected++;

            float time = 2f;

            if (ho.Collapsed || ho.Consistent)
            {
                uniqueHOs.Add(ho);
                ho.RemoveTextLabel(time, false);
            }
            else
            {
                collectibleHOs.Add(ho);
                ho.RemoveTextLabel(time, true);
            }
        }

        // Waits a little longer than the 2-second time handed to each RemoveTextLabel before
        // rebuilding.
        yield return new WaitForSeconds(2.1f);

        Services.HUD.TabList.SoftReset();
        foreach (HiddenObject ho in uniqueHOs)
        {
            ho.AddTextLabel();
        }

        var rnd = new System.Random((int) System.DateTime.Now.Ticks);
        List<HiddenObject> remainingHOs = collectibleHOs.FindAll(x => !x.Collapsed && !x.Consistent);
        // Take with a zero or negative count yields nothing, so no random picks are added once
        // unique objects fill the limit; e.g. a limit of 10 with 4 unique allows up to 6.
        IEnumerable<HiddenObject> takenHOs = (from x in remainingHOs orderby rnd.Next() select x).Take(
            HiddenObject.NMaxHiddenObjects - uniqueHOs.Count);
        foreach (HiddenObject ho in takenHOs)
        {
            ho.AddTextLabel();
        }

        HiddenObject.NCollectedObjects = nCollected;
        HiddenObject.NHiddenObjects = HiddenObject.NMaxHiddenObjects;
    }

    /// <summary>
    /// Skipping collapsed or consistent objects, hands each collectible one a distinct, randomly
    /// chosen uncollectible one through ChangeTextLabel with zero time; ordering by rnd.Next()
    /// shuffles before Take.
    /// </summary>
    private void SuperShaherMaher()
    {
        var collectibleHOs = new List<HiddenObject>();
        var uncollectibleHOs = new List<HiddenObject>();

        foreach (HiddenObject ho in _hiddenObjects)
        {
            if (ho.Collapsed || ho.Consistent)
                continue;

            if (ho.Collectible)
                collectibleHOs.Add(ho);
            else
                uncollectibleHOs.Add(ho);
        }

        var rnd = new System.Random((int) System.DateTime.Now.Ticks);
        IEnumerable<HiddenObject> takenHOs =
            (from x in uncollectibleHOs orderby rnd.Next() select x).Take(collectibleHOs.Count);

        List<HiddenObject> targets = takenHOs.ToList();

        // Requires at least as many uncollectible objects as collectible ones, since targets[i] is
        // read for each collectible one.
        var nSwaps = collectibleHOs.Count;
        for (var i = 0; i < nSwaps; i++)
        {
            collectibleHOs[i].ChangeTextLabel(targets[i], 0f);
        }
    }

    private IEnumerator Start()
    {
        HiddenObject.onCollapsing += OnCollapsing;

        yield return StartCoroutine("Execute");
    }

    private IEnumerator Execute()
    {
        while (_nClicks < _maxClicks)
        {
            // A gap of more than _resetTime seconds restarts the count, so only an unbroken burst
            // reaches _maxClicks; e.g. with _resetTime 1, a 1.5-second pause drops it to 0.
            if (Time.time - _lastClickTime > _resetTime)
                _nClicks = 0;

            if (Input.GetMouseButtonDown(0))
            {
                _lastClickTime = Time.time;
                _nClicks++;

                var pos = (Vector2) Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
                // Clicks below y = -255 in GUI-camera world space clear the count rather than add
                // to it.
                if (pos.y < -255)
                    _nClicks = 0;
            }

            yield return null;
        }

        // BlowUp runs without being awaited; the lock wait comes from WaitToUnlock, after which a
        // new Execute starts counting from zero.
        StartCoroutine(Services.Cursor.BlowUp(_lockTime));
        yield return StartCoroutine("WaitToUnlock");
        StartCoroutine("Execute");
    }

    private IEnumerator WaitToUnlock()
    {
        _nClicks = 0;
        SuperShaherMaher();
        yield return new WaitForSeconds(_lockTime);
    }

    private void OnCollapsing(GameObject go, EventArgs e)
    {
        _nClicks = 0;
    }
}
