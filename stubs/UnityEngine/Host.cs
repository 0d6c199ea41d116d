// Stand-in for the Unity player's own part: the scenes, the frame loop and the messages it sends
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate ...), driven by a host (plain, runs without Unity).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 1f / 60f;   // real seconds per frame
        public static bool quitRequested;            // set by Application.Quit

        internal static readonly List<string> sceneNames = new List<string>();
        private static readonly List<Action> builders = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();         // in creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // in creation order
        internal static readonly List<MonoBehaviour> unawoken = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int levelToLoad = -1;
        private static bool building;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Build order = call order (index 0, 1, ...).
        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders.Add(build);
        }

        // Destroys every object at once (kept ones and prefabs too); drops coroutines, input, time and the scenes.
        public static void Reset()
        {
            new List<GameObject>(objects).ForEach(DestroyNow);
            Coroutine.all.Clear();
            destroys.Clear();
            loads.Clear();
            levelToLoad = -1;
            building = false;
            sceneNames.Clear();
            builders.Clear();
            Input.Reset();
            Time.Reset();
            Physics2D.Reset();
            Application.loadedLevelName = "";
            Application.isLoadingLevel = false;
            quitRequested = false;
        }

        // Loads that scene at once: destroys the scene objects that DontDestroyOnLoad does not keep, runs the
        // builder (Awake held back until it returns), then Awake and OnEnable in creation order.
        public static void LoadScene(int index)
        {
            objects.FindAll(go => go.transform.parentField is null && !go.prefab && !go.kept).ForEach(DestroyNow);
            Application.loadedLevelName = sceneNames[index];
            building = true;
            try
            {
                builders[index]();
            }
            finally
            {
                building = false;
            }
            Application.isLoadingLevel = false;
            Wake(null);
        }

        // A GameObject outside the scene: it and its children get no messages and no physics.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        // A touch at those pixels that begins in the next frame and ends in the one after.
        public static void Touch(float x, float y)
        {
            Input.newTouches.Add(new Vector2(x, y));
        }

        // Input.GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.newKeys.Add(key);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
        }

        // Runs frames until that many real seconds have passed, or the game quits.
        public static void Run(float seconds)
        {
            for (float t = frameTime / 2f; t < seconds && !quitRequested; t += frameTime) Frame();
        }

        // One frame: Start; each fixed step the frame's scaled time covers (FixedUpdate, physics and contacts,
        // WaitForFixedUpdate); Update; coroutines; LateUpdate; WaitForEndOfFrame; destroys and level loads.
        public static void Frame()
        {
            Input.NextFrame();
            Time.NextFrame(frameTime);
            StartAll();
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Coroutine.Resume(Coroutine.AfterFixedUpdate);
                Time.inFixedStep = false;
                StartAll();
            }
            Call("Update");
            Coroutine.Resume(Coroutine.AfterUpdate);
            Call("LateUpdate");
            Coroutine.Resume(Coroutine.AtEndOfFrame);
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            List<KeyValuePair<Object, double>> due = destroys.FindAll(d => d.Value <= Time.now);
            destroys.RemoveAll(d => d.Value <= Time.now);
            due.ForEach(d => DestroyNow(d.Key));
            foreach (AsyncOperation operation in loads.ToArray())
            {
                if (operation.progress >= 0.9f && operation.allowSceneActivation)
                {
                    loads.Remove(operation);
                    LoadScene(operation.level);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
                operation.progress = Math.Max(operation.progress, 0.9f);
            }
            int level = levelToLoad;
            levelToLoad = -1;
            if (level >= 0) LoadScene(level);
        }

        // Awake, then OnEnable, for the behaviours under root (all if null) on active scene objects, in creation
        // order; held back while a scene's builder runs.
        internal static void Wake(GameObject root)
        {
            if (building) return;
            foreach (MonoBehaviour b in unawoken.FindAll(b => Under(b.gameObject, root)))
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy || !b.gameObject.inScene) continue;
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
            unawoken.RemoveAll(b => b.awoken || b.destroyed);
        }

        private static bool Under(GameObject go, GameObject root)
        {
            Transform t = go.transform;
            while (root is not null && t is not null && !ReferenceEquals(t.gameObject, root)) t = t.parentField;
            return root is null || t is not null;
        }

        // An object became active: OnEnable for its awake behaviours, Awake for the others.
        internal static void Activated(GameObject go)
        {
            Enable(go);
            Wake(go);
        }

        private static void Enable(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken && b.enabled) Send(b, "OnEnable");
            }
            new List<Transform>(go.transform.children).ForEach(child => Enable(child.gameObject));
        }

        // Start for the enabled behaviours of active objects not started yet; again for the ones those create.
        private static void StartAll()
        {
            List<MonoBehaviour> ready;
            while ((ready = behaviours.FindAll(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)).Count > 0)
            {
                foreach (MonoBehaviour b in ready)
                {
                    if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        private static void Broadcast(string message, object argument)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message, argument);
            }
        }

        // The message's method, private or public, with at most one parameter; cached per type.
        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = found;
        }

        // Calls the message if the behaviour has it; an exception is logged, as Unity does. A returned
        // IEnumerator (IEnumerator Start) runs as a coroutine.
        internal static bool Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null) return false;
            try
            {
                IEnumerator routine = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        private static void DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            if (o == null || o is Transform) return;
            if (go != null)
            {
                new List<Transform>(go.transform.children).ForEach(child => DestroyNow(child.gameObject));
                new List<Component>(go.components).ForEach(DestroyNow);
                go.transform.Link(null);
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
            }
            o.destroyed = true;
            MonoBehaviour b = o as MonoBehaviour;
            if (b is null) return;
            behaviours.Remove(b);
            unawoken.Remove(b);
            Coroutine.Stop(c => ReferenceEquals(c.owner, b));
        }
    }
}
