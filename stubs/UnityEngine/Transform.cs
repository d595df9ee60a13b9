// Stand-in for UnityEngine's Transform and Space (Unity 4): local and world position, rotation and
// scale, parenting that keeps the world pose, Translate / Rotate / LookAt, child lookup by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_pos;
        internal Quaternion m_rot = Quaternion.identity;
        internal Vector3 m_scale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get { return m_pos; } set { m_pos = value; } }
        public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }
        public Vector3 localEulerAngles { get { return m_rot.eulerAngles; } set { m_rot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_pos : m_parent.TransformPoint(m_pos); }
            set { m_pos = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion r = m_rot;
                for (Transform p = m_parent; (object)p != null; p = p.m_parent)
                {
                    r = p.m_rot * r;
                }
                return r;
            }
            set { m_rot = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_scale;
                for (Transform p = m_parent; (object)p != null; p = p.m_parent)
                {
                    // Parent scales multiply axis by axis with rotation ignored, whereas Unity's
                    // lossyScale is read from the world matrix, so the two differ under rotated
                    // parents with uneven scale.
                    s = Vector3.Scale(p.m_scale, s);
                }
                return s;
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; (object)t != null; t = t.m_parent)
            {
                p = t.m_pos + t.m_rot * Vector3.Scale(t.m_scale, p);
            }
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)m_parent != null)
            {
                p = m_parent.InverseTransformPoint(p);
            }
            return Divide(Quaternion.Inverse(m_rot) * (p - m_pos), m_scale);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale, as Unity does.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (ReferenceEquals(value, m_parent))
                {
                    return;
                }
                for (Transform p = value; (object)p != null; p = p.m_parent)
                {
                    if (ReferenceEquals(p, this))
                    {
                        Debug.LogError("Cannot parent " + name + " under its own child");
                        return;
                    }
                }
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
                m_scale = (object)value == null ? scale : Divide(scale, value.lossyScale);
                if (m_gameObject.activeInHierarchy)
                {
                    Engine.AwakeTree(m_gameObject);
                }
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if ((object)m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = value;
            if ((object)value != null)
            {
                value.m_children.Add(this);
            }
        }

        /// <summary>A descendant by relative path "a/b", inactive ones included; null when missing.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_children)
                {
                    if (child.m_gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        /// <summary>Enumerates a copy of the children, so the loop may destroy or move them.</summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
            {
                m_rot = m_rot * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
            {
                m_rot = m_rot * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        /// <summary>Turns forward toward the point, up toward worldUp; nothing when the point is here.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }
    }
}
