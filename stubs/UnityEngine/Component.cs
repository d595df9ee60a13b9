// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity 4): the object a component
// sits on, lookups, enabled, and Invoke / InvokeRepeating / CancelInvoke by method name.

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
        }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }

        public Collider collider { get { return m_gameObject.collider; } }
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

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
    }
}
