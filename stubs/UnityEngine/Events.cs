// Stand-in for the Unity engine: UnityEvent and UnityAction (plain, runs without Unity).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // A listener on an engine object: kept like a call set in a scene, so a clone's event calls the
    // clone's objects (Instantiate remaps the target).
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public MethodInfo method;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        private List<PersistentCall> calls = new List<PersistentCall>();
        // Other listeners (lambdas, plain objects) stay with this event only.
        [NonSerialized]
        private List<Delegate> runtimeCalls = new List<Delegate>();

        protected void Add(Delegate call)
        {
            Object target = call.Target as Object;
            if (target is not null)
            {
                calls.Add(new PersistentCall { target = target, method = call.Method });
            }
            else
            {
                runtimeCalls.Add(call);
            }
        }

        // Scene-set calls first, then the others, as Unity does; a destroyed target is skipped.
        protected void Call(object[] args)
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target != null)
                {
                    c.method.Invoke(c.target, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
            foreach (Delegate d in runtimeCalls.ToArray())
            {
                d.Method.Invoke(d.Target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { Call(null); }
    }
}
