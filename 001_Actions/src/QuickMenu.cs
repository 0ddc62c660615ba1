/*
 * Lists the levels known to Services.LevelLoader as clickable entries inside Container, ten per
 * page. Start inverts the loader's name-to-number map into number-to-name, and then runs
 * ShowNewPage. ShowNewPage clears the container, instantiates LinkScenePrefab for each level in
 * the current window, and writes the level name into each entry's FSM "LevelName" string and its
 * TextMesh. It then shows or hides the Next and Prev buttons. _count marks where the next page
 * starts, and PrevPage uses _page to rewind it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// This class defines the behavior of in-game Quick Menu
/// </summary>
public class QuickMenu : MonoBehaviour
{
    public GameObject LinkScenePrefab;
	public Transform Container;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	
	private int _count;
	private Dictionary<int, string> _levels = new Dictionary<int, string>();
    private byte _page;
	private int _maxElements = 10;

    // Use this for initialization
    void Start ()
	{
        // build up level list
        Dictionary<string, int> dict = Services.LevelLoader.Levels;
        foreach (var item in dict)
        {
            // Later code reads _levels[i] for i counting up from _count, so level numbers serve as
            // list positions; a repeated number makes Add throw.
            _levels.Add(item.Value, item.Key);
        }

		_count = 0;

		// start building
        StartCoroutine(ShowNewPage());
	}

	/// <summary>
	/// Destroy current pointers and displays new
	/// </summary>
	/// <returns>The new page.</returns>
	private IEnumerator ShowNewPage()
	{
		NextBtn.SetActive(false);
		PrevBtn.SetActive(false);

		// destroy current
		while(Container.childCount > 0)
		{
			Destroy(Container.GetChild(0).gameObject);
			// Destroy takes effect at the end of the frame, so childCount only drops after this
			// wait; without it the loop would never end.
			yield return new WaitForEndOfFrame();
		}
		
		int endList = _count + _maxElements;
		// Example: _count 20 with 25 levels gives endList 30, clipped to 25, so five entries are
		// shown.
		endList = endList > _levels.Count ? _levels.Count : endList;
		int count = 0;
		for(int i = _count; i < endList; i++)
		{
			GameObject element = Instantiate(LinkScenePrefab) as GameObject;
			element.transform.parent = Container;
			element.transform.localPosition = new Vector3(0, count * -40, 0);
			
			PlayMakerFSM fsm = element.GetComponent<PlayMakerFSM>();
			FsmString[] strFsm = fsm.FsmVariables.StringVariables;
			foreach(FsmString str in strFsm)
			{
				if(str.Name == "LevelName")
				{
                    str.Value = _levels[i];
                    break;
				}
			}
			
			TextMesh tm = element.GetComponent<TextMesh>();
            tm.text = _levels[i];
			BoxCollider boxColl = element.GetComponent<BoxCollider>();
			// The collider is about 17 units wide per character, and centering it at half that
			// width makes it start at the text origin.
			boxColl.size = new Vector3(tm.text.Length * 17, 48, 1);
			boxColl.center = new Vector3((tm.text.Length * 17) / 2, 0, 0);
			count ++;
		}
       
        // _count now points past the shown entries, where NextPage continues.
        _count = endList;

        if(_count < _levels.Count)
		{
			NextBtn.SetActive(true);
		}
		
		// _count - count is the first index on this page, so a value above 0 means earlier pages
		// exist.
		if(_count - count > 0)
		{
			PrevBtn.SetActive(true);
		}
	}

	private void NextPage()
	{
		StartCoroutine(ShowNewPage());
		_page ++;
	}
	
	private void PrevPage()
	{
		_page --;
		// Example: from the second page, _page goes from 1 to 0 and _count to 0, so the first ten
		// levels are rebuilt.
		_count = _page * _maxElements; 
		StartCoroutine(ShowNewPage());
	}
}
