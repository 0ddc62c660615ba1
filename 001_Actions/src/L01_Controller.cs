/*
 * Runs a dial puzzle on a disc of 20 positions, 18 degrees each, turned by tiles; the four numbers
 * in winNums must be reached in order. Each target reached hides its lamp and that lamp's
 * children, and hides the next lamp's own renderer. When all four are won, Global_MGSkip goes to
 * the PlayMakerFSM on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class L01_Controller : MonoBehaviour
{
    public GameObject disc;
    public int[] winNums;
    private int currentNum = 1;
    private bool[] wins = new bool[4];

    public List<Renderer> lamps;

    private void Start()
    {
    }

    private void StartGame()
    {
        lamps[0].enabled = false;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void DiscRotate(int num)
    {
        //block
        UtilsMG.Block();

        // Input stays blocked until the tween ends; the position wraps into 1..20, e.g. 18 + 5 =
        // 23 becomes 3 and 2 - 5 = -3 becomes 17.
        float rotVal = num*18;
        currentNum += num;
        if (currentNum > 20)
        {
            currentNum -= 20;
        }
        else if (currentNum < 1)
        {
            currentNum += 20;
        }

        iTween.RotateAdd(disc, iTween.Hash(
			"x", 0f,
			"y", 0f,
			"z", rotVal,
			"time", 1f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", (System.Action<object>)(x => 
			{
				Check();
				Debug.Log("num = " + currentNum);
				//unblock
				UtilsMG.BlockOff();
			})));
    }

    private void Check()
    {
        if (currentNum == winNums[0])
        {
            foreach (Transform child in lamps[0].transform)
            {
                child.renderer.enabled = false;
            }
            //disable loupe
            lamps[0].enabled = false;
            //turn on next loupe
            wins[0] = true;
            lamps[1].enabled = false;
        }

        for (int i = 1; i < 4; i++)
        {
            // A target counts only once the previous one is won; wins are cleared only by
            // FullReset.
            if (wins[i - 1] && (currentNum == winNums[i]))
            {
                lamps[i].enabled = false;
                foreach (Transform child in lamps[i].transform)
                {
                    child.renderer.enabled = false;
                }
                wins[i] = true;

                if (i < 3)
                {
                    lamps[i + 1].enabled = false;
                }
            }
        }

        if (wins[0] && wins[1] && wins[2] && wins[3])
        {
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
        }
    }

    public void FullReset()
    {
        wins[0] = wins[1] = wins[2] = wins[3] = false;
        currentNum = 1;
        disc.transform.localRotation = Quaternion.identity;
        for (int i = 0; i < 4; i++)
        {
            lamps[i].enabled = true;
            foreach (Transform child in lamps[i].transform)
            {
                child.renderer.enabled = true;
            }
        }

        // After all lamps and children are restored, only lamps[0]'s own renderer is hidden again,
        // as in StartGame.
        lamps[0].enabled = false;
    }
}
