// Stand-in for the Unity engine: NavMeshAgent walks its transform straight to the destination at speed (the
// whole plane counts as navigable), NavMesh.SamplePosition and NavMeshHit.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public bool updateRotation = true;
        [NonSerialized] Vector3 m_Destination, m_Velocity;
        [NonSerialized] bool m_HasPath, m_Stopped;

        /// <summary>
        /// Always succeeds at once; Unity returns false when the agent is off any NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }
        public bool hasPath => m_HasPath;
        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public bool isStopped { get => m_Stopped; set { m_Stopped = value; if (value) m_Velocity = Vector3.zero; } }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        /// <summary>
        /// Walks straight at full speed, without the acceleration and NavMesh path Unity's agent
        /// uses.
        /// </summary>
        internal override void EngineUpdate(float dt)
        {
            if (!m_HasPath || m_Stopped || dt <= 0f) { m_Velocity = Vector3.zero; return; }
            Vector3 pos = transform.position, to = m_Destination - pos;
            float dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; m_Velocity = Vector3.zero; return; }
            float step = Math.Min(speed * dt, dist);
            Vector3 dir = to / dist;
            transform.position = pos + dir * step;
            m_Velocity = dir * (step / dt);
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
            if (dist - step <= Math.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; m_Velocity = Vector3.zero; }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
        public float distance { get; internal set; }
        public bool hit { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>The whole space counts as navigable: the nearest point is the source itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always hits at the source, ignoring maxDistance and areaMask; Unity can return
            // false.
            hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
            return true;
        }
    }
}
