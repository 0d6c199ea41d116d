// Stand-in for the Unity engine: coroutines, the yield instructions they wait on, and AsyncOperation
// (plain, runs without Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits that many seconds of game time (scaled by Time.timeScale).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Waits until after the next physics step.
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // Waits until the end of the frame, after LateUpdate.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A level loading in the background: its progress stops at 0.9 while scene activation is held back.
    public class AsyncOperation : YieldInstruction
    {
        internal int level;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    // A running coroutine; yielding it waits until it ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object wait;
        private int frame;
        private double until;
        private Coroutine waiter;
        private bool done;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            all.FindAll(which).ForEach(c => c.done = true);
            all.RemoveAll(c => c.done);
        }

        // Resumes the coroutines that wait on what the loop has just done.
        internal static void Resume(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in all.FindAll(ready))
            {
                if (!c.done) c.Step();
            }
        }

        internal static bool AfterFixedUpdate(Coroutine c) { return c.wait is WaitForFixedUpdate; }
        internal static bool AtEndOfFrame(Coroutine c) { return c.wait is WaitForEndOfFrame; }

        // Null, WaitForSeconds and AsyncOperation: resumed after Update, in a later frame than the yield.
        internal static bool AfterUpdate(Coroutine c)
        {
            if (c.frame >= Time.frameCount || c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame || c.wait is Coroutine) return false;
            AsyncOperation operation = c.wait as AsyncOperation;
            return c.wait is WaitForSeconds ? Time.now >= c.until : operation == null || operation.isDone;
        }

        // Runs to the next yield; a yielded IEnumerator runs as a nested coroutine. At its end the coroutine
        // that waits on this one goes on.
        private void Step()
        {
            while (true)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more) break;
                wait = routine.Current is IEnumerator ? owner.StartCoroutine((IEnumerator)routine.Current) : routine.Current;
                frame = Time.frameCount;
                until = wait is WaitForSeconds ? Time.now + ((WaitForSeconds)wait).seconds : 0.0;
                Coroutine child = wait as Coroutine;
                if (child == null || !child.done)
                {
                    if (child != null) child.waiter = this;
                    return;
                }
            }
            done = true;
            all.Remove(this);
            if (waiter != null && !waiter.done && waiter.wait == this) waiter.Step();
        }
    }
}
