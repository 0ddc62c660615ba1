/*
 * Clickable city-map object. On each level load it clears cheat flags at level 2, fills the
 * location list at level 4, resets several PlayMaker globals from level 4 on, and turns its
 * "Control_FSM" machines off or on by game mode and level. CreateMap opens a map prefab with ESC
 * blocked, and DestroyMap plays a menu sound, unblocks ESC and removes it.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

public class CityMap : MonoBehaviour
{
	[SerializeField]
	private GameObject _mapPrefab;

    /// <summary>
    /// Static, so DestroyMap on any instance removes the map that any instance created.
    /// </summary>
    static GameObject _map = null;

    void OnLevelWasLoaded(int level)
    {
        if (level == 2)
        {
            FsmVariables.GlobalVariables.GetFsmBool("00Sys_isCheatOn").Value = false;
            HintsUtil.CheatFlag = false;
        }
        if (level == 4)
        {
            MapUtils.GetInstance();

        }
        if (level >= 4)
        {
            FsmVariables.GlobalVariables.GetFsmBool("00Sys_isOpenDiary").Value = false;
            FsmVariables.GlobalVariables.GetFsmBool("00Sys_isOpenMap").Value = false;
            FsmVariables.GlobalVariables.GetFsmInt("ZoomZoneNumber").Value = 0;
            FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = false;
        }
		// Expert mode always disables the control FSMs; otherwise levels 4–6 disable them, levels
		// above 6 enable them, and levels below 4 leave them unchanged.
		if(Services.SaveLoad.CurrentProfile.GameMode == GameMode.Expert) FsmOff();
		else
		{
			if (level >= 4 && level <= 6)
			FsmOff();
			else
			if (level > 6)
			FsmOn();
		}
    }

    void OnMouseDown()
    {
		// These messages cover Expert mode and levels 4–6, the same cases in which
		// OnLevelWasLoaded turns the FSMs off.
		if(Services.SaveLoad.CurrentProfile.GameMode == GameMode.Expert) Services.HUD.ShowMessageNew(1);
		else
		{
			int level = Application.loadedLevel;
	        if (level == 4 || level == 5)
	            Services.HUD.ShowMessageNew(420);
	        else if (level == 6)
	            Services.HUD.ShowMessageNew(656);
		}
    }

    public void CreateMap()
    {
        int level = Application.loadedLevel;
        FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = true;
        // Page by scene index: level 10 gives 0, level 25 gives 1, level 40 gives 2.
        int curPage = 1;
        if (level >= 39)
            curPage = 2;
        else if (level <= 20)
            curPage = 0;

        FsmVariables.GlobalVariables.GetFsmInt("00Sys_CurMapPage").Value = curPage;
        _map = (GameObject)Instantiate(_mapPrefab);
    }

	private void FsmOff()
	{
		PlayMakerFSM[] allFsm = gameObject.GetComponents<PlayMakerFSM>();
		foreach (var item in allFsm)
		{
			if (item.FsmName.Equals("Control_FSM") && item.Active) item.enabled = false;
		}
	}
	
	private void FsmOn()
	{
		PlayMakerFSM[] allFsm = gameObject.GetComponents<PlayMakerFSM>();
		foreach (var item in allFsm)
		{
			if (item.FsmName.Equals("Control_FSM") && !item.Active) item.enabled = true;
		}
		
	}

    public void DestroyMap()
    {
        if (_map != null)
        {
			FsmVariables.GlobalVariables.GetFsmBool ("00Sys_isESCBlocked").Value = false;
            // The sound coroutine runs on this component rather than on the map, so destroying the
            // map does not stop it.
            StartCoroutine(PlaySound.PlayTestSound("menusnd_27"));
            Destroy(_map);
        }
    }
}
