// Stand-in for the Unity engine's physics and navigation (colliders, Physics, NavMeshAgent): not the real engine.
// Spheres only; a nav agent walks a straight line to its destination (no nav mesh).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Nearest collider along the ray</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            var best = maxDistance;
            // Only sphere colliders can be hit, and each radius is used unscaled, where Unity
            // scales a sphere collider's radius by its object's scale.
            foreach (var collider in Engine.SceneComponents<SphereCollider>())
            {
                var toCenter = collider.transform.position - ray.origin;
                var along = Vector3.Dot(toCenter, ray.direction);
                var miss = (toCenter - ray.direction * along).magnitude;
                if (along < 0 || miss > collider.radius) continue;
                var distance = along - (float)Math.Sqrt(collider.radius * collider.radius - miss * miss);
                if (distance > best) continue;
                best = distance;
                hitInfo.transform = collider.transform;
            }
            return hitInfo.transform != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.SceneComponents<SphereCollider>()
                .Where(x => Vector3.Distance(x.transform.position, position) <= radius + x.radius).ToArray<Collider>();
        }
    }

    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? _destination;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        /// <summary>The straight path to the target</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (enabled && _destination.HasValue)
            {
                // Moves at full speed from the first frame in a straight line, with none of the
                // acceleration or turning speed that Unity's agent applies.
                transform.position = Vector3.MoveTowards(transform.position, _destination.Value, speed * deltaTime);
            }
        }
    }
}
