// A plain stand-in for the Unity engine: boxes that move, meet, bounce off walls and stop rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        internal const float Step = 0.02f;
        const float Face = 1e-4f;
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);

        // The nearest box the ray enters; boxes that hold its origin, on a face too, are passed by.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider box in Colliders(Engine.objects))
            {
                Vector3 o = ray.origin, d = ray.direction, min = box.min, max = box.max;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = -1;
                bool holds = true;
                for (int i = 0; i < 3; i++)
                {
                    holds &= o[i] >= min[i] - Face && o[i] <= max[i] + Face;
                    if (d[i] == 0)
                    {
                        exit = o[i] < min[i] || o[i] > max[i] ? float.NegativeInfinity : exit;
                        continue;
                    }
                    float near = Math.Min((min[i] - o[i]) / d[i], (max[i] - o[i]) / d[i]);
                    exit = Math.Min(exit, Math.Max((min[i] - o[i]) / d[i], (max[i] - o[i]) / d[i]));
                    if (near > enter)
                    {
                        enter = near;
                        axis = i;
                    }
                }
                if (holds || axis < 0 || enter > exit || enter < 0 || enter > nearest)
                {
                    continue;
                }
                nearest = enter;
                float side = -Math.Sign(d[axis]);
                hitInfo.collider = box;
                hitInfo.point = ray.GetPoint(enter);
                hitInfo.normal = new Vector3(axis == 0 ? side : 0, axis == 1 ? side : 0, axis == 2 ? side : 0);
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders(IEnumerable<GameObject> objects) =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

        // Moves the bodies, then sends OnCollisionEnter for boxes that meet now and did not before.
        internal static void Simulate(List<GameObject> frame)
        {
            foreach (GameObject o in frame.Where(o => o.activeInHierarchy))
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null)
                {
                    // Bodies only drift by their velocity, with no gravity or drag, unlike a Unity
                    // Rigidbody, which falls under gravity by default.
                    o.transform.position += body.velocity * Step;
                }
            }
            List<Collider> boxes = Colliders(frame);
            // Each box's bounds and body, found once a step rather than once a pair.
            Vector3[] min = boxes.Select(b => b.min).ToArray(), max = boxes.Select(b => b.max).ToArray();
            Rigidbody[] bodies = boxes.Select(b => b.GetComponent<Rigidbody>()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    Rigidbody bodyA = bodies[i], bodyB = bodies[j];
                    // Two bodies that meet get OnCollisionEnter, but neither bounces nor is pushed
                    // apart, and no box is ever moved out of another; Unity resolves such
                    // contacts.
                    if (bodyA == null && bodyB == null || a.gameObject == b.gameObject || Overlap(min[i], max[i], min[j], max[j], out int axis) <= 0)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // A body meeting a box without a body has its velocity flipped on the axis of
                    // least overlap, a full elastic bounce; Unity's default material has no
                    // bounciness.
                    if (bodyB == null)
                    {
                        Bounce(bodyA, axis);
                    }
                    else if (bodyA == null)
                    {
                        Bounce(bodyB, axis);
                    }
                    Meet(a.gameObject, b.gameObject);
                    Meet(b.gameObject, a.gameObject);
                }
            }
            touching = now;
        }

        // The smallest overlap of the two boxes and its axis; not above zero when they are apart.
        static float Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB, out int axis)
        {
            float least = float.PositiveInfinity;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float overlap = Math.Min(maxA[i], maxB[i]) - Math.Max(minA[i], minB[i]);
                if (overlap < least)
                {
                    least = overlap;
                    axis = i;
                }
            }
            return least;
        }

        static void Bounce(Rigidbody body, int axis)
        {
            Vector3 v = body.velocity;
            body.velocity = new Vector3(axis == 0 ? -v.x : v.x, axis == 1 ? -v.y : v.y, axis == 2 ? -v.z : v.z);
        }

        static void Meet(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour script in self.components.OfType<MonoBehaviour>().ToList())
            {
                script.Send("OnCollisionEnter", new Collision { gameObject = other });
            }
        }
    }
}
