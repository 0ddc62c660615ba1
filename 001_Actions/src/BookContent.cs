/*
 * Builds book pages from the serialized Contents list in the order given by the profile's
 * "BookRecords" list, and hands the clones to a PlayMaker FSM on the same object. Awake finds the
 * FSM's CurrentPage and NextPage GameObject variables, copies the saved ids into _contentOrder,
 * and fills the FSM's TotalPages and MaxPermit ints. The FSM then calls GetPage, GetNextPage or
 * GetPrevPage with a page index. Each of these maps the index to a saved id, then to the Contents
 * entry whose NAME text equals it, and instantiates that entry. Init must run before any page
 * call, because every lookup uses the state it sets.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;



/// <summary>
/// Book content.
/// </summary>
public class BookContent : MonoBehaviour 
{
	private PlayMakerFSM _fsm;
	/// <summary>
	/// Filled only by GetPage, while _nextPage receives the clone from both GetNextPage and
	/// GetPrevPage.
	/// </summary>
	private FsmGameObject _currentPage;
	private FsmGameObject _nextPage;

	/// <summary>
	/// Number of pages the player can reach, equal to the count of saved records and not to
	/// Contents.Count.
	/// </summary>
	private int _totalContent;

    [SerializeField] private List<ContentOptions> Contents = new List<ContentOptions>();    // content
    private List<string> _contentOrder = new List<string>();        // content arrange by # day

	private void Awake()
	{
		Init();
	}

    /// <summary>
    /// Init this instance.
    /// </summary>
	private void Init()
	{
        _fsm = GetComponent<PlayMakerFSM>();
        // get current page object container
        foreach(FsmGameObject variable in _fsm.FsmVariables.GameObjectVariables)
        {
            if(variable.Name == "CurrentPage")
            {
                _currentPage = variable;
            }

            if(variable.Name == "NextPage")
            {
                _nextPage = variable;
            }
        }

        // The as cast yields null when the key holds no List<string>.
        List<string> records = Services.SaveLoad.CurrentProfile.Hash["BookRecords"] as List<string>;

        if(records == null)
        {
            // Storing the new empty list in the profile means the key exists from now on, and the
            // book starts with zero pages.
            records = new List<string>();
            Services.SaveLoad.CurrentProfile.Hash["BookRecords"] = records;
        }

        // Clearing first keeps ids from an earlier Init from being added twice.
        _contentOrder.Clear();

        foreach(string record in records)
        {
            _contentOrder.Add(record);
        }     

		_totalContent = _contentOrder.Count;

		foreach(FsmInt variable in _fsm.FsmVariables.IntVariables)
		{
			if(variable.Name == "TotalPages")
			{
                // TotalPages counts every content entry, while MaxPermit is the last reachable
                // index: 3 saved records give 2, and none give -1.
                variable.Value = Contents.Count;
			}
			if(variable.Name == "MaxPermit")
			{
				variable.Value = _totalContent - 1;
			}
		}
	}

    /// <summary>
    /// Gets the next page.
    /// </summary>
    /// <param name="currentPage">Current page.</param>
	public void GetNextPage(int currentPage)
	{
		// Example: currentPage 2 with _totalContent 3 becomes 3, fails the check, and _nextPage
		// keeps its previous object.
		currentPage++;
		if(currentPage < _totalContent)
		{
			_nextPage.Value = Object.Instantiate(Contents[GetPosition(currentPage)].gameObject) as GameObject;
		}
    }

    /// <summary>
    /// Gets the previous page.
    /// </summary>
    /// <param name="currentPage">Current page.</param>
	public void GetPrevPage(int currentPage)
	{
		currentPage--;
		if(currentPage >= 0)
		{
			_nextPage.Value = Object.Instantiate(Contents[GetPosition(currentPage)].gameObject) as GameObject;
		}
    }

    /// <summary>
    /// Gets the page.
    /// </summary>
    /// <param name="pageNr">Page nr.</param>
	public void GetPage(int pageNr)
	{
		if(pageNr < _totalContent)
        {
			_currentPage.Value = Object.Instantiate(Contents[GetPosition(pageNr)].gameObject) as GameObject;
		}
	}

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="pageNr">Page nr.</param>
    private int GetPosition(int pageNr)
    {
        // Turns a page index into a saved id, then searches Contents linearly for it, so the first
        // entry with that NAME wins.
        string pageId = _contentOrder[pageNr];

        for(int i = 0; i < Contents.Count; i ++)
        {
            if(Contents[i].NAME.ToString() == pageId)
                return i;
        }
        // -1 means no Contents entry has that name.
        return -1;
    }
}
