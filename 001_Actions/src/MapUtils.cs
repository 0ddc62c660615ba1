/*
 * Static access to the per-location state list in the current profile. GetInstance fills an empty
 * list with zeros, and SetState writes single entries. GetLocState reports 4 for the location that
 * matches the loaded scene or HintsUtil's current location, and 3 for the location named by
 * HintsUtil's first item. Any other location gets its saved value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public static class MapUtils
{
    public static void GetInstance()
    {
        // Runs only on an empty list, so a list that already holds states is left unchanged.
        if (PlayerLocStateList.Count == 0)
        {
            // The size comes from Capacity, not Count, so a list made with capacity 33 gets zeros
            // at indices 0 to 32.
            for (int i = 0; i < PlayerLocStateList.Capacity; i++)
            {
                PlayerLocStateList.Insert(i, 0);
            }
        }
    }

    public static int GetLocState(int locNo)
    {
        // For certain locations, a matching loaded scene makes that location the current one (4);
        // locations 22 and 32 each accept either of two scenes.
        if(locNo == 4)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("Table")) return 4;
        }
        if (locNo == 5)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("Car")) return 4;
        }
        if(locNo == 7)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Panel")) return 4;
        }
        if (locNo == 11)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Idol")) return 4;
        }
        if (locNo == 13)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Potion")) return 4;
        }
        if (locNo == 14)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Gear")) return 4;
        }
        if (locNo == 16)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Puzzle")) return 4;
        }
        if (locNo == 18)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Origin")) return 4;
        }
        if (locNo == 21)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("MG_Pottery")) return 4;
        }
        if(locNo == 22)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("Cave") || nameScene.Equals("MG_InTemple")) return 4;
        }
        if (locNo == 24)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("Bas")) return 4;
        }
        if (locNo == 27)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("FirePlace")) return 4;
        }
        if (locNo == 32)
        {
            string nameScene = UnityEngine.Application.loadedLevelName;
            if (nameScene.Equals("Balloon") || nameScene.Equals("MG_Tomb")) return 4;
        }
        // Scene matches are checked first; a location equal to HintsUtil.GetCurrLoc() also reports
        // 4.
        if (locNo == HintsUtil.GetCurrLoc()) return 4;
        // Characters 1–2 of the first item's name are parsed as a location number, so "x14" gives
        // 14; a shorter name or non-digit characters there throw.
        if (locNo == Int32.Parse(HintsUtil.GetFirstItemName(true).Substring(1, 2))) return 3;
        // The index must be below the list's Count.
        return PlayerLocStateList[locNo];
    }

    public static void SetState(int locIndex, int stateValue)
    {
        // The entry must already exist; SetState cannot grow the list.
        PlayerLocStateList[locIndex] = stateValue;
    }

    public static List<int> PlayerLocStateList
    {
        get{ return Services.SaveLoad.CurrentProfile.PlayerLocStateList; }
    }
}
