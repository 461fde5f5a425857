// Plain stand-in for the Unity engine: colliders with axis-aligned bounds around their transform,
// rigidbodies that move by their velocity, wheels whose rpm follows their torque, a character
// controller on a flat ground at y = 0 and navigation agents that walk straight to their goal.
// Each physics step sends trigger and collision messages for the pairs that overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only None and FreezeAll exist here; Unity also has flags that freeze single position or
    /// rotation axes.
    /// </summary>
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, freezeRotation;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;

        // A force acts for one physics step: its change of velocity is force / mass x fixedDeltaTime.
        public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float falloff = explosionRadius > 0 ? Mathf.Clamp01(1f - away.magnitude / explosionRadius) : 1f;
            AddForce(away.normalized * explosionForce * falloff);
        }

        internal void Step(float dt)
        {
            if (constraints == RigidbodyConstraints.FreezeAll) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
                return null;
            }
        }

        internal virtual Vector3 Extents { get { return Vector3.zero; } }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Vector3 e = Vector3.Scale(Extents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            min = c - e;
            max = c + e;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents { get { return size * 0.5f; } }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extents { get { return Vector3.one * radius; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(radius, height * 0.5f), radius); } }
    }

    public sealed class WheelCollider : Collider
    {
        const float WheelMass = 20f;
        public float radius = 0.5f;
        public float motorTorque, brakeTorque, steerAngle;
        public float rpm { get; private set; }

        internal override Vector3 Extents { get { return Vector3.one * radius; } }

        // The wheel spins up by its motor torque over its inertia; brake torque slows it to rest.
        internal void Step(float dt)
        {
            float inertia = 0.5f * WheelMass * radius * radius;
            float toRpm = 60f / (2f * MathF.PI);
            rpm += motorTorque / inertia * dt * toRpm;
            float brake = brakeTorque / inertia * dt * toRpm;
            rpm = Math.Abs(rpm) <= brake ? 0f : rpm - Math.Sign(rpm) * brake;
        }
    }

    public sealed class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        public bool isGrounded { get; private set; }

        internal override Vector3 Extents { get { return new Vector3(radius, height * 0.5f, radius); } }

        /// <summary>
        /// Move ignores every collider and stops only at the ground plane y = 0, and returns
        /// nothing, unlike Unity, which slides against colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool moving;

        // A new destination starts the agent walking again after Stop.
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            // Always true here, where Unity returns false when the destination request fails.
            return true;
        }

        public void Stop(bool stopUpdates) { moving = false; }

        internal void Step(float dt)
        {
            if (moving) transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() { return Engine.Live<Collider>().Where(c => c.enabled).ToList(); }

        internal static void Step()
        {
            // Each step moves by the frame's scaled deltaTime, unlike Unity, whose physics steps
            // by fixedDeltaTime.
            float dt = Time.deltaTime;
            foreach (Rigidbody r in Engine.Live<Rigidbody>()) r.Step(dt);
            foreach (WheelCollider w in Engine.Live<WheelCollider>()) w.Step(dt);
            foreach (NavMeshAgent a in Engine.Live<NavMeshAgent>()) if (a.enabled) a.Step(dt);

            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra && ra == rb) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool touching = contacts.Contains((a, b));
                    // Trigger messages go out even when neither collider has a rigidbody, unlike
                    // Unity, which needs a rigidbody on one side.
                    if (trigger)
                    {
                        string message = touching ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a, message, b);
                        Send(b, message, a);
                    }
                    else if (!touching && (ra || rb))
                    {
                        Send(a, "OnCollisionEnter", new Collision { collider = b });
                        Send(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a && b && (a.isTrigger || b.isTrigger))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        internal static void Reset() { contacts.Clear(); }

        // Delivered to every script on the collider's object, enabled or not, and on its rigidbody's.
        static void Send(Collider to, string message, object arg)
        {
            if (!to) return;
            var targets = new List<GameObject> { to.gameObject };
            Rigidbody r = to.attachedRigidbody;
            if (r && r.gameObject != to.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    Engine.Call(b, message, arg);
        }

        /// <summary>
        /// Both colliders are treated as axis-aligned boxes, so spheres and capsules overlap as
        /// their boxes would, unlike Unity, which tests the true shapes.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest collider whose bounds the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                // A ray that starts inside a box hits it at distance 0 with a zero normal, unlike
                // Unity, which reports no collider the ray starts in.
                float tmin = 0f, tmax = float.PositiveInfinity;
                int axis = -1;
                float sign = 0f;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    if (Math.Abs(d[k]) < 1e-8f)
                    {
                        miss = origin[k] < min[k] || origin[k] > max[k];
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
                    float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                    if (near > tmin) { tmin = near; axis = k; sign = -Math.Sign(d[k]); }
                    tmax = Math.Min(tmax, far);
                    miss = tmin > tmax;
                }
                if (miss || tmin > best) continue;
                best = tmin;
                Vector3 normal = Vector3.zero;
                if (axis >= 0) normal[axis] = sign;
                hitInfo = new RaycastHit { point = origin + d * tmin, normal = normal, distance = tmin, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }
    }
}
