/*
 * Counts down solved tubes: each Check call decrements tubesCount and, at zero or below, sends
 * "Global_MGSkip".
 */
using UnityEngine;

namespace L13MG
{
	public class L13_Controler : MonoBehaviour
	{
		public int tubesCount = 3;
		
		public void Check()
		{
			tubesCount --;
			if(tubesCount <=0)
			{
				PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
				fsm.Fsm.Event("Global_MGSkip");
			}
		}
	}
}
