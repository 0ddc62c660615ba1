// Stand-in for UnityEngine's particle parts and cloth (the engine cannot be had): plain state, no particles are simulated.
using System;

namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleRenderer : Renderer
    {
    }

    // Plays from its creation (play on awake); a looping system plays until stopped, another
    // until its duration and the last particles' lifetime have passed.
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float startLifetime = 5f;
        public bool enableEmission = true;
        private bool _playing = true;
        private float _startTime = Time.time;

        public bool isStopped
        {
            get { return !_playing || !loop && Time.time - _startTime >= duration + startLifetime; }
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system._playing = true;
                system._startTime = Time.time;
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system._playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
        }
    }

    public class InteractiveCloth : Component
    {
        public bool enabled = true;
    }
}
