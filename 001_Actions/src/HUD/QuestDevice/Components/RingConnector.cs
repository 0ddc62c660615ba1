using UnityEngine;

namespace HUD.QuestDevice.Components
{
    public class RingConnector : MonoBehaviour, IConnector
    {
        Collider _parentCollider;

        public Collider ParentCollider
        {
            // Disables the parent collider while this connector exists; a null collider is
            // tolerated by the catch.
            set 
            {
                _parentCollider = value;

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

            // data must be a boxed bool. True plays the fade-out; false removes the connector at
            // once.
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
            ParticleSystem[] pr = gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem _pr in pr)
            {
                _pr.Stop(true);
                // Short lifetime with emission off lets the live particles fade before the
                // one-second destroy.
                _pr.startLifetime = 0.5f;
                _pr.Play(true);
                _pr.enableEmission = false;
            }

            Collider[] c = gameObject.GetComponentsInChildren<Collider>();
            foreach(Collider _c in c)
            {
                _c.enabled = false;
            }

            Destroy(gameObject, 1);
        }
    }

}
