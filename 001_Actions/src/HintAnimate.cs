/*
 * Shows hint step sprites one after another over a time budget that depends on the game mode.
 * Seconds already spent are stored in the profile's HintTime, so a reload shows earned steps at
 * once and fades in the rest. ResetAndStart hides every step, blocks the light and button
 * colliders, counts seconds through CheckTime and runs ResumeAnim; when ResumeAnim ends, the
 * colliders come back and IsFullHint is set. DepthFirstSearch walks a level adjacency matrix to
 * pick a level to point at.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DepthFirstSearch
{
    private int _start;
    private int _end;
    private Dictionary<int, int[]> _levelMap;
    private bool[] _visited;
    private int[,] _matrixMap;
    private List<int> _path;
    private int _matrixSize = 32;
    public DepthFirstSearch(int start, int end, Dictionary<int, int[]> levelMap)
    {
        _start = start;
        _end = end;
        _levelMap = levelMap;
    }

    /// <summary>
    /// Uses the last occurrence of _end in the search order, then walks back to the first entry for
    /// which HintsUtil.isConnected with _start holds; if _end never appears or nothing matches, it
    /// returns 0.
    /// </summary>
    public int GetPath()
    {
        StartDepthFirstSearch();
        int[] path = _path.ToArray();
        int i = _path.Count - 1;
        for (; i >= 0; i--)
        {
            if (path[i] == _end)
            {
                break;
            }
        }
        for (int j = i; j >= 0; j--)
        {
            if (HintsUtil.isConnected(_start, path[j], _levelMap))
            {
                return path[j];
            }
        }
        return 0;
    }

    /// <summary>
    /// Must run before DFS, since it creates the _visited and _path state that DFS reads; levels
    /// are 1-based while matrix indices are 0-based.
    /// </summary>
    public void StartDepthFirstSearch()
    {
        _visited = new bool[_matrixSize];
        for (int i = 0; i < _matrixSize; i++)
        {
            _visited[i] = false;
        }
        _matrixMap = HintsDB.LevelMapMatrix();
        _path = new List<int>();
        DFS(_start - 1);
    }

    /// <summary>
    /// Records levels in pre-order, trying neighbours in ascending index order, so _path holds the
    /// order in which levels were reached.
    /// </summary>
    public void DFS(int levelIndex)
    {
        _path.Add(levelIndex + 1);
        _visited[levelIndex] = true;
        for (int i = 0; i < _matrixSize; i++)
        {
            if (_matrixMap[levelIndex, i] != 0 && !_visited[i])
            {
                DFS(i);
            }
        }
    }
}
public class HintAnimate : MonoBehaviour
{
    public exSprite[] steps;
    public GameObject lightObject;
    public GameObject button;
    private float _time;
    private float _stepTime;

    private void OnStart()
    {
    }

    private void OnLevelWasLoaded(int index)
    {
        // Lower scene indices leave the hint untouched.
        if (index >= 3)
        {
            foreach (exSprite step in steps)
            {
                step.Invoke("Awake", 0);
            }
            Init();
            // A hint already fully shown gets the whole budget as elapsed time; in Casual, 30 / 5
            // gives six steps shown at once.
            if (Services.SaveLoad.CurrentProfile.IsFullHint)
            {
                Services.SaveLoad.CurrentProfile.HintTime = _time;
            }
            ResetAndStart(false);
        }
    }

    private void Init()
    {
        if (Services.SaveLoad.CurrentProfile.GameMode == GameMode.Casual)
        {
            _time = 30.0f; //30
        }
        else if (Services.SaveLoad.CurrentProfile.GameMode == GameMode.Advanced)
        {
            _time = 60.0f; //60
        }
        else
        {
            _time = 0.0f;
        }
        // Example: Casual mode with 6 steps gives 5 seconds per step. Other modes give 0, and the
        // fades then end immediately.
        _stepTime = _time / steps.Length;
    }
    
    /// <summary>
    /// Passing false keeps the saved HintTime, so the next ResumeAnim resumes where it left off.
    /// </summary>
    private void Reset(bool reset)
    {
        StopAllCoroutines();
        CancelInvoke("CheckTime");
        if (reset)
        {
            Services.SaveLoad.CurrentProfile.HintTime = 0;            
        }
        foreach (exSprite step in steps)
        {
            var color = step.color;
            color.a = 0.0f;
            step.color = color;
        }
    }

    private IEnumerator FadeIn(exSprite sprite, float duration)
    {
        float pointInTime = 0;
        while (pointInTime <= duration)
        {
            var color = sprite.color;
            color.a = Mathf.Lerp(0.0f, 1.0f, pointInTime/duration);
            sprite.color = color;
            pointInTime += Time.deltaTime;
            yield return null;
        }
    }

    public void ResetAndStart(bool reset = true)
    {
        lightObject.collider.enabled = false;
        button.collider.enabled = false;
        Reset(reset);
        // Adds one to HintTime each second while the steps are being revealed.
        InvokeRepeating("CheckTime", 1.0f, 1.0f);
        StartCoroutine(ResumeAnim());
    }

    private IEnumerator ResumeAnim()
    {
        exSprite[] sprites = steps;

        // Steps already earned are derived from saved seconds; with HintTime 12 and stepTime 5,
        // shownCount rounds to 2, so two steps show at once and the rest fade in. A step time of 0
        // (Expert) shows every step at once. shownCount above steps.Length makes the arrays invalid.
        int shownCount = _stepTime > 0 ? Mathf.RoundToInt(Services.SaveLoad.CurrentProfile.HintTime/_stepTime) : steps.Length;
        exSprite[] remaining = new exSprite[sprites.Length - shownCount];
        exSprite[] shown = new exSprite[shownCount];

        System.Array.Copy(sprites, shownCount, remaining, 0, sprites.Length - shownCount);
        sprites = remaining;

        System.Array.Copy(steps, shown, shownCount);

        foreach (exSprite step in shown)
        {
            Color newColor = step.color;
            newColor.a = 1.0f;
            step.color = newColor;
        }

        foreach (exSprite sprite in sprites)
        {
            StartCoroutine(FadeIn(sprite, _stepTime));
            yield return new WaitForSeconds(_stepTime);
            // Once the last step has appeared, every step except the final two is hidden again.
            if (sprite.Equals(steps[steps.Length - 1]))
            {
                for (int i = 0; i < steps.Length - 2; i++)
                {
                    Color newColor = steps[i].color;
                    newColor.a = 0.0f;
                    steps[i].color = newColor;
                }
            }
        }
        
        lightObject.collider.enabled = true;
        button.collider.enabled = true;
        // Counting stops here, so HintTime stays at the seconds spent when the last step appeared.
        CancelInvoke("CheckTime");
        // The sound plays only the first time the hint completes.
        if (!Services.SaveLoad.CurrentProfile.IsFullHint)
        {
            StartCoroutine(PlaySound.PlayTestSound("menusnd_15"));
        }
            
        Services.SaveLoad.CurrentProfile.IsFullHint = true;
    }

    private void CheckTime()
    {
        Services.SaveLoad.CurrentProfile.HintTime += 1;
    }

    /// <summary>
    /// Sets a one-second budget and zeroes HintTime; Init is not called here, so this budget lasts
    /// until the next level load.
    /// </summary>
    public void Cheat()
    {
        _time = 1.0f;
        _stepTime = _time/steps.Length;
        ResetAndStart();
    }

    public void ActivateHint(bool val)
    {
        if (val)
        {
            ResetAndStart(false);
        }
        else
        {
            // Only stops counting seconds; a running ResumeAnim keeps fading the steps in.
            this.CancelInvoke("CheckTime");
        }
    }
}
