// Stand-in for the Unity engine, not Unity's code: a plain physics world in which every collider
// is a box along the world axes. Host.cs steps it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Size => Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Half the size, scaled by this object's own localScale only, and the box never turns with
        /// the rotation, unlike Unity, whose colliders take the world scale of all parents, follow
        /// the rotation and have a center offset.
        /// </summary>
        internal Vector3 Extent
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y), Math.Abs(Size.z * s.z)) / 2;
            }
        }

        internal Vector3 Min => transform.position - Extent;
        internal Vector3 Max => transform.position + Extent;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Size => Vector3.one * radius * 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);
    }

    public class CharacterController : CapsuleCollider
    {
        /// <summary>
        /// Moves by motion, then out of any solid collider that has no Rigidbody.
        /// </summary>
        public void Move(Vector3 motion)
        {
            // Returns nothing and passes through colliders that have a Rigidbody, unlike Unity,
            // whose Move returns CollisionFlags and also stops against those colliders.
            transform.position += motion;
            Physics.PushOut(this, null);
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        /// <summary>
        /// Adds force straight to velocity whatever the mode and with no mass, which matches what
        /// Unity's Impulse gives for its default mass of 1.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity += force;
            }
        }

        /// <summary>
        /// Pushes away from the explosion, raised by upwardsModifier, fading to nothing at the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            if (away.magnitude <= explosionRadius)
            {
                AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius), mode);
            }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Read-only here, unlike Unity's Physics.gravity, which can be set.
        /// </summary>
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private const float Friction = 0.6f;

        internal static List<Collider> Colliders() => Host.Components<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        /// <summary>
        /// The nearest collider on the ray within maxDistance, leaving out any that holds the origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min;
                Vector3 max = c.Max;
                float near = 0;
                float far = best;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= min[i] && origin[i] <= max[i];
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float a = (min[i] - origin[i]) / d[i];
                    float b = (max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (!inside && near <= far)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(position, Clamp(position, c.Min, c.Max)) <= radius).ToArray();
        }

        private static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
        {
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        /// <summary>
        /// Moves body out of each solid collider without a Rigidbody along the shortest way, stopping
        /// a body's motion into it. True when it ends standing on one.
        /// </summary>
        internal static bool PushOut(Collider body, Rigidbody rb)
        {
            bool grounded = false;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || c.gameObject == body.gameObject || c.attachedRigidbody != null || !Overlap(body, c))
                {
                    continue;
                }
                Vector3 push = Vector3.zero;
                float least = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float up = c.Max[i] - body.Min[i];
                    float down = body.Max[i] - c.Min[i];
                    if (Math.Min(up, down) < least)
                    {
                        least = Math.Min(up, down);
                        push = Axis(i, up < down ? up : -down);
                    }
                }
                body.transform.position += push;
                grounded |= push.y > 0;
                if (rb != null && Vector3.Dot(rb.velocity, push) < 0)
                {
                    Vector3 n = push.normalized;
                    rb.velocity -= n * Vector3.Dot(rb.velocity, n);
                }
            }
            return grounded;
        }

        private static Vector3 Axis(int i, float value) => new Vector3(i == 0 ? value : 0, i == 1 ? value : 0, i == 2 ? value : 0);

        /// <summary>
        /// One physics step: gravity, motion, resting on the ground with friction.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Host.Components<Rigidbody>())
            {
                if (rb.isKinematic)
                {
                    continue;
                }
                if (rb.useGravity)
                {
                    rb.velocity += gravity * dt;
                }
                rb.transform.position += rb.velocity * dt;
                Collider body = rb.gameObject.components.OfType<Collider>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                if (body != null && PushOut(body, rb))
                {
                    Vector3 flat = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                    float slow = Math.Min(flat.magnitude, Friction * -gravity.y * dt);
                    rb.velocity -= flat.normalized * slow;
                }
            }
        }
    }
}
