/*
 * Sends the PlayMaker event "Done" once every listed Element reports its winning digit. Each
 * Element calls WinCheck after a click.
 */
using UnityEngine;
using System.Collections.Generic;

public class L04Safe_Controller : MonoBehaviour {
	
	public List<Element> elements;
	
	public void WinCheck()
	{
		bool win = true;
		foreach (Element ele in elements) {
			win = win && ele.Check();
		}
		
		if(win)
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Done");
		}
	}
}
