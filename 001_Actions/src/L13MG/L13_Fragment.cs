/*
 * Rotates pipe pieces in quarter-turn steps 0 to 3. MgUtils turns a step into 0, 90, 180 or 270
 * degrees, and any other value into 0. Start applies initPos and hides the hover child, and
 * hovering swaps which of the two renderers is visible. A click advances the step, tweens to the
 * new angle and makes every linked tube recheck. Step 0 counts as solved.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L13MG
{
	public static class MgUtils
	{
		public static float GetRotationByValue(int step)
		{

			switch (step) {
			case 0:
				return 0;
			case 1:
				return 90;
			case 2:
				return 180;
			case 3:
				return 270;
			}
			return 0;
		}
	}

	public class L13_Fragment : MonoBehaviour
	{
		public List<L13_TubeController> tubeController;

		Vector3 angle = Vector3.zero;
		Vector3 _init = Vector3.zero;

		private int _currentPos = 0;
		public int initPos =1;

		private Transform _over;

		// Use this for initialization
		void Start ()
		{
			_currentPos = initPos;

			_over = transform.GetChild(0);
			_over.renderer.enabled = false;

			angle.z = MgUtils.GetRotationByValue(initPos);
			transform.Rotate(angle);
		}

		void OnMouseDown()
		{
			StartCoroutine (PlaySound.PlayTestSound ("S13_hose01"));
			Rotate();
			
			foreach (L13_TubeController tube in tubeController) {
				tube.Check();
			}
		}
		
		private void OnMouseEnter()
		{
			_over.renderer.enabled = true;
			renderer.enabled = false;
		}
		
		private void OnMouseExit()
		{
			_over.renderer.enabled = false;
			renderer.enabled = true;
		}
		
		private void Rotate()
		{
			
			_currentPos ++;
			// Wraps around, so step 3 (270 degrees) goes back to step 0 (0 degrees).
			if(_currentPos == 4)
			{
				_currentPos = 0;
			}
			
			
			angle.z = MgUtils.GetRotationByValue(_currentPos);
			
			iTween.RotateTo(gameObject, angle, .5f);
		}
		
		public bool Check()
		{
			return _currentPos == 0;
		}
		
		public void RotateToWin(float time)
		{
			// _init is never changed, so this tweens the local rotation to zero.
			iTween.RotateTo(gameObject, iTween.Hash("rotation", _init, "time", time, "easetype", iTween.EaseType.linear, "islocal", true));
		}
	}
}
