using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cycles a list of renderers so exactly one frame is visible at a time; frames must hold at least
/// one entry.
/// </summary>
public class SheetAnimation : MonoBehaviour
{
    public float time = 0.1f;
    public bool move = true;
    public float moveTime = 1.0f;
    public bool play = true;
    public Vector3 target;

    public List<Renderer> frames;

    // Use this for initialization
	private void Start ()
	{
	    foreach (var frame in frames)
	    {
	        frame.enabled = false;
	    }
	    frames[0].enabled = true;
        StartCoroutine(Play());
        if (move)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", target, "isLocal", true, "time", moveTime,
                "easetype", iTween.EaseType.linear));
        }
	}
	
	// Update is called once per frame
	private void Update () {

    }

    private IEnumerator Play(bool repeat = true)
    {
        Renderer previous = frames[0];
        while (play)
        {
            foreach (Renderer frame in frames)
            {
                // previous starts as the first frame, so on the first pass hiding previous and showing
                // the same frame leaves it visible.
                previous.enabled = false;
                frame.enabled = true;
                previous = frame;

                yield return new WaitForSeconds(time);
            }
            // With repeat false the loop ends after one full pass, leaving the last frame shown.
            play = repeat;
        }
    }

    public void StopAnim()
    {
        play = false;
    }
    public void StartAnim(bool repeat = true)
    {
        play = true;
        // Calling this while a pass is still running starts a second coroutine alongside it.
        StartCoroutine(Play(repeat));
    }
  
}
