// Stand-in for the Unity engine: the frame loop (EngineLoop), the life cycle, Time and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The one addition to the engine's surface: the player's frame loop, stepped by the start or a test.
    public static class EngineLoop
    {
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int suspend;
        private static float fixedTime;
        internal static bool inStep;

        internal sealed class InvokeEntry
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float time;
            public readonly float repeat;

            public InvokeEntry(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
                this.repeat = repeat;
            }
        }

        // One frame: Start, FixedUpdate and the physics step, Update, coroutines, Invoke timers, LateUpdate, end of frame, destruction.
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            inStep = true;
            try
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (Runs(mb) && !mb.started)
                    {
                        mb.started = true;
                        Message(mb, "Start", null, false);
                    }
                }
                // FixedUpdate as many times as fixed steps fit into the time so far.
                fixedTime = Math.Min(fixedTime + Time.deltaTime, 0.3333333f);
                while (Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime)
                {
                    fixedTime -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try
                    {
                        foreach (MonoBehaviour mb in behaviours.ToArray())
                        {
                            if (Runs(mb) && mb.started)
                            {
                                Message(mb, "FixedUpdate", null, false);
                            }
                        }
                        Simulation.Step(Time.fixedDeltaTime);
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (Runs(mb) && mb.started)
                    {
                        Message(mb, "Update", null, false);
                    }
                }
                RunCoroutines(false);
                RunInvokes();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (Runs(mb) && mb.started)
                    {
                        Message(mb, "LateUpdate", null, false);
                    }
                }
                RunCoroutines(true);
                foreach (KeyValuePair<float, Object> kv in timedDestroy.ToArray())
                {
                    if (kv.Key <= Time.time)
                    {
                        timedDestroy.Remove(kv);
                        toDestroy.Add(kv.Value);
                    }
                }
                DestroyPending();
                while (endOfFrame.Count > 0)
                {
                    Action[] list = endOfFrame.ToArray();
                    endOfFrame.Clear();
                    foreach (Action a in list)
                    {
                        a();
                    }
                }
            }
            finally
            {
                inStep = false;
            }
        }

        // Steps that many frames without waiting; stops early once Application.Quit was called.
        public static void Run(int frames, float seconds)
        {
            for (int n = 0; n < frames && !quit; n++)
            {
                Step(seconds);
            }
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy;
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                while (e.time <= Time.time && invokes.Contains(e))
                {
                    if (e.owner.destroyed)
                    {
                        invokes.Remove(e);
                        break;
                    }
                    if (e.repeat > 0f)
                    {
                        e.time += e.repeat;
                    }
                    else
                    {
                        invokes.Remove(e);
                    }
                    if (!Message(e.owner, e.method, null, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    }
                    if (e.repeat <= 0f)
                    {
                        break;
                    }
                }
            }
        }

        private static void RunCoroutines(bool endOfFrameOnly)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (c.owner.destroyed)
                {
                    c.finished = true;
                    coroutines.Remove(c);
                    continue;
                }
                if (c.Ready(endOfFrameOnly))
                {
                    c.Advance();
                }
                if (c.finished)
                {
                    coroutines.Remove(c);
                }
            }
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (match(c))
                {
                    c.finished = true;
                    coroutines.Remove(c);
                }
            }
        }

        // Looks up a message method by name, public or not, in the type or its base classes.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo other = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == argCount)
                    {
                        found = m;
                        break;
                    }
                    if (other == null && n <= 1)
                    {
                        other = m;
                    }
                }
            }
            found = found ?? other;
            methodCache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object value)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                return m.Invoke(m.IsStatic ? null : mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // Calls the named method on the behaviour; false when it has none.
        internal static bool Message(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasValue && value != null ? 1 : 0);
            if (m == null)
            {
                return false;
            }
            object ret = Call(mb, m, value);
            if (ret is IEnumerator && name == "Start")
            {
                mb.StartCoroutine((IEnumerator)ret);
            }
            return true;
        }

        internal static Component Add(GameObject go, Type type, bool activate)
        {
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            foreach (object a in activate ? type.GetCustomAttributes(typeof(RequireComponent), true) : new object[0])
            {
                Type req = ((RequireComponent)a).m_Type0;
                if (req != null && go.GetComponent(req) == null && !req.IsAbstract)
                {
                    Add(go, req, activate);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && !go.isAsset)
            {
                behaviours.Add(mb);
            }
            if (go.placeholder && activate)
            {
                suspend++;
                try
                {
                    Placeholders.Fill(c);
                }
                finally
                {
                    suspend--;
                }
            }
            if (activate && suspend == 0 && go.activeInHierarchy)
            {
                Activate(go);
            }
            return c;
        }

        // Awake and OnEnable for everything under go that is now active.
        internal static void Activate(GameObject go)
        {
            if (suspend > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Message(mb, "Awake", null, false);
                }
                if (mb.enabled && !mb.enableCalled && !mb.destroyed && go.activeInHierarchy)
                {
                    mb.enableCalled = true;
                    Message(mb, "OnEnable", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        // OnDisable for everything under go that was enabled; its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null)
                {
                    continue;
                }
                StopCoroutines(co => co.owner == mb);
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Message(mb, "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || !mb.go.activeInHierarchy || !mb.awoken)
            {
                return;
            }
            if (mb.enabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Message(mb, "OnEnable", null, false);
            }
            else if (!mb.enabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                Message(mb, "OnDisable", null, false);
            }
        }

        // The Destroys asked for so far, as the end of a frame does them.
        internal static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (t > 0f)
            {
                timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            }
            else if (!toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                go.transform.Detach();
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                DestroyComponent(c);
                c.go.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                StopCoroutines(co => co.owner == mb);
                invokes.RemoveAll(e => e.owner == mb);
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Message(mb, "OnDisable", null, false);
                }
                if (mb.awoken)
                {
                    Message(mb, "OnDestroy", null, false);
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }
    }

    public static class Time
    {
        private static float mTime;
        private static float mDelta;
        private static float mReal;
        private static int mFrames;

        /// <summary>
        /// Stays the frame's time even inside the fixed step; Unity returns the fixed time when
        /// this is read from FixedUpdate.
        /// </summary>
        public static float time { get { return mTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : mDelta; } }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only by the seconds passed to each Step, not by the wall clock as in Unity, so
        /// ten steps of 0.1 read 1 however long they really took.
        /// </summary>
        public static float realtimeSinceStartup { get { return mReal; } }
        public static int frameCount { get { return mFrames; } }
        public static float fixedDeltaTime = 0.02f;
        internal static bool inFixedStep;
        public static float timeScale = 1f;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            // The scaled step is taken whole: a 2-second step gives a deltaTime of 2 here, where
            // Unity caps deltaTime at its maximum delta time; only the fixed-step budget in
            // EngineLoop.Step is cut to 0.3333333.
            mDelta = seconds * timeScale;
            mTime += mDelta;
            mReal += seconds;
            mFrames++;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1; Unity reports the fractional progress of a load, and this stub reports
        /// nothing in between.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool finished;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object wait;
        private float resumeAt;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= frame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= resumeAt;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).finished;
            }
            if (wait is WWW)
            {
                return ((WWW)wait).isDone;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            // A WaitForFixedUpdate, like null or any other value, falls through to here and
            // resumes in the next frame's coroutine pass after Update, whereas Unity resumes it
            // right after the next FixedUpdate.
            return true;
        }

        // Runs the routine to its next yield.
        internal void Advance()
        {
            while (stack.Count > 0 && !finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                wait = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds)
                {
                    resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                }
                return;
            }
            finished = true;
        }
    }
}
