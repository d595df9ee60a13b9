// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity 4): the object a component
// sits on, lookups, enabled, and Invoke / InvokeRepeating / CancelInvoke by method name.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public override string name
        {
            get { return (object)m_gameObject != null ? m_gameObject.name : base.name; }
            set { if ((object)m_gameObject != null) m_gameObject.name = value; else base.name = value; }
        }

        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        /// <summary>A disabled behaviour gets no Start, Update, FixedUpdate or OnGUI; it starts when enabled.</summary>
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        /// <summary>Calls the named method after time seconds of game time (paused while Time.timeScale is 0).</summary>
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0f); }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return Engine.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
    }
}
