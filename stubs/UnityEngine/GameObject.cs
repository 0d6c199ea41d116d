// Stand-in for the Unity engine: GameObject, its components, active state, tag, layer, Find and SendMessage
// (plain, runs without Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Models a scene object that owns its components, with its Transform or RectTransform first,
    /// and whose active state depends on its parents; new behaviours are registered with Host,
    /// which sends Awake, OnEnable and Start.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        // Typeof(RectTransform) among the components gives the object a RectTransform as its transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parentField is null || transform.parentField.gameObject.activeInHierarchy); }
        }

        // False for a prefab (Host.Prefab) and everything under it.
        internal bool inScene
        {
            get { return transform.parentField is null ? !prefab : transform.parentField.gameObject.inScene; }
        }

        // Deactivation stops the coroutines; activation sends Awake (the first time) or OnEnable.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            // Deactivation here only stops coroutines and sends no OnDisable, unlike Unity, which
            // calls OnDisable on the enabled behaviours that go inactive.
            if (was && !value) Coroutine.Stop(c => !c.owner.gameObject.activeInHierarchy);
            if (!was && activeInHierarchy) Host.Activated(this);
        }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Host.behaviours.Add((MonoBehaviour)c);
                Host.unawoken.Add((MonoBehaviour)c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                Transform old = transform;
                transform = (Transform)Attach(type);
                components.Remove(transform);
                components[0] = transform;
                transform.Replace(old);
            }
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = Attach(type);
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        // Depth first, this object first, active objects only.
        public Component GetComponentInChildren(Type type)
        {
            Component found = activeInHierarchy ? GetComponent(type) : null;
            for (int i = 0; activeInHierarchy && found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren(type);
            }
            return found;
        }

        // The first active scene object with that name.
        public static GameObject Find(string name)
        {
            // The whole name is compared, so a name containing '/' is not followed as a path
            // through the hierarchy, unlike Unity.
            return Host.objects.Find(go => go.name == name && go.activeInHierarchy && go.inScene);
        }

        // Calls the method, private or public, on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= c is MonoBehaviour && Host.Send((MonoBehaviour)c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
