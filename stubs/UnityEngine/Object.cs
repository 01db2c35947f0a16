// Stand-in for UnityEngine.Object (Unity engine): named objects that compare equal to null once destroyed; Instantiate deep-copies GameObject hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Through ==, != and the bool conversion, an object counts as null once m_destroyed is set.
    /// Destroy queues the object through the host, and DestroyImmediate removes it at once.
    /// Instantiate first copies the source hierarchy object by object, recording each
    /// original-to-copy pair in a map. It then copies fields, so references inside the copied
    /// hierarchy point at the clones while references outside it stay shared. All of this runs
    /// between the host's BeginHold and EndHold calls.
    /// </summary>
    public class Object
    {
        static int s_nextId;

        internal readonly int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_name;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            EngineHost.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;
            EngineHost.DestroyNow(obj);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored here, whereas Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            DestroyImmediate(obj);
        }

        /// <summary>
        /// Here any object is marked, root or child, whereas Unity applies DontDestroyOnLoad only
        /// to root GameObjects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null)
                go = ((Component)target).gameObject;
            go.m_dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();

            List<GameObject> held = EngineHost.BeginHold();
            GameObject copy = CopyObjects(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            Transform from = source.transform;
            Transform to = copy.transform;
            to.m_localPosition = from.position;
            to.m_localRotation = from.rotation;
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            EngineHost.EndHold(held, copy);

            return component != null ? (T)map[component] : (T)(Object)copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name);
            go.m_activeSelf = source.m_activeSelf;
            go.layer = source.layer;
            map[source] = go;

            Transform from = source.transform;
            RectTransform rect = from as RectTransform;
            if (rect != null)
                go.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            Transform to = go.transform;
            map[from] = to;
            to.m_localPosition = from.m_localPosition;
            to.m_localRotation = from.m_localRotation;
            to.m_localScale = from.m_localScale;
            if (parent != null)
            {
                to.m_parent = parent;
                parent.m_children.Add(to);
            }

            foreach (Component c in source.m_components)
            {
                if (c is Transform)
                    continue;
                Component added = go.AddComponent(c.GetType());
                map[c] = added;
                pairs.Add(new KeyValuePair<Component, Component>(c, added));
            }
            foreach (Transform child in from.m_children)
                CopyObjects(child.gameObject, to, map, pairs);
            return go;
        }

        // Unity copies public and [SerializeField] fields; the engine's own stand-in components keep their state in
        // private fields, which Unity's native serialization would copy too.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            bool allFields = source.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field, allFields))
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
            Behaviour behaviour = source as Behaviour;
            if (behaviour != null)
                ((Behaviour)target).m_enabled = behaviour.m_enabled;
        }

        static bool IsSerialized(FieldInfo field, bool allFields)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!allFields && !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                return false;
            return IsSerializedType(field.FieldType);
        }

        static bool IsSerializedType(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            // Here every value type counts as serialized, including structs without
            // [Serializable], which Unity's serializer skips.
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsSerializedType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializedType(type.GetGenericArguments()[0]);
            return IsSerializableClass(type);
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                return arrayCopy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    listCopy.Add(CopyValue(item, map));
                return listCopy;
            }
            object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field, false))
                        field.SetValue(copy, CopyValue(field.GetValue(value), map));
                }
            }
            return copy;
        }
    }
}
