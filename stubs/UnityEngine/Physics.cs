// Stand-in for Unity (UnityEngine): a plain physics with box colliders, raycasts, trigger and collision
// messages and falling bodies. Unity can't be had here, so this is a plain replacement written for this
// project, following Unity's rules where the game's scripts rely on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The game pushes bodies with impulses only.</summary>
    public enum ForceMode
    {
        Impulse
    }

    public enum CollisionDetectionMode
    {
        Discrete,
        ContinuousDynamic
    }

    /// <summary>Every collider is a box in its object's local space.</summary>
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        internal abstract Bounds Box { get; }

        /// <summary>The world-space box that holds the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 half = Box.size / 2f, extent = Vector3.zero;
                Vector3[] axes = Axes();
                for (int k = 0; k < 3; k++)
                {
                    for (int i = 0; i < 3; i++)
                        extent[k] += MathF.Abs(axes[i][k]) * half[i];
                }
                return new Bounds(Center(), extent * 2f);
            }
        }

        /// <summary>The Rigidbody on this object or its nearest parent.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal Vector3 Center()
        {
            return transform.position + transform.rotation * Box.center;
        }

        internal Vector3[] Axes()
        {
            Quaternion r = transform.rotation;
            return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Bounds Box
        {
            get { return new Bounds(center, size); }
        }

        /// <summary>A box added to an object fits itself to the object's mesh, as Unity's does.</summary>
        internal override void Added()
        {
            MeshRenderer mesh = GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                center = mesh.localBounds.center;
                size = mesh.localBounds.size;
            }
        }
    }

    /// <summary>Its shape is the box of the object's mesh.</summary>
    public class MeshCollider : Collider
    {
        /// <summary>
        /// Unity's MeshCollider collides with the mesh's triangles, but this one uses only the box
        /// of the mesh renderer. An object with no MeshRenderer gets an empty box at its own
        /// position.
        /// </summary>
        internal override Bounds Box
        {
            get
            {
                MeshRenderer mesh = GetComponent<MeshRenderer>();
                return mesh != null ? mesh.localBounds : new Bounds();
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        /// <summary>
        /// This value is only stored. Step moves every body in one jump per frame whatever it is
        /// set to, so a fast body can pass through a thin box, which Unity's ContinuousDynamic mode
        /// guards against.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 velocity;
        /// <summary>Spin in radians a second about a world axis.</summary>
        public Vector3 angularVelocity;

        /// <summary>An impulse in the body's own axes adds to the velocity at once (the mass is 1).</summary>
        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            // The mode argument is ignored and there is no mass, so every force goes straight into
            // the velocity. A force of (0, 0, 2) on a body with no rotation adds 2 to the z of its
            // velocity. Unity instead divides an impulse by the mass and spreads ForceMode.Force
            // over the physics step.
            velocity += transform.rotation * force;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored here too, and there is no inertia tensor. The rotated torque is
            // added to the angular velocity as it is, whereas Unity scales it by the body's
            // inertia.
            angularVelocity += transform.rotation * torque;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;

        public Rigidbody rigidbody
        {
            get { return collider.attachedRigidbody; }
        }

        /// <summary>The body's transform where there is a body, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : collider.transform;
            }
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        const int defaultRaycastLayers = ~(1 << 2);
        /// <summary>Boxes closer than this count as touching, as Unity's contact offset.</summary>
        const float contactOffset = 0.01f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        /// <summary>The nearest enabled collider on an active object of a layer in the mask; a ray that starts inside a box doesn't hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = defaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            bool found = false;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Quaternion inverse = Quaternion.Inverse(c.transform.rotation);
                Vector3 o = inverse * (origin - c.Center()), d = inverse * dir, half = c.Box.size / 2f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (MathF.Abs(d[i]) < 1e-8f)
                    {
                        miss = MathF.Abs(o[i]) > half[i];
                        continue;
                    }
                    float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > near)
                    {
                        near = Math.Min(t1, t2);
                        normal = Vector3.zero;
                        normal[i] = d[i] > 0 ? -1 : 1;
                    }
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || near < 0 || near > nearest)
                    continue;
                nearest = near;
                found = true;
                hitInfo.point = origin + dir * near;
                hitInfo.normal = c.transform.rotation * normal;
                hitInfo.collider = c;
            }
            return found;
        }

        static List<Collider> Active()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Engine.FindObjects<Collider>())
            {
                if (Engine.Live(c))
                    list.Add(c);
            }
            return list;
        }

        /// <summary>Whether two boxes overlap or touch, by the separating axis test.</summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3[] axesA = a.Axes(), axesB = b.Axes();
            Vector3 halfA = a.Box.size / 2f + new Vector3(contactOffset, contactOffset, contactOffset) / 2f;
            Vector3 halfB = b.Box.size / 2f + new Vector3(contactOffset, contactOffset, contactOffset) / 2f;
            Vector3 between = b.Center() - a.Center();
            List<Vector3> tests = new List<Vector3>(axesA);
            tests.AddRange(axesB);
            foreach (Vector3 u in axesA)
            {
                foreach (Vector3 v in axesB)
                {
                    Vector3 cross = Vector3.Cross(u, v);
                    if (cross.magnitude > 1e-3f)
                        tests.Add(cross);
                }
            }
            foreach (Vector3 axis in tests)
            {
                float reach = 0;
                for (int i = 0; i < 3; i++)
                    reach += MathF.Abs(Vector3.Dot(axesA[i], axis)) * halfA[i] + MathF.Abs(Vector3.Dot(axesB[i], axis)) * halfB[i];
                if (MathF.Abs(Vector3.Dot(between, axis)) > reach)
                    return false;
            }
            return true;
        }

        /// <summary>Whether one of the body's solid colliders touches a solid collider of another body or of none.</summary>
        static bool Touching(Rigidbody body, List<Collider> active)
        {
            foreach (Collider own in active)
            {
                if (own.isTrigger || !ReferenceEquals(own.attachedRigidbody, body))
                    continue;
                foreach (Collider other in active)
                {
                    if (!other.isTrigger && !ReferenceEquals(other.attachedRigidbody, body) && Overlap(own, other))
                        return true;
                }
            }
            return false;
        }

        /// <summary>Moves the bodies, then sends the trigger and collision messages of the frame.</summary>
        internal static void Step(float deltaTime)
        {
            List<Collider> active = Active();
            foreach (Rigidbody body in Engine.FindObjects<Rigidbody>())
            {
                if (body.isKinematic || !body.gameObject.activeInHierarchy)
                    continue;
                // A body touching a solid collider stops dead, gravity included, and never
                // bounces, slides or gets pushed apart as it would in Unity. The check comes
                // before the move, so an impulse given to a body that is still touching is zeroed
                // on the next step and the body stays put.
                if (Touching(body, active))
                {
                    body.velocity = Vector3.zero;
                    body.angularVelocity = Vector3.zero;
                    continue;
                }
                if (body.useGravity)
                    body.velocity += gravity * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                float spin = body.angularVelocity.magnitude;
                if (spin > 0)
                    body.transform.rotation = Quaternion.AngleAxis(spin * deltaTime * 180f / MathF.PI, body.angularVelocity) * body.transform.rotation;
            }

            HashSet<(Collider, Collider)> nowTriggers = new HashSet<(Collider, Collider)>();
            HashSet<(Collider, Collider)> nowContacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < active.Count; i++)
            {
                for (int j = i + 1; j < active.Count; j++)
                {
                    Collider a = active[i], b = active[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (ReferenceEquals(bodyA, bodyB) || !Overlap(a, b))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                        nowTriggers.Add((a, b));
                    else if ((bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic))
                        nowContacts.Add((a, b));
                }
            }
            foreach ((Collider a, Collider b) in nowTriggers)
            {
                string message = triggers.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Tell(a, b, message, b);
                Tell(b, a, message, a);
            }
            // An overlap also ends when one side is switched off or destroyed.
            foreach ((Collider a, Collider b) in triggers)
            {
                if (nowTriggers.Contains((a, b)))
                    continue;
                Tell(a, b, "OnTriggerExit", b);
                Tell(b, a, "OnTriggerExit", a);
            }
            // Only OnCollisionEnter is sent, when a pair first touches. Unlike Unity, no
            // OnCollisionStay or OnCollisionExit follows while the contact lasts or when it ends.
            foreach ((Collider a, Collider b) in nowContacts)
            {
                if (contacts.Contains((a, b)))
                    continue;
                Vector3 velocityA = Velocity(a), velocityB = Velocity(b);
                Tell(a, b, "OnCollisionEnter", new Collision { relativeVelocity = velocityA - velocityB });
                Tell(b, a, "OnCollisionEnter", new Collision { relativeVelocity = velocityB - velocityA });
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static Vector3 Velocity(Collider c)
        {
            Rigidbody body = c.attachedRigidbody;
            return body != null ? body.velocity : Vector3.zero;
        }

        /// <summary>The message goes to the behaviours of the collider's object and, where different, of its body's object.</summary>
        static void Tell(Collider self, Collider other, string message, object argument)
        {
            Rigidbody body = self.attachedRigidbody;
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
                targets.Add(body.gameObject);
            foreach (GameObject target in targets)
            {
                foreach (Component c in target.components.ToArray())
                {
                    if (c is MonoBehaviour)
                        Engine.Send(c, message, argument);
                }
            }
        }

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }
    }
}
