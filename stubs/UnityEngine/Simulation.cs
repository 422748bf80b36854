// Stand-in for the Unity engine: the physics of each fixed step, in its plainest form. A non-kinematic
// Rigidbody moves by its velocity, which gravity (with useGravity) and drag change; colliders whose
// bounds begin, go on and stop overlapping, one of the two moved by a Rigidbody or a
// CharacterController, send OnTriggerEnter/Stay/Exit to both objects where either is a trigger, else
// OnCollisionEnter, the falling body stopping on the other's surface. No friction, rotation or joints.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Simulation
    {
        // The engine's default gravity.
        private static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        // Every collider and rigid body made; the destroyed ones are dropped as they are met.
        private static readonly List<Component> parts = new List<Component>();
        // The pairs of colliders that overlapped at the last step, by their ids.
        private static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        private struct Contact
        {
            public Collider a;
            public Collider b;
            public bool trigger;
        }

        internal static void Add(Component c)
        {
            parts.Add(c);
        }

        // One fixed step: the bodies move, then the contacts are found and their messages sent.
        internal static void Step(float dt)
        {
            // The live colliders, each with the rigid body that moves it (null for none).
            Dictionary<Collider, Rigidbody> live = new Dictionary<Collider, Rigidbody>();
            List<Collider> moving = new List<Collider>();
            parts.RemoveAll(c => c.destroyed);
            foreach (Component c in parts)
            {
                if ((object)c.go == null || c.go.isAsset || !c.go.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody rb = c as Rigidbody;
                if ((object)rb != null && !rb.isKinematic)
                {
                    if (rb.useGravity)
                    {
                        rb.velocity += gravity * dt;
                    }
                    rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                    rb.transform.position += rb.velocity * dt;
                }
                Collider col = c as Collider;
                if ((object)col != null && col.enabled)
                {
                    live[col] = Body(col);
                    if (col is CharacterController || (object)live[col] != null)
                    {
                        moving.Add(col);
                    }
                }
            }
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            foreach (Collider a in moving)
            {
                Rigidbody ra = live[a];
                foreach (KeyValuePair<Collider, Rigidbody> other in live)
                {
                    Collider b = other.Key;
                    Rigidbody rb = other.Value;
                    long key = Key(a, b);
                    if (a == b || now.ContainsKey(key) || ((object)ra != null && ra == rb) || !Live(a) || !Live(b))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A collision is a falling body's (one that the engine moves, not kinematic)
                    // with a collider that does not fall; bodies falling together pass each other.
                    Rigidbody falling = Falls(ra) ? ra : Falls(rb) ? rb : null;
                    if ((!trigger && ((object)falling == null || Falls(ra) && Falls(rb))) || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    bool was = contacts.ContainsKey(key);
                    now[key] = new Contact { a = a, b = b, trigger = trigger };
                    if (trigger)
                    {
                        Send(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
                        continue;
                    }
                    Land(falling, falling == ra ? a : b, falling == ra ? b : a);
                    if (!was)
                    {
                        a.go.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                        b.go.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            // As in the engine, a pair whose collider was destroyed or disabled gets no exit.
            foreach (KeyValuePair<long, Contact> kv in contacts)
            {
                Contact c = kv.Value;
                if (c.trigger && !now.ContainsKey(kv.Key) && Live(c.a) && Live(c.b))
                {
                    Send(c.a, c.b, "OnTriggerExit");
                }
            }
            contacts = now;
        }

        private static bool Live(Collider c)
        {
            return !c.destroyed && c.enabled && c.go.activeInHierarchy;
        }

        private static bool Falls(Rigidbody rb)
        {
            return (object)rb != null && !rb.isKinematic;
        }

        private static long Key(Collider a, Collider b)
        {
            long x = a.GetHashCode();
            long y = b.GetHashCode();
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        // The rigid body that moves the collider: its object's or a parent's (a probe here adds none).
        private static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; (object)t != null; t = t.parent)
            {
                foreach (Component part in t.gameObject.components)
                {
                    if (part is Rigidbody && !part.destroyed)
                    {
                        return (Rigidbody)part;
                    }
                }
            }
            return null;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            a.go.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            b.go.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        // The body stops on the other's surface, the nearest one: out along the axis where the two
        // overlap least, away from the other's middle.
        private static void Land(Rigidbody body, Collider mine, Collider other)
        {
            Bounds m = mine.bounds;
            Bounds o = other.bounds;
            Vector3 push = Vector3.zero;
            float least = float.MaxValue;
            for (int n = 0; n < 3; n++)
            {
                float depth = System.Math.Min(m.max[n], o.max[n]) - System.Math.Max(m.min[n], o.min[n]);
                if (depth < least)
                {
                    least = depth;
                    push = Vector3.zero;
                    push[n] = m.center[n] >= o.center[n] ? o.max[n] - m.min[n] : o.min[n] - m.max[n];
                }
            }
            body.transform.position += push;
            body.velocity = Vector3.zero;
        }
    }
}
