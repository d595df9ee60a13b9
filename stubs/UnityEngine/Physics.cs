// Stand-in for Unity 4's physics messages (part of Engine, not a Unity type): after each FixedUpdate,
// enabled colliders on active objects whose world boxes overlap, one of them under a Rigidbody and not
// both under the same one, get OnTriggerEnter/Stay/Exit (either is a trigger) or OnCollisionEnter/Stay/Exit.
// The only movement: a body that isn't kinematic is kept out of solid colliders without a body, put back
// where it stood before a step that took it toward them (it stays touching them). A pair whose collider is destroyed, disabled or deactivated just ends, as in Unity 4.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        class Box
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 min;
            public Vector3 max;
        }

        class Contact
        {
            public Collider a;
            public Collider b;
            public bool trigger;
            public Vector3 point;
        }

        static Dictionary<long, Contact> s_contacts = new Dictionary<long, Contact>();
        static Dictionary<Rigidbody, Vector3> s_bodyPositions = new Dictionary<Rigidbody, Vector3>();

        static void KeepBodyPositions()
        {
            s_bodyPositions.Clear();
            foreach (Collider c in s_colliders)
            {
                Rigidbody body = Touchable(c) ? c.attachedRigidbody : null;
                if ((object)body != null && !body.isKinematic)
                {
                    s_bodyPositions[body] = body.transform.position;
                }
            }
        }

        /// <summary>Puts the body back when its step went toward the touching point.</summary>
        static void Block(Rigidbody body, Rigidbody other, Vector3 point)
        {
            Vector3 position;
            if ((object)other == null && (object)body != null && s_bodyPositions.TryGetValue(body, out position)
                && Vector3.Dot(body.transform.position - position, point - position) > 0)
            {
                body.transform.position = position;
            }
        }

        static bool Touchable(Collider c)
        {
            return !c.m_destroyed && c.enabled && c.m_gameObject.activeInHierarchy;
        }

        static void PhysicsStep()
        {
            List<Box> boxes = new List<Box>();
            foreach (Collider c in s_colliders)
            {
                if (Touchable(c))
                {
                    Box box = new Box { collider = c, body = c.attachedRigidbody };
                    c.WorldBounds(out box.min, out box.max);
                    boxes.Add(box);
                }
            }
            // Sweep along x: only boxes whose x ranges meet are compared.
            boxes.Sort((p, q) => p.min.x.CompareTo(q.min.x));
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Box p = boxes[i];
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x <= p.max.x; j++)
                {
                    Box q = boxes[j];
                    if (q.min.y > p.max.y || p.min.y > q.max.y || q.min.z > p.max.z || p.min.z > q.max.z)
                    {
                        continue;
                    }
                    if ((object)p.body == null && (object)q.body == null || ReferenceEquals(p.body, q.body))
                    {
                        continue;
                    }
                    Collider a = p.collider, b = q.collider;
                    if (a.GetInstanceID() > b.GetInstanceID())
                    {
                        a = q.collider;
                        b = p.collider;
                    }
                    Vector3 lo = new Vector3(Mathf.Max(p.min.x, q.min.x), Mathf.Max(p.min.y, q.min.y), Mathf.Max(p.min.z, q.min.z));
                    Vector3 hi = new Vector3(Mathf.Min(p.max.x, q.max.x), Mathf.Min(p.max.y, q.max.y), Mathf.Min(p.max.z, q.max.z));
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now[key] = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger, point = (lo + hi) * 0.5f };
                    if (!now[key].trigger)
                    {
                        Block(p.body, q.body, now[key].point);
                        Block(q.body, p.body, now[key].point);
                    }
                }
            }
            Dictionary<long, Contact> before = s_contacts;
            s_contacts = now;
            foreach (KeyValuePair<long, Contact> kv in now)
            {
                Contact old;
                if (!before.TryGetValue(kv.Key, out old))
                {
                    Report(kv.Value, "Enter");
                }
                else if (old.trigger == kv.Value.trigger)
                {
                    Report(kv.Value, "Stay");
                }
                else
                {
                    Report(old, "Exit");
                    Report(kv.Value, "Enter");
                }
            }
            foreach (KeyValuePair<long, Contact> kv in before)
            {
                if (!now.ContainsKey(kv.Key) && Touchable(kv.Value.a) && Touchable(kv.Value.b))
                {
                    Report(kv.Value, "Exit");
                }
            }
        }

        static void Report(Contact c, string phase)
        {
            string message = (c.trigger ? "OnTrigger" : "OnCollision") + phase;
            Deliver(c.a, c.b, message, c.trigger ? (object)c.b : new Collision(c.b, c.point));
            Deliver(c.b, c.a, message, c.trigger ? (object)c.a : new Collision(c.a, c.point));
        }

        /// <summary>To the collider's object and, when different, to the object of its Rigidbody.</summary>
        static void Deliver(Collider self, Collider other, string message, object arg)
        {
            if (self.m_destroyed || other.m_destroyed)
            {
                return;
            }
            SendMessage(self.m_gameObject, message, arg);
            Rigidbody body = self.attachedRigidbody;
            if ((object)body != null && !ReferenceEquals(body.m_gameObject, self.m_gameObject))
            {
                SendMessage(body.m_gameObject, message, arg);
            }
        }
    }
}
