/*
 * Fires myEvent when something enters this object's trigger or collides with it, each path
 * switched by its own flag, and offers ApplyForce, a blast centred on this object that throws
 * nearby physics bodies away.
 */
using UnityEngine;
using SWS;

namespace SWS {     
    [AddComponentMenu("Scripts/SWS/Events/EventCollisionTrigger")]
    public class EventCollisionTrigger : MonoBehaviour
    {
        [Tooltip("Add an AI event to this slot")]
        public UnityEngine.Events.UnityEvent myEvent;

        [Tooltip("Enable / Disable an event with an 'OnTrigger' component")]
        public bool onTrigger = true;

        [Tooltip("Enable / Disable an event with an 'OnCollision' component")]
        public bool onCollision = true;

        void OnTriggerEnter(Collider other)
        {
            // Turning off onTrigger ignores only trigger contacts; collisions still fire the event
            // while onCollision is true.
            if (onTrigger == false) return;

            myEvent.Invoke();
        }
        void OnCollisionEnter(Collision other)
        {           
            if (onCollision == false) return;

            myEvent.Invoke();
        }

        public void ApplyForce(int power)
        {
            Vector3 explosionPos = transform.position;
            float range = 5.0f;
            // Every collider within 5 units of this object's position is collected, which can
            // include this object's own collider.
            Collider[] colliders = Physics.OverlapSphere(explosionPos, range);
            foreach (Collider hit in colliders)
            {
                navMove script = hit.GetComponent<navMove>();
                // Objects moved by navMove are stopped, their NavMeshAgent is disabled and their
                // collider is made solid, so physics can push them instead of the agent.
                if (script != null)
                {
                    //stop movement and disable navmesh agent                    
                    script.Stop();
                    hit.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    hit.isTrigger = false;
                }

                Rigidbody rb = hit.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    // Force fades with distance out to range; the upwards modifier of 100 shifts
                    // the blast point below each body so hits throw it upward.
                    rb.AddExplosionForce(power, explosionPos, range, 100.0f);                                    
                }
            }
        }
    }
}
