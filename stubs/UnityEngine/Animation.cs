// Stand-in for UnityEngine's legacy Animation (the engine cannot be had): clips and their playing state over game time, nothing is moved.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    // A blank clip has length 0.
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        private readonly AnimationClip _clip;
        private float _time;
        private float _stamp;
        private float _speed = 1f;
        private bool _enabled;

        internal AnimationState(AnimationClip clip)
        {
            _clip = clip;
        }

        public float length
        {
            get { return _clip.length; }
        }

        // Time runs with game time while the state plays.
        public float time
        {
            get
            {
                Settle();
                return Now();
            }
            set
            {
                _time = value;
                _stamp = Time.time;
            }
        }

        public float speed
        {
            get { return _speed; }
            set
            {
                time = time;
                _speed = value;
            }
        }

        internal bool Playing
        {
            get
            {
                Settle();
                return _enabled;
            }
            set
            {
                time = time;
                _enabled = value;
            }
        }

        private float Now()
        {
            return _enabled ? _time + (Time.time - _stamp) * _speed : _time;
        }

        // A clip that does not loop stops and rewinds to 0 when its time leaves 0..length in the
        // direction of its speed, so a clip of length 0 stops at once.
        private void Settle()
        {
            if (!_enabled || _clip.wrapMode == WrapMode.Loop)
            {
                return;
            }
            float t = Now();
            if (_speed >= 0f ? t >= length : t <= 0f)
            {
                _enabled = false;
                _time = 0f;
            }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        // The added clips and the default clip, by name; null for an unknown name.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!_states.TryGetValue(name, out state) && clip != null && clip.name == name)
                {
                    state = AddState(clip, name);
                }
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AddState(clip, newName);
        }

        private AnimationState AddState(AnimationClip clip, string name)
        {
            AnimationState state = new AnimationState(clip);
            _states[name] = state;
            return state;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in _states.Values)
                {
                    if (state.Playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Stops the others and plays this one from its current time.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            foreach (AnimationState other in _states.Values)
            {
                if (other != state)
                {
                    other.Playing = false;
                }
            }
            state.Playing = true;
            return true;
        }
    }
}
