// Stand-in for Unity's UnityEngine.AI: a NavMeshAgent walks straight to its destination at its speed.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        private Vector3 destinationValue;
        private bool hasPathValue;
        private bool destinationSet;
        private bool stopped;

        public Vector3 destination
        {
            get { return destinationSet ? destinationValue : transform.position; }
            set { SetDestination(value); }
        }

        public bool isStopped
        {
            set { stopped = value; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            destinationValue = target;
            destinationSet = true;
            hasPathValue = true;
            return true;
        }

        internal override void EngineUpdate()
        {
            if (!hasPathValue || stopped)
            {
                return;
            }
            Vector3 pos = transform.position;
            Vector3 to = destinationValue - pos;
            float dist = to.magnitude;
            if (dist <= 1e-4f)
            {
                hasPathValue = false;
                return;
            }
            // Moves straight at full speed, with no acceleration, path or obstacle avoidance.
            // Unity's agent follows a computed NavMesh path and accelerates.
            transform.position = pos + to / dist * Math.Min(speed * Time.deltaTime, dist);
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
        }
    }
}
