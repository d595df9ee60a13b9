// Stand-in for Unity 4's Object.Instantiate (part of Engine, not a Unity type): copies a GameObject tree
// with its components. Engine and NGUI stand-ins copy all their fields; game scripts copy what Unity
// serializes (public fields and [SerializeField] ones of serializable types). References into the
// copied tree, in lists and arrays too, point at the copies. Awake runs once the whole copy is built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if ((object)source == null)
            {
                // Other assets get a memberwise copy here, which shares their lists, arrays and
                // class-typed fields with the original, unlike Unity, which builds the copy from
                // the asset's serialized data so these are not shared.
                Object asset = original is Material ? new Material((Material)original) : original.CopyAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> copied = new List<Component>();
            Hold();
            try
            {
                GameObject root = CopyTree(source, null, map, copied);
                root.name = source.name + "(Clone)";
                root.transform.m_pos = source.transform.position;
                root.transform.m_rot = source.transform.rotation;
                foreach (Component c in copied)
                {
                    CopyFields(c, (Component)map[c], map);
                }
                return (Object)map[original];
            }
            finally
            {
                Release();
            }
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copied)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.m_active = source.m_active;
            Transform from = source.transform, to = copy.transform;
            to.m_pos = from.m_pos;
            to.m_rot = from.m_rot;
            to.m_scale = from.m_scale;
            to.SetParentRaw(parent);
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.m_components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    map[c] = n;
                    copied.Add(c);
                    copy.Attach(n);
                }
            }
            foreach (Transform child in from.m_children.ToArray())
            {
                CopyTree(child.m_gameObject, to, map, copied);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour)
            {
                ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            }
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        /// <summary>The fields a copy takes, from the type down to (not including) the engine's base classes.</summary>
        static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (stub || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return s_fields[type] = list.ToArray();
        }

        /// <summary>Types Unity 4 keeps in a scene or prefab.</summary>
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Arrays and lists whose elements are themselves arrays or lists pass this test,
            // unlike Unity 4, which does not serialize nested collections, so the stub copies
            // fields that Unity would not.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Assembly == typeof(Engine).Assembly)
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>Objects of the copied tree become their copies; lists and arrays are copied.</summary>
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            object copy;
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out copy) ? copy : value;
            }
            if (value is Array)
            {
                Array from = (Array)value;
                Array to = Array.CreateInstance(from.GetType().GetElementType(), from.Length);
                for (int i = 0; i < from.Length; i++)
                {
                    to.SetValue(CopyValue(from.GetValue(i), map), i);
                }
                return to;
            }
            if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            // Any other value is returned as is, so a field holding a [Serializable] class
            // instance ends up shared by the original and the copy, unlike Unity, which copies
            // such an object by value and gives the clone its own instance.
            return value;
        }
    }
}
