// Stand-in for Unity's player loop (non-Unity API): frames, messages, coroutines, Destroy, scene roots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static int ExceptionCount;
        public static bool HasQuit;

        private class TimedDestroy
        {
            public Object target;
            public float due;
        }

        private static List<GameObject> liveObjects = new List<GameObject>();
        private static List<Behaviour> behaviours = new List<Behaviour>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<TimedDestroy> timedDestroys = new List<TimedDestroy>();
        private static List<Object> pendingDestroys = new List<Object>();
        private static bool inStep;

        // ---- public driving API ----

        public static void Step()
        {
            bool outer = !inStep;
            inStep = true;
            try
            {
                Time.frameCount++;
                Time.unscaledTimeValue += FrameTime;
                Time.timeValue += (double)FrameTime * Time.timeScale;
                RunStarts();
                // FixedUpdate runs exactly once per Step, on the same fixed 1/30 s frame. Unity
                // instead runs it zero or more times per frame, depending on Time.fixedDeltaTime
                // and the time that has passed.
                CallOnBehaviours("FixedUpdate");
                ResumeCoroutines(2);
                CallUpdates();
                ResumeCoroutines(0);
                CallOnBehaviours("LateUpdate");
                ResumeCoroutines(1);
                RunTimedDestroys();
                RunPendingDestroys();
                RunPendingSceneLoad();
                Compact();
                Input.EndFrame();
            }
            finally
            {
                if (outer)
                {
                    inStep = false;
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            if (frames < 1)
            {
                frames = 1;
            }
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Quit()
        {
            HasQuit = true;
            foreach (Behaviour b in new List<Behaviour>(behaviours))
            {
                if (!b.destroyed && b is MonoBehaviour)
                {
                    Messages.Call(b, "OnApplicationQuit");
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(liveObjects))
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            liveObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            timedDestroys.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            inStep = false;
            Time.ResetClock();
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            // Random gets the same fixed seed at every Reset, so runs repeat exactly; Unity seeds
            // it differently at each start.
            Random.InitState(12345);
            Input.ResetAll();
            ExceptionCount = 0;
            HasQuit = false;
        }

        public static IEnumerable<GameObject> Roots()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in liveObjects)
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    result.Add(go);
                }
            }
            return result;
        }

        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            ExceptionCount++;
            Debug.LogException(e);
        }

        // ---- live objects ----

        internal static void RegisterLive(GameObject go)
        {
            if (go.live)
            {
                return;
            }
            go.live = true;
            liveObjects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindLiveObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static Object FindByInstanceId(int id, Type type)
        {
            if (id == 0)
            {
                return null;
            }
            foreach (Object o in FindLiveObjects(typeof(Object), true))
            {
                if (o.GetInstanceID() == id && type.IsInstanceOfType(o))
                {
                    return o;
                }
            }
            foreach (Object o in Resources.CachedAssets())
            {
                if (o.GetInstanceID() == id && type.IsInstanceOfType(o))
                {
                    return o;
                }
            }
            return null;
        }

        // Awake/OnEnable/OnDisable for the whole subtree after its activeInHierarchy may have changed.
        internal static void RefreshActivation(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshActivation(child.gameObject);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.destroyed)
            {
                return;
            }
            GameObject go = c.gameObject;
            bool goActive = go.live && !go.destroyed && go.activeInHierarchy;
            if (goActive && !b.lifeAwoken)
            {
                b.lifeAwoken = true;
                behaviours.Add(b);
                b.EngineAwake();
                Messages.Call(b, "Awake");
                if (c.destroyed || !go.activeInHierarchy)
                {
                    return;
                }
            }
            bool want = goActive && b.enabled && !c.destroyed;
            if (want && !b.lifeActive)
            {
                b.lifeActive = true;
                Messages.Call(b, "OnEnable");
            }
            else if (!want && b.lifeActive)
            {
                b.lifeActive = false;
                Messages.Call(b, "OnDisable");
            }
            if (!goActive)
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null)
                {
                    StopAllCoroutines(mb);
                }
            }
        }

        // Marks a built (not yet live) tree live and sends Awake/OnEnable where active.
        internal static void MakeLive(GameObject root)
        {
            MarkLive(root);
            RefreshActivation(root);
        }

        private static void MarkLive(GameObject go)
        {
            RegisterLive(go);
            foreach (Transform child in go.transform.children)
            {
                MarkLive(child.gameObject);
            }
        }

        // ---- frame phases ----

        private static void RunStarts()
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.lifeActive && !b.lifeStarted && !b.destroyed)
                {
                    b.lifeStarted = true;
                    MonoBehaviour mb = b as MonoBehaviour;
                    if (mb == null)
                    {
                        continue;
                    }
                    object result = Messages.Call(mb, "Start");
                    IEnumerator routine = result as IEnumerator;
                    if (routine != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
        }

        private static void CallUpdates()
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.lifeActive && b.lifeStarted && !b.destroyed)
                {
                    if (b is MonoBehaviour)
                    {
                        Messages.Call(b, "Update");
                    }
                    else
                    {
                        try
                        {
                            b.EngineUpdate();
                        }
                        catch (Exception e)
                        {
                            Report(e);
                        }
                    }
                }
            }
        }

        private static void CallOnBehaviours(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.lifeActive && b.lifeStarted && !b.destroyed && b is MonoBehaviour)
                {
                    Messages.Call(b, message);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            c.waitingFor = null;
            c.yieldFrame = Time.frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    c.done = true;
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.done)
                    {
                        continue;
                    }
                    c.waitingFor = other;
                    return;
                }
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null)
                {
                    c.resumeAt = Time.time + w.seconds;
                }
                c.waitingFor = y;
                return;
            }
        }

        // phase 0: after Update (null, WaitForSeconds, Coroutine...), 1: end of frame, 2: after FixedUpdate
        private static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (Object.IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                object w = c.waitingFor;
                bool ready;
                if (w is WaitForEndOfFrame)
                {
                    ready = phase == 1;
                }
                else if (w is WaitForFixedUpdate)
                {
                    ready = phase == 2 && c.yieldFrame < Time.frameCount;
                }
                else if (phase != 0 || c.yieldFrame >= Time.frameCount)
                {
                    ready = false;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.time >= c.resumeAt;
                }
                else if (w is Coroutine)
                {
                    ready = ((Coroutine)w).done;
                }
                else
                {
                    ready = true;
                }
                if (ready)
                {
                    Advance(c);
                }
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.owner == owner)
            {
                routine.done = true;
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                }
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                TimedDestroy d = new TimedDestroy();
                d.target = obj;
                d.due = Time.time + t;
                timedDestroys.Add(d);
            }
            else if (inStep)
            {
                pendingDestroys.Add(obj);
            }
            else
            {
                // Outside a Step, a Destroy with no delay takes effect at once. Unity always
                // defers actual destruction until after the current Update loop.
                DestroyNow(obj);
            }
        }

        private static void RunTimedDestroys()
        {
            foreach (TimedDestroy d in timedDestroys.ToArray())
            {
                if (Time.time >= d.due)
                {
                    timedDestroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }

        private static void RunPendingDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                SendDestroyMessages(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                MarkDestroyed(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    // Destroying a Transform is silently ignored here; Unity also refuses it, but
                    // logs an error.
                    return;
                }
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    if (b.lifeActive)
                    {
                        b.lifeActive = false;
                        Messages.Call(b, "OnDisable");
                    }
                    if (b.lifeAwoken)
                    {
                        Messages.Call(b, "OnDestroy");
                    }
                    StopOwned(b);
                }
                c.DestroyInternal();
                if (c.gameObject != null)
                {
                    c.gameObject.components.Remove(c);
                }
                return;
            }
            obj.DestroyInternal();
        }

        private static void SendDestroyMessages(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.destroyed)
                {
                    if (b.lifeActive)
                    {
                        b.lifeActive = false;
                        Messages.Call(b, "OnDisable");
                    }
                    StopOwned(b);
                }
            }
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.destroyed && b.lifeAwoken)
                {
                    Messages.Call(b, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SendDestroyMessages(child.gameObject);
            }
        }

        private static void StopOwned(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null)
            {
                StopAllCoroutines(mb);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                c.DestroyInternal();
            }
            go.DestroyInternal();
        }

        private static void Compact()
        {
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            liveObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        private static string pendingScene;

        // SceneManager.LoadScene inside a frame is carried out at the end of that frame; outside a frame at once.
        internal static void RequestSceneLoad(string sceneName)
        {
            // Inside a Step, the load runs at the end of this same frame, and outside a Step it
            // runs at once. Unity's SceneManager.LoadScene completes in the next frame instead.
            if (inStep)
            {
                pendingScene = sceneName;
            }
            else
            {
                SceneManagement.SceneManager.DoLoad(sceneName);
            }
        }

        private static void RunPendingSceneLoad()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                SceneManagement.SceneManager.DoLoad(name);
                RunPendingDestroys();
            }
        }

        // Objects that survive a scene load (DontDestroyOnLoad roots) are kept; every other root is destroyed.
        internal static void UnloadScene()
        {
            foreach (GameObject go in Roots())
            {
                if (!go.dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
        }
    }
}
