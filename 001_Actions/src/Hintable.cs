/*
 * Marks an object as hintable: while enabled it carries the "Hintable" tag, and the visibility
 * callbacks keep it enabled only while it is on screen. It exposes its inspector settings and a
 * list of involved tool names filled in Start. Its blacklist flag is read from the save profile in
 * Start and written there by ToBlackList under a per-scene, per-object key. Instances sort by
 * queue number.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameLogic/Hintable")]
public class Hintable : MonoBehaviour, System.IComparable<Hintable>
{
    public const string TAG = "Hintable";

    [SerializeField]
    private int _queue = 0;
    [SerializeField]
    private bool _topLayer = false;
    [SerializeField]
    private bool _MiniGameDescription = false;
    [SerializeField]
    private GameObject[] _ToolsInvolved;
    [SerializeField]
    private bool _blackList = false;
    [SerializeField]
    private string _messageID = string.Empty;
    
    /// <summary>
    /// Tag the object had before OnEnable replaced it; OnDisable puts it back.
    /// </summary>
    private string _previousTag = string.Empty;
    private List<string> _Toolsname = new List<string>();

    public string MessageID
    {
        get { return _messageID; }
    }

    public int Queue
    {
        get { return _queue; }
    }

    public bool TopLayer
    {
        get { return _topLayer; }
    }

    public bool BlackList
    {
        get { return _blackList; }
    }

    public bool MGDescription
    {
        get { return _MiniGameDescription; }
    }

    public List<string> ToolsInvolved
    {
        get { return this._Toolsname;  }
    }


    #region messages

    private void OnEnable()
    {
        _previousTag = gameObject.tag;
        gameObject.tag = TAG;
    }

    private void OnDisable()
    {
        // The tag is restored, also when the whole object is deactivated, unless something else has
        // changed it meanwhile.
        if (gameObject.tag == TAG)
        {
            gameObject.tag = _previousTag;
        }
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        enabled = false;
    }

    #endregion messages

    #region interface

    #region IComparable

    /// <summary>
    /// other must not be null. Equal Queue values compare as 0.
    /// </summary>
    public int CompareTo(Hintable other)
    {
        // Sorting ascending puts lower queue numbers first, e.g. queues 3, 1, 2 sort to 1, 2, 3.
        if (_queue > other.Queue)
        {
            return 1;
        }

        else if (_queue < other.Queue)
        {
            return -1;
        }

        return 0;
    }

    void Start()
    {
        foreach (GameObject go in _ToolsInvolved)
        {
            _Toolsname.Add(go.name);
        }
        // The key is "Scene(" plus the current level and ")", followed by this object's path, the
        // same key ToBlackList writes; a stored value overrides the inspector's blacklist setting.
        string key = "Scene(" + Services.SaveLoad.CurrentProfile.CurrentLevel + ")";

        key += Utils.GetGameObjectPath(gameObject);

        object result = Services.SaveLoad.CurrentProfile.Hash[key];

        if (result != null)
        {
            _blackList = System.Convert.ToBoolean(result);
        }

    }

    /// <summary>
    /// Changes the flag and records it in the profile table under the key that Start reads.
    /// </summary>
    public void ToBlackList(bool val)
    {
        _blackList = val;

        string key = "Scene(" + Services.SaveLoad.CurrentProfile.CurrentLevel + ")";

        key += Utils.GetGameObjectPath(gameObject);

        Services.SaveLoad.CurrentProfile.Hash[key] = _blackList;
    }

    #endregion IComparable

    #endregion interface
}
