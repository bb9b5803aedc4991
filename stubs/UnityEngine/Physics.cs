// Stand-in for the Unity engine: plain physics with boxes and spheres and no rotation; trigger
// and collision messages, raycasts, rigidbodies, the character controller, and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>World-space box around the shape.</summary>
        internal abstract (Vector3 min, Vector3 max) Box();

        internal bool Contains(Vector3 p)
        {
            if (this is SphereCollider s) return (p - s.Centre).sqrMagnitude < s.radius * s.radius;
            var (min, max) = Box();
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        internal bool Overlaps(Collider other)
        {
            if (this is SphereCollider a && other is SphereCollider b) return (a.Centre - b.Centre).magnitude <= a.radius + b.radius;
            if ((this as SphereCollider ?? other as SphereCollider) is SphereCollider sphere)
            {
                var (min, max) = (sphere == this ? other : this).Box();
                Vector3 closest = Vector3.Max(min, Vector3.Min(max, sphere.Centre));
                return (closest - sphere.Centre).magnitude <= sphere.radius;
            }
            var (a0, a1) = Box();
            var (b0, b1) = other.Box();
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        /// <summary>Distance along the ray to the shape, or null when missed.</summary>
        internal float? Hit(Ray ray)
        {
            if (this is SphereCollider s)
            {
                Vector3 oc = ray.origin - s.Centre;
                float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - s.radius * s.radius;
                float disc = b * b - c;
                if (disc < 0) return null;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0 ? t : (float?)null;
            }
            var (min, max) = Box();
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return null;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return null;
            }
            return near;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays axis-aligned and keeps its size, ignoring the object's rotation and scale,
        /// whereas Unity's BoxCollider turns and scales with its transform.
        /// </summary>
        internal override (Vector3, Vector3) Box()
        {
            Vector3 c = transform.TransformPoint(center);
            return (c - size / 2, c + size / 2);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 Centre => transform.TransformPoint(center);
        /// <summary>
        /// The radius is used as set here, while Unity scales it by the largest axis of the
        /// object's world scale.
        /// </summary>
        internal override (Vector3, Vector3) Box() => (Centre - Vector3.one * radius, Centre + Vector3.one * radius);
    }

    /// <summary>A collider standing on a ground plane at y = 0; the object sits at its centre.</summary>
    public class CharacterController : Collider
    {
        public float slopeLimit = 45f;
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 center;
        [NonSerialized] float fallSpeed;

        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        internal override (Vector3, Vector3) Box()
        {
            Vector3 c = transform.position + center, half = new Vector3(radius, height / 2, radius);
            return (c - half, c + half);
        }

        /// <summary>
        /// Only the ground plane at y = 0 stops the controller here. It passes through every other
        /// collider, and Sides is set for any horizontal motion, not only on contact as in Unity.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            collisionFlags = motion.x != 0 || motion.z != 0 ? CollisionFlags.Sides : CollisionFlags.None;
            isGrounded = p.y + center.y - height / 2 <= 0f;
            if (isGrounded)
            {
                p.y = height / 2 - center.y;
                collisionFlags |= CollisionFlags.Below;
            }
            transform.position = p;
            return collisionFlags;
        }

        /// <summary>Moves at speed units per second on the plane, falling with gravity.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed = isGrounded ? 0f : fallSpeed + Physics.gravity.y * Time.deltaTime;
            Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        /// <summary>
        /// The torque changes angular velocity like a force changes velocity, divided by mass, with
        /// no inertia tensor as in Unity.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(transform.TransformDirection(torque), mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        Vector3 Change(Vector3 amount, ForceMode mode) => mode switch
        {
            ForceMode.Force => amount / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => amount * Time.fixedDeltaTime,
            ForceMode.Impulse => amount / mass,
            _ => amount
        };

        /// <summary>
        /// Bodies only move under velocity and gravity here. There is no drag and no collision
        /// response, so they pass through colliders that Unity would stop them at.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key);
            else ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        static Collider[] Enabled() => UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        /// <summary>One fixed step: rigidbodies move, then overlaps send trigger and collision messages.</summary>
        internal static void Simulate()
        {
            foreach (var body in UnityEngine.Object.FindObjectsOfType<Rigidbody>()) body.Integrate(Time.fixedDeltaTime);
            var colliders = Enabled();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            var before = touching;
            touching = now;
            var sent = new HashSet<(GameObject, GameObject, string)>();
            foreach (var (a, b) in now)
            {
                bool first = !before.Contains((a, b));
                // Trigger messages are sent even when neither collider has a Rigidbody, which
                // Unity requires. Only OnCollisionEnter is sent for solid contacts, never
                // OnCollisionStay or OnCollisionExit as in Unity.
                if (a.isTrigger || b.isTrigger) Send(a, b, first ? "OnTriggerEnter" : "OnTriggerStay", sent, (x, y) => y);
                else if (first && (a.attachedRigidbody != null || b.attachedRigidbody != null))
                    Send(a, b, "OnCollisionEnter", sent, (x, y) => new Collision { collider = y });
            }
            foreach (var (a, b) in before.Where(p => !now.Contains(p)))
                if ((a.isTrigger || b.isTrigger) && a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Send(a, b, "OnTriggerExit", sent, (x, y) => y);
        }

        /// <summary>Messages go to the scripts of both objects; an object with several colliders
        /// hears each message about the same object once a step.</summary>
        static void Send(Collider a, Collider b, string message, HashSet<(GameObject, GameObject, string)> sent, Func<Collider, Collider, object> arg)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self || !other || !self.gameObject.activeInHierarchy || !sent.Add((self.gameObject, other.gameObject, message))) continue;
                foreach (var mb in self.GetComponents<MonoBehaviour>()) Engine.Call(mb, message, arg(self, other), true);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest enabled collider hit, triggers included; a ray that starts inside a
        /// collider does not hit it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Enabled())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(ray.origin)) continue;
                float? d = c.Hit(ray);
                if (d == null || d.Value > best) continue;
                best = d.Value;
                found = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(best), distance = best, collider = c };
            }
            return found;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (pos.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float y = (pos.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1)));
        }
    }
}
