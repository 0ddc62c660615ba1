/*
 * Applies the current profile's full-screen setting at start. On request, it loads the current
 * profile if one exists, or otherwise sends the PlayMaker FSM the event that opens the profile
 * window.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	[SerializeField]
	private GameObject _servicesPrefab;

	private PlayMakerFSM _fsm;
	
	private void Awake()
	{
		_fsm = GetComponent<PlayMakerFSM>();
	}
	
	private void Start()
	{
		Screen.fullScreen = Services.SaveLoad.CurrentProfile.IsFullScreen;
	}

	private void CheckExistingOfCurrentProfile()
	{
		if (!Services.SaveLoad.CurrentProfileExists())
		{
			_fsm.Fsm.Event("CallProfileWin");
		}
		else
		{
			Services.SaveLoad.LoadCurrentProfile(false);
		}
    }
}
