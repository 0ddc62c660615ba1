/*
 * Shows the child objects as a click-through slideshow. Each click slides the next child in from
 * the start position to the origin while the previous one slides out to the finish position. After
 * the last slide the show resets and, if a level ID is set, loads that level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlideShow : MonoBehaviour {

	private bool _sliding = false;

	[SerializeField]
	private Vector3 _start = new Vector3(-1024, 0, 0);

	[SerializeField]
	private Vector3 _finish = new Vector3(0, 1024, 0);

	[SerializeField]
	private float _slidingTime = 0.5f;

	/// <summary>
	/// -1 means no level is loaded after the last slide.
	/// </summary>
	[SerializeField]
	private int _nextLevelID = -1;

	private List<GameObject> _slideList = new List<GameObject>();

	/// <summary>
	/// -1 means no slide is shown, so the first NextSlide brings in child 0.
	/// </summary>
	private int _currentSlide = -1;

	void Awake()
	{
		// All slides begin off-screen at the start position and in child order.
		foreach (Transform child in transform)
		{
			child.position = _start;
			_slideList.Add(child.gameObject);
		}
	}

	void Start()
	{
		StartCoroutine(NextSlide());
	}

	/// <summary>
	/// Unity runs this message as a coroutine. _sliding blocks further clicks until the outgoing
	/// slide finishes.
	/// </summary>
	private IEnumerator OnMouseUp()
	{
		if (enabled && !_sliding)
		{
			_sliding = true;
			yield return StartCoroutine(NextSlide());
			_sliding = false;
		}
		else
		{
			yield return null;
		}
	}

	private IEnumerator NextSlide()
	{
		// The incoming slide is started without waiting; only the outgoing slide below is waited
		// on.
		if (++_currentSlide < _slideList.Count)
		{
			StartCoroutine(UnityEngineExtensions.Slide(_slideList[_currentSlide].transform, this._start, Vector3.zero, _slidingTime));
		}
		else
		{
			// Past the last slide the index resets to -1. The next click starts again from child
			// 0.
			_currentSlide = -1;
		}

		// Skipped for the first slide (no previous one) and after the reset, when the index is -1.
		if (_currentSlide - 1 > -1 && _currentSlide - 1 < _slideList.Count)
		{
			yield return StartCoroutine(UnityEngineExtensions.Slide(_slideList[_currentSlide - 1].transform, Vector3.zero, this._finish, _slidingTime));
		}

		if (_currentSlide == -1 && _nextLevelID != -1)
		{
			Services.LevelLoader.LoadLevel(_nextLevelID);
		}
	}

}
