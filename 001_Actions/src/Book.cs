/*
 * Keeps the player's task lists in the current profile's hash under "ActiveTasks" and "DoneTasks",
 * passes each addition and completion to a TaskLift display, and opens or closes an instantiated
 * book object while setting a global PlayMaker flag that blocks the escape key. Task ids are first
 * turned into localized titles, and the titles, not the ids, are what get stored and compared.
 * AddTask ignores a title already in either list, so a finished task cannot become active again.
 * RemoveTask records a title as done whether or not it was active. The frame coroutines step the
 * sprite sheet forward from _startingFrame or backward from the last frame, waiting each frame's
 * delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (BoxCollider))]
public class Book : Serializable 
{
    [SerializeField]
    private SpriteSheet _spriteSheet;

    [SerializeField]
    private float[] _frameDelays;

    [SerializeField]
    private int _startingFrame;

    [SerializeField]
    private ShowTask _taskPrefab;

    [SerializeField]
    private GameObject _openBookPrefab;

    private GameObject _openBook;

    private bool _bookIsShow = false;

    [SerializeField]
    private Vector3 _stratPos = Vector3.zero;

    [SerializeField]
    private float _spasing = 26;

    private Vector3 currentPos;

    private List <ShowTask> _showTasks = new List <ShowTask>();

    private int m_current;

    private int currentFrame;

    [SerializeField]
    private TaskLift _taskLiftSystem;

    /// <summary>
    /// Without a main camera, setup stops before the delays or currentPos are filled in.
    /// </summary>
    protected override void OnAwake(Hashtable sdm)
    {
        Camera main = Camera.main;
        
        if (main == null)
        {
            return;
        }
        
        // When no delays are serialized, each sprite sheet frame gets 0.2 seconds, so a 5-frame
        // sheet plays through in 1 second.
        if (_frameDelays == null)
        {
            _frameDelays = new float[_spriteSheet.nFrames];
            
            for (int i = 0; i < _frameDelays.Length; i++)
            {
                _frameDelays[i] = 0.2f;
            }
        }

        currentPos = _stratPos;

    }


    public GameObject CreateBook ()
    {
        // Blocks escape while the book is open; DestroyBook clears the same global flag.
        HutongGames.PlayMaker.FsmBool fsmBool = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked");

        fsmBool.Value = true;

        _openBook = (GameObject)Instantiate (_openBookPrefab);


        _bookIsShow = true;

        return _openBook;

    }

    public void DestroyBook()
    {
        // The flag, sound and destruction only happen when a book exists, but the shown state is
        // reset either way.
        if (_openBook != null)
        {
            HutongGames.PlayMaker.FsmBool fsmBool = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked");

            fsmBool.Value = false;

            StartCoroutine (PlaySound.PlayTestSound ("menusnd_23"));

            Destroy(_openBook);
        }

        _bookIsShow = false;
    }
    
    IEnumerator OpenBook ()
    {
        currentFrame = _startingFrame;

        while (currentFrame < _frameDelays.Length)
        {
            _spriteSheet.frame = currentFrame;

            yield return new WaitForSeconds(_frameDelays[currentFrame]);

            currentFrame++;
        }
    }
    
    IEnumerator CloseBook()
    {
        currentFrame = _frameDelays.Length - 1;

        while (currentFrame >= 0)
        {
            _spriteSheet.frame = currentFrame;

            yield return new WaitForSeconds(_frameDelays[currentFrame]);
            
            currentFrame--;
        }
    }


    public void AddTask (string id)
    {
        string taskTitle = Services.Localizator.GetString ("tasks", id);

        if (!string.IsNullOrEmpty (taskTitle))
        {
            // A missing active list is only written back once a title is actually added, while a
            // missing done list is stored at once.
            List <string> activeTasksList = Services.SaveLoad.CurrentProfile.Hash [ "ActiveTasks" ] as List <string>;
            List <string> doneTasksList = Services.SaveLoad.CurrentProfile.Hash [ "DoneTasks" ] as List <string>;

            if (activeTasksList == null)
            {
                activeTasksList = new List <string>();
            }

            if (doneTasksList == null)
            {
                doneTasksList = new List <string>();

                Services.SaveLoad.CurrentProfile.Hash [ "DoneTasks" ] = doneTasksList;
            }

            // Checking both lists keeps a title from appearing twice and from returning once it is
            // completed.
            if (!activeTasksList.Contains (taskTitle) && !doneTasksList.Contains (taskTitle))
            {
                activeTasksList.Add (taskTitle);

                Services.SaveLoad.CurrentProfile.Hash [ "ActiveTasks" ] = activeTasksList;

                _taskLiftSystem.AddNEWTask (taskTitle);
            }

        }
    }

    public void RemoveTask (string id)
    {
        string taskTitle = Services.Localizator.GetString ("tasks", id);

        List <string> doneTasksList = Services.SaveLoad.CurrentProfile.Hash [ "DoneTasks" ] as List <string>;

        if (doneTasksList == null)
        {
            doneTasksList = new List <string>();
        }

        if (!doneTasksList.Contains (taskTitle))
        {
            doneTasksList.Add (taskTitle);
        }

        // Written back even when unchanged, so the key exists after the first call.
        Services.SaveLoad.CurrentProfile.Hash [ "DoneTasks" ] = doneTasksList;

        List <string> activeTasksList = Services.SaveLoad.CurrentProfile.Hash [ "ActiveTasks" ] as List <string>;

        if (activeTasksList == null)
        {
            activeTasksList = new List <string>();
        }
        else if (activeTasksList.Contains (taskTitle))
        {
            // Only a title that was active is reported to the lift as done.
            activeTasksList.Remove (taskTitle);

            _taskLiftSystem.DoneTask (taskTitle);

        }

        Services.SaveLoad.CurrentProfile.Hash [ "ActiveTasks" ] = activeTasksList;

    }
}
