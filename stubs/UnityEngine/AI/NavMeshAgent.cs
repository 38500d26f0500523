// Stand-in for Unity's UnityEngine.AI: a NavMeshAgent walks straight to its destination at its speed.
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        LowQualityObstacleAvoidance = 1,
        MedQualityObstacleAvoidance = 2,
        GoodQualityObstacleAvoidance = 3,
        HighQualityObstacleAvoidance = 4
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public bool autoRepath = true;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool updateUpAxis = true;
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public int areaMask = -1;
        public int avoidancePriority = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        private Vector3 destinationValue;
        private bool hasPathValue;
        private bool destinationSet;
        private bool stopped;
        private Vector3 velocityValue;

        public Vector3 destination
        {
            get { return destinationSet ? destinationValue : transform.position; }
            set { SetDestination(value); }
        }

        public bool isStopped
        {
            get { return stopped; }
            set
            {
                stopped = value;
                if (value)
                {
                    velocityValue = Vector3.zero;
                }
            }
        }

        public bool hasPath
        {
            get { return hasPathValue; }
        }

        public bool pathPending
        {
            get { return false; }
        }

        public bool isOnNavMesh
        {
            get { return isActiveAndEnabled; }
        }

        public NavMeshPathStatus pathStatus
        {
            get { return NavMeshPathStatus.PathComplete; }
        }

        public Vector3 velocity
        {
            get { return velocityValue; }
            set { velocityValue = value; }
        }

        public Vector3 desiredVelocity
        {
            get { return hasPathValue && !stopped ? (destinationValue - transform.position).normalized * speed : Vector3.zero; }
        }

        public Vector3 nextPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 steeringTarget
        {
            get { return destination; }
        }

        public float remainingDistance
        {
            get { return hasPathValue ? Vector3.Distance(transform.position, destinationValue) : 0f; }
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

        public void ResetPath()
        {
            hasPathValue = false;
            velocityValue = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        public void Move(Vector3 offset)
        {
            transform.position += offset;
        }

        public void Stop()
        {
            isStopped = true;
        }

        public void Resume()
        {
            isStopped = false;
        }

        internal override void EngineUpdate()
        {
            if (!hasPathValue || stopped)
            {
                velocityValue = Vector3.zero;
                return;
            }
            Vector3 pos = transform.position;
            Vector3 to = destinationValue - pos;
            float dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f))
            {
                velocityValue = Vector3.zero;
                if (stoppingDistance <= 0f)
                {
                    hasPathValue = false;
                }
                return;
            }
            float step = speed * Time.deltaTime;
            float travel = Math.Min(step, dist - stoppingDistance);
            Vector3 move = to / dist * travel;
            if (updatePosition)
            {
                transform.position = pos + move;
            }
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
            velocityValue = Time.deltaTime > 0f ? move / Time.deltaTime : Vector3.zero;
        }
    }
}
