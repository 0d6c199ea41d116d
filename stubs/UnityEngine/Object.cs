// Stand-in for the Unity engine: Object, the base of every engine object: a destroyed object equals null,
// Instantiate, Destroy, DontDestroyOnLoad and FindObjectOfType (plain, runs without Unity).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// This is plain reference equality in this stub, so a destroyed object is not Equals to
        /// null, unlike ==; Unity's Equals treats a destroyed object as null the same way == does.
        /// </summary>
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// This gives the short type name, as in "Player (GameObject)", where Unity writes the full
        /// name, "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Source(original) != null ? Source(original).transform : null;
            return (T)Clone(original, t != null ? t.position : Vector3.zero, t != null ? t.rotation : Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, position, rotation);
        }

        // Takes effect at the end of the frame, once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Host.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        // Keeps the object's root through level loads.
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = Source(target).transform;
            while (t.parentField is not null) t = t.parentField;
            t.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.objects)
            {
                Component c = go.activeInHierarchy && go.inScene ? go.GetComponent(type) : null;
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                if (go.activeInHierarchy && go.inScene) found.AddRange(go.components.FindAll(c => c is T).ConvertAll(c => (T)(Object)c));
            }
            return found.ToArray();
        }

        private static GameObject Source(Object o)
        {
            Component c = o as Component;
            return c != null ? c.gameObject : o as GameObject;
        }

        // Clones the GameObject (of a component: its GameObject) with its children and components; references
        // into the original's hierarchy are remapped into the clone's.
        private static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = Source(original);
            if (source == null)
            {
                // An object that is neither a GameObject nor a component is copied shallowly, so
                // its lists and arrays stay shared with the original and its name gets no
                // "(Clone)"; Unity copies such objects through serialization and names the copy
                // with "(Clone)".
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            Host.Wake(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType());
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components) map[c] = c is Transform ? go.transform : go.Attach(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, map).transform.Link(go.transform);
            return go;
        }

        // Unity's serialization: a script's public or [SerializeField] fields; all the engine's own state.
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)
                        || !engine && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    if (CopyValue(f.GetValue(from), engine, map, out value)) f.SetValue(to, value);
                }
            }
        }

        // False when Unity would not serialize the value: the new instance keeps its own.
        private static bool CopyValue(object value, bool engine, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            Type type = value == null ? null : value.GetType();
            Object mapped;
            if (value is Object)
            {
                if (map.TryGetValue((Object)value, out mapped)) copy = mapped;
                return true;
            }
            if (value == null || value is string || type.IsValueType) return true;
            Array array = value as Array;
            IList list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? (IList)value : null;
            if (array != null && array.Rank == 1 || list != null)
            {
                IList items = list != null ? (IList)Activator.CreateInstance(type) : Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < ((IList)value).Count; i++)
                {
                    object item;
                    // Each item is copied by the same rules, so a list of lists or an array of
                    // arrays is copied here, although Unity serializes neither and leaves such a
                    // field unset in the new instance.
                    CopyValue(((IList)value)[i], engine, map, out item);
                    if (list != null) items.Add(item); else items[i] = item;
                }
                copy = items;
                return true;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) || value is Delegate || type.Assembly == typeof(object).Assembly) return engine;
            copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return true;
        }
    }
}
