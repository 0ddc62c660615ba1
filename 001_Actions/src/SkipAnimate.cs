/*
 * Fills a row of sprites over a time set by game mode: 60 s in Casual, 120 s in Advanced and 0
 * otherwise. The light and button colliders stay off until the fill ends. Each step fades in over
 * _stepTime, and the next step starts after that wait; at the end a sound plays and the colliders
 * come back. The F5 and F1 cheat keys are also handled here.
 */
using System;
using System.Collections;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using System.Collections.Generic;

public class SkipAnimate : MonoBehaviour
{
	private float _time;
	public exSprite[] steps;
	public GameObject lightObject;
	public GameObject button;
	private float _stepTime;

	private void Init()
	{
		if (GameMode.Casual == Services.SaveLoad.CurrentProfile.GameMode)
		{
			_time = 60f;
		}
		else if (GameMode.Advanced == Services.SaveLoad.CurrentProfile.GameMode)
		{
			_time = 120f;
		}
		else
		{
			_time = 0f;
		}
	}

	private void AwakeSprites()
	{
		foreach (exSprite sp in steps)
		{
			sp.Invoke("Awake", 0f);
		}
	}

	// Use this for initialization
	private void Start()
	{
		Init();
		// E.g. Casual with 4 steps gives 15 s per step.
		_stepTime = _time / steps.Length;
		ResetAndStart();
	}

    private void OnEnable()
    {
        Start();
        AwakeSprites();
    }

	// Update is called once per frame
	private void Update()
	{
        if (Input.GetKeyDown(KeyCode.F5) && HintsUtil.CheatFlag && Application.loadedLevel >= 4)
        {
            UnityEngine.Object quickMenu = GameObject.FindObjectOfType(typeof(QuickMenu));
            if (quickMenu == null)
            {
                UnityEngine.Object.Instantiate(Resources.Load("Prefabs/QuickMenu") as GameObject);
            }
        }
		if (Input.GetKeyUp(KeyCode.F1))
		{
			if (HintsUtil.CheatFlag)
			{
				HintsUtil.CheatFlag = false;
				FsmVariables.GlobalVariables.GetFsmBool("00Sys_isCheatOn").Value = false;
				Services.HUD.ShowMessageNew(141);
			}
			else
			{
				HintsUtil.CheatFlag = true;
				FsmVariables.GlobalVariables.GetFsmBool("00Sys_isCheatOn").Value = true;
				Services.HUD.ShowMessageNew(122);
			}
		}
	}

	private void Reset()
	{
		// Stops the running fill and fades, then makes every sprite transparent.
		StopAllCoroutines();
		foreach (exSprite sp in steps)
		{
			Color color = sp.color;
			color.a = 0f;
			sp.color = color;
		}
	}

	private IEnumerator FadeIn(exSprite sp, float duration)
	{
		float pointInTime = 0;
		while (pointInTime <= duration)
		{
			Color color = sp.color;
			// A zero duration, as in modes other than Casual and Advanced, shows the sprite at
			// full alpha at once.
			color.a = duration > 0 ? Mathf.Lerp(0.0f, 1.0f, pointInTime/duration) : 1.0f;
			sp.color = color;

			pointInTime += Time.deltaTime;
			yield return null;
		}
	}

	public void ResetAndStart()
	{
		// _stepTime is taken from _time before Init resets it, so Cheat's 1 s survives this call:
		// 4 steps give 0.25 s each.
		_stepTime = _time / steps.Length;
		Init();

		lightObject.collider.enabled = false;
		button.collider.enabled = false;
		Reset();
		StartCoroutine(ResumeAnim());
	}

	private IEnumerator ResumeAnim()
	{
		foreach (exSprite sprite in steps)
		{
			StartCoroutine(FadeIn(sprite, _stepTime));

			yield return new WaitForSeconds(_stepTime);
			if (sprite.Equals(steps[steps.Length - 1]))
			{
				// After the last step, all but the final two sprites are made transparent again.
				for (int i = 0; i < steps.Length - 2; i++)
				{
					Color color = steps[i].color;
					color.a = 0;
					steps[i].color = color;
				}
			}
		}

		lightObject.collider.enabled = true;
		button.collider.enabled = true;
		StartCoroutine(PlaySound.PlayTestSound("menusnd_15"));
    }

	public void Cheat()
	{
		_time = 1f;
		_stepTime = _time/ steps.Length;
		ResetAndStart();
	}
}
