// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable):
// there is no Java here; each call is logged through Debug.Log, and runOnUiThread runs its runnable at once.
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string m_className;

        public AndroidJavaObject(string className) { m_className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_className + "." + methodName + "(" + Format(args) + ")");
            if (methodName == "runOnUiThread" && args != null && args.Length > 0 && args[0] is AndroidJavaRunnable)
            {
                ((AndroidJavaRunnable)args[0])();
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_className + "." + methodName + "(" + Format(args) + ")");
        }

        /// <summary>A stand-in object for an object field, the default value otherwise.</summary>
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android: " + m_className + "." + fieldName);
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
            }
            return default(T);
        }

        public override string ToString() { return m_className; }

        static string Format(object[] args)
        {
            return args == null ? "null" : string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a == null ? "null" : a.ToString()));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
