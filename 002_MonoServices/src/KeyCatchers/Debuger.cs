/*
 * Captures Unity log messages into a scrollable on-screen overlay and, optionally, into files.
 * HandleLog, registered in Init, appends each Log, Error and Exception entry. Errors and
 * exceptions also jump the view to the new entry and pin the overlay on for good. Otherwise the
 * overlay appears after pressing D and hides on the next key. DoUpdate also scrolls with the mouse
 * wheel and, while CreateLogFile is set, writes the hierarchy path of the collider under a left
 * click.
 */
using System.Collections.Generic;
using MonoServices.Interfaces;
using MonoServices.Utilities;
using UnityEngine;

namespace MonoServices.KeyCatchers
{
    internal class Debuger : AMono
    {
        /// <summary>
        /// Index of the first entry drawn. The wheel keeps it between 0 and Count - 1.
        /// </summary>
        private int _currentDebugLine;
        private readonly List<DebugLine> _debugLines = new List<DebugLine>();
        private List<KeyCode> _keyCodes;
        private int _currentPos;
        /// <summary>
        /// Set by the first error or exception and never cleared. It keeps the overlay visible and
        /// stops key tracking and click logging.
        /// </summary>
        private bool _fixed;
        private GUIStyle _styleLog;
        private GUIStyle _styleError;
        private GUIStyle _styleExceptions;

        /// <summary>
        /// When true, every captured entry and every mouse click is also written to disk through
        /// Util.
        /// </summary>
        public bool CreateLogFile;

        public override void Init()
        {
            Key = "d";
            _keyCodes = Util.GetKeyCodesFromString(Key);

            _styleLog = new GUIStyle {normal = {textColor = Color.green}, alignment = TextAnchor.UpperLeft};
            _styleError = new GUIStyle {normal = {textColor = Color.red}, alignment = TextAnchor.UpperLeft};
            _styleExceptions = new GUIStyle {normal = {textColor = Color.yellow}, alignment = TextAnchor.UpperLeft};

            // From here on Unity routes each log message through HandleLog.
            Application.RegisterLogCallback(HandleLog);
        }

        public override void DoUpdate()
        {
            int oldPos = _currentPos;

            //mouse roller
            if (Input.GetAxis("Mouse ScrollWheel") > 0) //forward
            {
                // Wheel forward steps back toward older entries, stopping at 0.
                _currentDebugLine = _currentDebugLine > 0 ? _currentDebugLine - 1 : 0;
            }
            if (Input.GetAxis("Mouse ScrollWheel") < 0) // back
            {
                if (_currentDebugLine < _debugLines.Count - 1)
                {
                    _currentDebugLine += 1;
                }
            }

            // Scrolling still works after an error, but nothing below this point runs once the
            // overlay is pinned.
            if (_fixed)
            {
                return;
            }

            if (_currentPos < _keyCodes.Count && Input.GetKeyDown(_keyCodes[_currentPos]))
            {
                _currentPos++;
            }

            // With the single-key "d", pressing D completes the sequence. The next key press of
            // any kind fails the first check and resets it, hiding the overlay.
            if (oldPos == _currentPos && Input.anyKeyDown)
            {
                _currentPos = 0;
            }

            //create object log's information
            if (CreateLogFile)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit hit;
                    Ray ray;

                    // Camera.main is null when no camera is tagged MainCamera, so this call throws
                    // and the click is dropped.
                    try
                    {
                        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    }
                    catch (System.Exception)
                    {
                        return;
                    }

                    // Only colliders within 1000 units along the ray are reported.
                    if (Physics.Raycast(ray, out hit, 1000))
                    {
                        Transform trans = hit.collider.transform;

                        var names = new List<string>();
                        // Climbs parents up to the root, so names are collected from leaf to root.
                        while (trans)
                        {
                            names.Add(trans.name);
                            trans = trans.parent;
                        }

                        string path = "";
                        // Walks the list backwards so the path reads root to leaf, for example
                        // "Level/Room/Door".
                        for (int i = names.Count - 1; i >= 0; i--)
                        {
                            path += names[i];
                            if (i > 0)
                            {
                                path += "/";
                            }
                        }

                        // Goes only to the log file, because Util.PrintLog does not pass through
                        // Unity's log and so never reaches the overlay.
                        Util.PrintLog("MOUSE DOWN: " + path, string.Empty);
                    }
                }

                if (Input.GetMouseButtonDown(1))
                {
                    Util.PrintLog("MOUSE DOWN: Mouse down right button", string.Empty);
                }
            }
        }

        public override void DoOnGUI()
        {
            // Draws nothing unless the overlay is pinned by an error or the key sequence is
            // complete.
            if (!_fixed && _currentPos != _keyCodes.Count)
            {
                return;
            }

            if ( _debugLines.Count == 0)
            {
                return;
            }

            // Entries are stacked from the scroll position downward, starting 10 px from the top
            // and stopping 15 px above the bottom.
            int start = _currentDebugLine;
            int curY = 10;
            int maxY = Screen.height - 15;
            if (start > 0)
            {
                // Dots mark that entries are hidden above the first one drawn.
                GUI.Box(new Rect(10, curY, Screen.width - 20, 1), ".......", _styleExceptions);
                curY += 15;
            }

            bool done = false;
            while (!done)
            {
                GUI.Box(new Rect(10, curY, Screen.width - 20, 1), _debugLines[start].LogMess, GetStyle(_debugLines[start].LogType));
                // Each entry ends with "\n", so "msg\nat X\n" splits into 3 pieces and takes
                // 3*12+10 = 46 px.
                int lineCount = _debugLines[start].LogMess.Split('\n').Length;
                curY += lineCount * 12 + 10;

                if (start >= _debugLines.Count - 1)
                {
                    done = true;
                    continue;
                }

                // The next entry is drawn only if its whole height fits above maxY. The first
                // entry is drawn even when it is too tall.
                int nextLineCount = _debugLines[start + 1].LogMess.Split('\n').Length;
                int nextBottom = nextLineCount*12 + curY + 10;
                if (nextBottom > maxY)
                {
                    done = true;
                    continue;
                }
                start++;
            }

            // Dots mark that entries remain below the last one drawn. They are placed 10 px up, in
            // the gap after that entry.
            if (start < _debugLines.Count - 1)
            {
                GUI.Box(new Rect(10, curY - 10, Screen.width - 20, 1), ".......", _styleExceptions);
            }
        }

        /// <summary>
        /// Exceptions share the yellow used for the dots. Log and every other type are green.
        /// </summary>
        private GUIStyle GetStyle(LogType type)
        {
            switch (type)
            {
                case LogType.Error:
                    return _styleError;
                case LogType.Exception:
                    return _styleExceptions;
                default:
                    return _styleLog;
            }
        }

        /// <summary>
        /// Warning and Assert messages match no case, so they are neither shown nor written.
        /// </summary>
        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            switch (type)
            {
                case LogType.Exception:
                    _fixed = true;
                    // The old count is the index of the entry about to be added, so the view
                    // scrolls to it.
                    _currentDebugLine = _debugLines.Count;
                    _debugLines.Add(new DebugLine { LogMess = logString + "\n" + stackTrace + "\n", LogType = type });
                    if (CreateLogFile)
                    {
                        Util.PrintExceptions(logString, stackTrace);
                    }
                    break;
                case LogType.Error:
                    _fixed = true;
                    _currentDebugLine = _debugLines.Count;
                    _debugLines.Add(new DebugLine { LogMess = logString + "\n" + stackTrace + "\n", LogType = type });
                    if (CreateLogFile)
                    {
                        Util.PrintError(logString, stackTrace);
                    }
                    break;
                case LogType.Log:
                    _debugLines.Add(new DebugLine { LogMess = logString + "\n" + stackTrace + "\n", LogType = type });
                    if (CreateLogFile)
                    {
                        Util.PrintLog(logString, stackTrace);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// One captured message with its stack trace, plus the type that picks its colour.
    /// </summary>
    internal class DebugLine
    {
        public string LogMess = string.Empty;
        public LogType LogType;
    }
}
