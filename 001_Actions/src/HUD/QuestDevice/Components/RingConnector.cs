/*
 * A connector that keeps a parent collider disabled while it exists. When called, it re-enables
 * that collider and removes itself, either after a short particle fade-out or at once.
 */
using UnityEngine;

namespace HUD.QuestDevice.Components
{
    public class RingConnector : MonoBehaviour, IConnector
    {
        Collider _parentCollider;

        public Collider ParentCollider
        {
            set 
            {
                _parentCollider = value;

                // Exceptions from a null or destroyed collider are swallowed, so the value is
                // stored either way.
                try
                {
                    _parentCollider.enabled = false;
                }
                catch (System.Exception) { }
            }
        }

        public void OnCall(object data)
        {
            try
            {
                _parentCollider.enabled = true;
            }
            catch(System.Exception){ }

            // data must be a boxed bool: true runs the fade-out in Die, and false destroys the
            // object at once.
            if ((bool)data)
            {
                Die();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Die()
        {
            ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem particles in particleSystems)
            {
                particles.Stop(true);
                // Each system is restarted with a 0.5-second lifetime and emission turned off, so
                // no new particles spawn during the one-second delay before Destroy.
                particles.startLifetime = 0.5f;
                particles.Play(true);
                particles.enableEmission = false;
            }

            Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
            foreach(Collider childCollider in colliders)
            {
                childCollider.enabled = false;
            }

            Destroy(gameObject, 1);
        }
    }

}
