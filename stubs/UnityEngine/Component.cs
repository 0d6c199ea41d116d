// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with its coroutines (plain, runs without Unity).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] private GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        // A disabled behaviour gets no Update, FixedUpdate nor LateUpdate, and its Start waits until it is enabled.
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                MonoBehaviour b = this as MonoBehaviour;
                if (value && !isEnabled && b != null && b.awoken && gameObject.activeInHierarchy)
                {
                    isEnabled = true;
                    Host.Send(b, "OnEnable");
                }
                isEnabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        // Runs the routine up to its first yield at once; it ends with the object's deactivation or destruction.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Coroutine.Start(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutine.Stop(c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(c => c.owner == this);
        }
    }
}
