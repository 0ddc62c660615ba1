// Stand-in for UnityEngine's AudioSource and AudioClip (the engine cannot be had): playing state over game time, no sound.
using System;

namespace UnityEngine
{
    // A blank clip has no samples, so its length is 0.
    public class AudioClip : Object
    {
        public int samples;
        public int frequency = 44100;

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }
    }

    // A source plays while its position is inside the clip, so a zero-length clip ends at once;
    // a looping source plays until it is stopped.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        private float _volume = 1f;
        private bool _playing;
        private float _position;
        private float _startTime;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // Seconds into the clip; a looping clip wraps.
        public float time
        {
            get
            {
                Settle();
                float length = clip != null ? clip.length : 0f;
                return loop && length > 0f ? Mathf.Repeat(Elapsed(), length) : Elapsed();
            }
            set
            {
                _position = value;
                _startTime = Time.time;
            }
        }

        public bool isPlaying
        {
            get
            {
                Settle();
                return _playing && clip != null;
            }
        }

        private float Elapsed()
        {
            return _playing ? _position + (Time.time - _startTime) : _position;
        }

        // A clip played to its end (not looping) stops and rewinds.
        private void Settle()
        {
            if (_playing && !loop && (clip == null || Elapsed() >= clip.length))
            {
                Stop();
            }
        }

        // Plays from the current time (0 after Stop or the clip's end, kept by Pause); a source
        // already playing starts again.
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            if (isPlaying)
            {
                _position = 0f;
            }
            _startTime = Time.time;
            _playing = true;
        }

        public void Pause()
        {
            _position = Elapsed();
            _playing = false;
        }

        public void Stop()
        {
            _playing = false;
            _position = 0f;
        }
    }
}
