/*
 * Unity component base that runs the built-in key catchers every frame. Update forwards to each
 * catcher's DoUpdate, and OnGUI draws each catcher before calling the subclass's GUICall. The
 * constructor builds a Debuger with file logging on and an Author, then initializes both, so the
 * log callback is registered as soon as an instance exists.
 */
using System.Collections.Generic;
using MonoServices.Interfaces;
using MonoServices.KeyCatchers;
using UnityEngine;

namespace MonoServices
{
    public abstract class MonoService : MonoBehaviour
    {
        private readonly List<AMono> _catchers;
        private readonly bool _constructorCalled;

        public MonoService()
        {
            _catchers = new List<AMono>
                                {
                                    new Debuger{CreateLogFile = true},
                                    new Author()
                                };
            if (_constructorCalled)
            {
                return;
            }
            _constructorCalled = true;
            foreach (AMono catcher in _catchers)
            {
                catcher.Init();
            }
        }

        /// <summary>
        /// Write-only switch for file logging. It changes only the Debuger entry.
        /// </summary>
        public bool DebugON { set
        {
            foreach (AMono catcher in _catchers)
            {
                if (catcher is Debuger)
                {
                    (catcher as Debuger).CreateLogFile = value;
                }
            }
        }}

        protected void Update()
        {
            foreach (AMono catcher in _catchers)
            {
                catcher.DoUpdate();
            }
        }

        protected void OnGUI()
        {
            foreach (AMono catcher in _catchers)
            {
                catcher.DoOnGUI();
            }
            GUICall();
        }

        /// <summary>
        /// Implemented by subclasses for their own GUI. It runs on every OnGUI call, after all
        /// catchers have drawn.
        /// </summary>
        protected abstract void GUICall();
    }
}
