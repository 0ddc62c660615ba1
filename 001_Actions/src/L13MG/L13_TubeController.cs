/*
 * A tube is solved when every fragment in it is at step 0. It then turns off those fragments'
 * colliders so they can no longer be clicked, sends "Done" and decrements the main counter.
 * WinRotate tweens every fragment back to zero rotation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L13MG
{
public	class L13_TubeController : MonoBehaviour {
		
		public List<L13_Fragment> fragments;
		public L13_Controler mainController;
		
		public bool Check()
		{
			bool result = true;

			foreach (L13_Fragment f in fragments)
			{
				result = result && f.Check();
			}

			if(result)
			{
				foreach (L13_Fragment f in fragments)
				{
					f.collider.enabled = false;
				}
				PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
				fsm.Fsm.Event("Done");
				mainController.Check();
			}
			return result;
		}
		
		public void WinRotate(float time)
		{
			foreach (L13_Fragment f in fragments)
			{
				f.RotateToWin(time);
			}
		}
	}
}
