// Stand-in for UnityEngine's GameObject (Unity 4): components, activation, tag, Find by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_asset;
        internal bool m_keep;
        internal readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_asset = Engine.s_assetDepth > 0;
            m_transform = new Transform();
            Attach(m_transform);
            if (!m_asset)
            {
                Engine.s_objects.Add(this);
            }
        }

        public Transform transform
        {
            get
            {
                // As in Unity, a destroyed object's transform can't be reached.
                if (m_destroyed)
                {
                    throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
                }
                return m_transform;
            }
        }

        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, where setting a tag that is not
        /// defined in the project's tag list fails with an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>Activating an object the first time awakes its behaviours (and its children's).</summary>
        public void SetActive(bool value)
        {
            if (m_active == value)
            {
                return;
            }
            m_active = value;
            if (value && activeInHierarchy)
            {
                Engine.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (!m_asset)
            {
                Engine.Register(c);
            }
        }

        /// <summary>
        /// This stub searches the components even after the object has been destroyed, unlike
        /// Unity, which throws a MissingReferenceException when a destroyed GameObject is asked for
        /// a component.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>Depth first through this object and its children, active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, includeInactive, found);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            foreach (Component c in go.m_components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                if (includeInactive || child.m_gameObject.m_active)
                {
                    Collect(child.m_gameObject, includeInactive, found);
                }
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>
        /// An active scene object: a plain name matches any such object, "a/b/c" goes down from a root object named a.
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            if (slash == 0)
            {
                name = name.Substring(1);
                slash = name.IndexOf('/');
            }
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_destroyed)
                {
                    continue;
                }
                if (slash < 0)
                {
                    if (go.name == name && go.activeInHierarchy)
                    {
                        return go;
                    }
                }
                else if ((object)go.m_transform.m_parent == null && go.name == name.Substring(0, slash))
                {
                    Transform t = go.m_transform.Find(name.Substring(slash + 1));
                    if ((object)t != null && t.m_gameObject.activeInHierarchy)
                    {
                        return t.m_gameObject;
                    }
                }
            }
            return null;
        }
    }
}
