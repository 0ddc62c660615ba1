/*
 * Numbers the book record entries explicitly from 1 to 23, so no entry has value 0 and
 * default(BookContents) matches no named member; because the values are assigned, reordering lines
 * does not change them.
 */
using UnityEngine;

using Actions;

using HUD;


namespace Actions
{
    public enum BookContents
    {
        RecLoc01_1 = 1,
        RecLoc01_2 = 2,
        RecLoc02_1 = 3,
        RecLoc03_1 = 4,
        RecLoc04_1 = 5,
        RecLoc04_2 = 6,
        RecLoc08_1 = 7,
        RecLoc10_1 = 8,
        RecLoc12_1 = 9,
        RecLoc13_1 = 10,
        RecLoc13_2 = 11,
        RecLoc17_1 = 12,
        RecLoc18_1 = 13,
        RecLoc20_1 = 14,
        RecLoc20_2 = 15,
        RecLoc22_1 = 16,
        RecLoc22_2 = 17,
        RecLoc23_1 = 18,
        RecLoc24_1 = 19,
        RecLoc26_1 = 20,
        RecLoc27_1 = 21,
        RecLoc32_1 = 22,
        RecLoc32_2 = 23
    }
}
