// Stand-in for UnityEngine's Collider, BoxCollider, Rigidbody, Collision and ContactPoint
// (Unity 4): boxes that Engine's plain overlap test turns into trigger and collision messages.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent, or null.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.m_parent)
                {
                    Rigidbody body = t.m_gameObject.GetComponent<Rigidbody>();
                    if ((object)body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>The local box the collider covers; a unit box unless the type says otherwise.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        /// <summary>World axis-aligned bounds of the local box under the object's position, rotation and lossy scale.</summary>
        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Quaternion rot = t.rotation;
            Vector3 scale = t.lossyScale;
            Vector3 center, size;
            LocalBox(out center, out size);
            Vector3 c = t.position + rot * Vector3.Scale(scale, center);
            Vector3 h = Vector3.Scale(scale, size) * 0.5f;
            Vector3 ax = rot * new Vector3(h.x, 0f, 0f);
            Vector3 ay = rot * new Vector3(0f, h.y, 0f);
            Vector3 az = rot * new Vector3(0f, 0f, h.z);
            Vector3 e = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    /// <summary>Only marks its object as a physics body; nothing is simulated.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public ContactPoint[] contacts;

        internal Collision(Collider other, Vector3 point)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            contacts = new ContactPoint[] { new ContactPoint { point = point } };
        }

        /// <summary>As Unity: the other body's object when it has a Rigidbody, else the other collider's object.</summary>
        public GameObject gameObject { get { return (object)rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }
}
