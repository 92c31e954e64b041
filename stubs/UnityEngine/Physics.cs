// Stand-in for Unity's engine (UnityEngine): bodies and colliders hold what the scripts and the
// host set; nothing is simulated. Rays are cast against the boxes of enabled BoxColliders.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Bodies and colliders are plain state; Physics.Raycast walks every live game object and tests
    /// the world-axis bounds of its BoxCollider slab by slab, and WheelCollider uses it for its
    /// ground check.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
        public float drag;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126,
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The world-axis box around the turned box.</summary>
        public override Bounds bounds
        {
            get
            {
                var rotation = transform.rotation;
                var half = size / 2;
                var x = rotation * new Vector3(half.x, 0, 0);
                var y = rotation * new Vector3(0, half.y, 0);
                var z = rotation * new Vector3(0, 0, half.z);
                var extents = new Vector3(
                    Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x),
                    Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y),
                    Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return new Bounds(transform.TransformPoint(center), extents * 2);
            }
        }
    }

    /// <summary>Wheel state as the host or a test sets it; rpm is not simulated.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;

        public bool GetGroundHit(out WheelHit hit)
        {
            bool grounded = Physics.Raycast(transform.TransformPoint(center), -transform.up, out var ray, suspensionDistance + radius);
            hit = new WheelHit { point = ray.point };
            return grounded;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    /// <summary>Made by the host when it delivers OnCollisionEnter; gameObject is the other object.</summary>
    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    /// <summary>
    /// Only the hit point is filled; Unity's RaycastHit also gives collider, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest box the ray enters within maxDistance; boxes it starts inside are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            direction = direction.normalized;
            float nearest = float.PositiveInfinity;
            foreach (var go in PlayerLoop.objects)
            {
                // Only the first BoxCollider of each object is tested; Unity would test every
                // collider.
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy)
                    continue;
                var bounds = box.bounds;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], d = direction[axis], min = bounds.min[axis], max = bounds.max[axis];
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < min || o > max)
                            exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter >= 0 && enter <= maxDistance && enter < nearest)
                    nearest = enter;
            }
            hitInfo = new RaycastHit();
            if (float.IsInfinity(nearest))
                return false;
            hitInfo.point = origin + direction * nearest;
            return true;
        }
    }
}
