// Stand-in for UnityEngine's Object (Unity 4): name, instance id, Destroy / DestroyImmediate /
// DontDestroyOnLoad / Instantiate, and Unity's null test (a destroyed object equals null and is false).
namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        int m_id = ++s_nextId;
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

        /// <summary>As Unity: a destroyed object equals null; two live objects are equal when they are the same one.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode() { return m_id; }

        /// <summary>Removes the object at the end of the frame (a GameObject with its children and components).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Removes the object at the end of the frame in which t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                Engine.DestroyLater(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.DestroyNow(obj);
            }
        }

        /// <summary>Keeps the object's GameObject through Application.LoadLevel.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if ((object)go != null)
            {
                go.m_keep = true;
            }
        }

        /// <summary>Copies a GameObject tree (or the tree of a component, returning the copied component), or an asset.</summary>
        public static Object Instantiate(Object original) { return Engine.Clone(original); }

        /// <summary>A shallow copy with a new id, for assets that are not GameObjects.</summary>
        internal Object CopyAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_id = ++s_nextId;
            copy.m_destroyed = false;
            return copy;
        }
    }

    /// <summary>Thrown when a script reaches into an object that has been destroyed.</summary>
    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
