// Not Unity API: the host side of the engine stand-in (frame loop, scene/prefab registry, taps) used by the player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
        internal static string activeScene = "";
        internal static string pendingLoad;
        internal static AsyncOperation pendingOperation;

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> stringFieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] colliderArg = { typeof(Collider) };
        static List<MonoBehaviour> buildList = new List<MonoBehaviour>();
        static List<(Collider, Collider)> overlapping = new List<(Collider, Collider)>();
        static int buildDepth;
        static GameObject tapTarget;

        // Real sleep after each frame, so background downloads can progress while frames run.
        public static int FrameSleepMilliseconds { get; set; }

        // Destroys everything at once and forgets registrations, pending work and time.
        public static void Reset()
        {
            foreach (GameObject go in allObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            foreach (Coroutine c in coroutines)
            {
                c.stopped = true;
            }
            allObjects.Clear();
            roots.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            overlapping.Clear();
            buildList.Clear();
            scenes.Clear();
            prefabs.Clear();
            buildDepth = 0;
            tapTarget = null;
            pendingLoad = null;
            pendingOperation = null;
            activeScene = "";
            Time.frameCount = 0;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = new Prefab(path, build);

        // Runs code in build mode: Awake runs after it returns, for the new components on active objects.
        public static void Build(Action build)
        {
            buildDepth++;
            try
            {
                // Unity runs Awake inside AddComponent or Instantiate. Here, while any Build is
                // running, even a nested one, Awake waits until the outermost Build returns, so
                // code inside a build sees components that have not yet awoken.
                build();
            }
            finally
            {
                buildDepth--;
            }
            if (buildDepth > 0)
            {
                return;
            }
            List<MonoBehaviour> built = buildList;
            buildList = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in built)
            {
                mb.buildPending = false;
            }
            foreach (MonoBehaviour mb in built)
            {
                if (!mb.awoken && !mb.IsDead && mb.gameObject.activeInHierarchy)
                {
                    Awake(mb);
                }
            }
        }

        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            RunFrame();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// Seconds become frames at a fixed 60 per second and are rounded, so 0.5 gives 30 frames
        /// and 0.01 gives 1. No real time is measured, as Time.deltaTime is also fixed.
        /// </summary>
        public static void RunSeconds(float s) => RunFrames((int)Math.Round(s * 60f));

        // One frame: input, Start, Update, coroutines, animators, triggers, then end of frame (destroys, scene load).
        public static void RunFrame()
        {
            Time.frameCount++;

            GameObject tap = tapTarget;
            tapTarget = null;
            if ((object)tap != null)
            {
                Click(tap);
            }

            RunStarts();

            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && mb.isActiveAndEnabled)
                {
                    MethodInfo update = FindMethod(mb.GetType(), "Update", Type.EmptyTypes);
                    if (update != null)
                    {
                        Call(update, mb);
                    }
                }
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.startFrame == Time.frameCount)
                {
                    continue;
                }
                if (c.owner.IsDead || !c.owner.gameObject.activeInHierarchy)
                {
                    c.stopped = true;
                    continue;
                }
                Step(c);
            }
            coroutines.RemoveAll(c => c.stopped);

            foreach (GameObject go in allObjects.ToArray())
            {
                foreach (Animator animator in go.GetComponents<Animator>())
                {
                    if (animator.isActiveAndEnabled)
                    {
                        animator.Advance();
                    }
                }
            }

            RunTriggers();

            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queued)
            {
                DestroyNow(o);
            }
            RunPendingLoad();
            allObjects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.IsDead);
            colliders.RemoveAll(c => c.IsDead);

            if (FrameSleepMilliseconds > 0)
            {
                Thread.Sleep(FrameSleepMilliseconds);
            }
        }

        // Every live object in hierarchy order: roots in creation order, depth first, children in sibling order.
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (Transform root in roots)
                {
                    Collect(root, list);
                }
                return list;
            }
        }

        public static bool IsVisible(GameObject go)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
            {
                return false;
            }
            float alpha = 1f;
            for (Transform t = go.transform; (object)t != null; t = t.parentTransform)
            {
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                {
                    alpha *= group.alpha;
                }
            }
            return alpha > 0f;
        }

        public static GameObject Find(string name, int n = 1)
        {
            foreach (GameObject go in Objects)
            {
                if (go.name == name && IsVisible(go) && --n == 0)
                {
                    return go;
                }
            }
            return null;
        }

        // Runs one frame whose input phase clicks the nth visible object with that name.
        public static bool Tap(string name, int n = 1)
        {
            GameObject go = Find(name, n);
            if (go == null)
            {
                return false;
            }
            tapTarget = go;
            RunFrame();
            return true;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            if (t.gameObject.destroyed)
            {
                return;
            }
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, list);
            }
        }

        static void Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            List<IPointerClickHandler> handlers = new List<IPointerClickHandler>();
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
            {
                if (!(h is Behaviour b) || b.enabled)
                {
                    handlers.Add(h);
                }
            }
            List<EventTrigger.Entry> entries = new List<EventTrigger.Entry>();
            foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
            {
                if (trigger.enabled)
                {
                    entries.AddRange(trigger.triggers.FindAll(e => e.eventID == EventTriggerType.PointerClick));
                }
            }
            if (button != null && button.enabled && button.interactable)
            {
                button.onClick.Invoke();
            }
            foreach (IPointerClickHandler h in handlers)
            {
                h.OnPointerClick(new PointerEventData());
            }
            foreach (EventTrigger.Entry e in entries)
            {
                e.callback.Invoke(new PointerEventData());
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                for (int i = 0; i < behaviours.Count; i++)
                {
                    MonoBehaviour mb = behaviours[i];
                    if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        any = true;
                        MethodInfo start = FindMethod(mb.GetType(), "Start", Type.EmptyTypes);
                        if (start != null)
                        {
                            Call(start, mb);
                        }
                    }
                }
            }
        }

        static void RunTriggers()
        {
            List<Collider> live = colliders.FindAll(c => !c.IsDead && c.gameObject.activeInHierarchy);
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Any two live colliders are tested against each other, with no trigger flag
                    // or Rigidbody needed. Unity sends trigger messages only when one collider is
                    // a trigger and a Rigidbody is involved.
                    if (live[i].Overlaps(live[j]))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            List<(Collider, Collider)> before = overlapping;
            overlapping = now;
            HashSet<(Collider, Collider)> beforeSet = new HashSet<(Collider, Collider)>(before);
            HashSet<(Collider, Collider)> nowSet = new HashSet<(Collider, Collider)>(now);
            foreach ((Collider a, Collider b) in now)
            {
                if (!beforeSet.Contains((a, b)))
                {
                    SendTrigger(a, b, "OnTriggerEnter");
                    SendTrigger(b, a, "OnTriggerEnter");
                }
            }
            foreach ((Collider a, Collider b) in before)
            {
                bool aLive = !a.IsDead && a.gameObject.activeInHierarchy, bLive = !b.IsDead && b.gameObject.activeInHierarchy;
                if (aLive && bLive && !nowSet.Contains((a, b)))
                {
                    SendTrigger(a, b, "OnTriggerExit");
                    SendTrigger(b, a, "OnTriggerExit");
                }
            }
        }

        static void SendTrigger(Collider self, Collider other, string message)
        {
            foreach (Component c in self.gameObject.components.ToArray())
            {
                // A disabled behaviour gets no trigger message here, unlike Unity, which sends
                // trigger events to disabled MonoBehaviours too.
                if (c is MonoBehaviour mb && mb.enabled && !mb.IsDead)
                {
                    MethodInfo m = FindMethod(mb.GetType(), message, colliderArg);
                    if (m != null)
                    {
                        Call(m, mb, other);
                    }
                }
            }
        }

        static void RunPendingLoad()
        {
            if (pendingLoad == null)
            {
                return;
            }
            AsyncOperation op = pendingOperation;
            if (op != null)
            {
                if (Time.frameCount >= op.readyFrame)
                {
                    op.ready = true;
                }
                if (!op.ready || !op.allowSceneActivation)
                {
                    return;
                }
            }
            string name = pendingLoad;
            pendingLoad = null;
            pendingOperation = null;
            foreach (Transform root in roots.ToArray())
            {
                if (!root.gameObject.keepOnLoad)
                {
                    DestroyNow(root.gameObject);
                }
            }
            // A scene name that was never registered throws KeyNotFoundException here, after the
            // old roots are already destroyed. Unity instead logs an error and keeps the current
            // scene.
            Build(scenes[name]);
            activeScene = name;
            if (op != null)
            {
                op.done = true;
            }
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            pendingLoad = name;
            pendingOperation = op;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                Transform t = go.transform;
                if ((object)t.parentTransform == null)
                {
                    roots.Remove(t);
                }
                else
                {
                    t.parentTransform.children.Remove(t);
                }
            }
            else
            {
                o.destroyed = true;
                (o as Component)?.gameObject.components.Remove((Component)o);
            }
            foreach (Coroutine c in coroutines)
            {
                if (c.owner.IsDead)
                {
                    c.stopped = true;
                }
            }
        }

        internal static Object InstantiatePrefab(Object original, Vector3? position)
        {
            Prefab prefab = (Prefab)original;
            GameObject root = null;
            Build(() =>
            {
                root = prefab.build();
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                }
            });
            return root;
        }

        internal static void Register(Component component)
        {
            if (component is Collider collider)
            {
                colliders.Add(collider);
            }
            if (!(component is MonoBehaviour mb))
            {
                return;
            }
            behaviours.Add(mb);
            if (buildDepth > 0)
            {
                mb.buildPending = true;
                buildList.Add(mb);
            }
            else if (mb.gameObject.activeInHierarchy)
            {
                Awake(mb);
            }
        }

        // Awake for components that were waiting for their object to become active in hierarchy.
        internal static void AwakeActivated(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.buildPending && !mb.IsDead)
                {
                    Awake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeActivated(child.gameObject);
            }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner.IsDead || !c.owner.gameObject.activeInHierarchy)
                {
                    c.stopped = true;
                }
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            MethodInfo awake = FindMethod(mb.GetType(), "Awake", Type.EmptyTypes);
            if (awake != null)
            {
                Call(awake, mb);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.IsDead || !owner.gameObject.activeInHierarchy)
            {
                // Unity reports this message as an error, but this stub writes it as a plain log
                // line.
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName, startFrame = Time.frameCount };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch
            {
                c.stopped = true;
                // The exception leaves RunFrame and ends the rest of that frame. Unity logs it,
                // stops only that coroutine and goes on with the frame.
                throw;
            }
            if (!more)
            {
                c.stopped = true;
            }
        }

        // Instance method declared anywhere in the user class hierarchy, private ones too.
        internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
            }
            methodCache[(type, name)] = found;
            return found;
        }

        // Invokes by reflection, letting the app's own exception propagate unchanged.
        internal static object Call(MethodInfo method, object target, params object[] args)
        {
            // An exception from Awake, Start, Update or a trigger message leaves RunFrame or Build
            // and skips the remaining behaviours. Unity logs it and continues with the other
            // scripts.
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Serialized string fields (public or [SerializeField]) start as "", as Unity's serializer leaves them.
        internal static void InitSerializedStrings(Component component)
        {
            Type type = component.GetType();
            if (!stringFieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.FieldType == typeof(string) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                stringFieldCache[type] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                if (f.GetValue(component) == null)
                {
                    f.SetValue(component, "");
                }
            }
        }
    }

    // What Resources.Load returns for a prefab registered with Host.RegisterPrefab.
    internal sealed class Prefab : Object
    {
        internal readonly Func<GameObject> build;

        internal Prefab(string path, Func<GameObject> build)
        {
            name = path.Substring(path.LastIndexOf('/') + 1);
            this.build = build;
        }
    }
}
