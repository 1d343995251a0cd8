// Stand-in for Unity's player loop: the scene's objects, the MonoBehaviour messages (Awake, OnEnable,
// Start, Update, OnDestroy) in Unity's order, coroutines, Destroy at the end of the frame and scene loads.
// The host drives it: Boot opens the first scene, Step runs one frame, SceneBuilder fills a scene by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingAsync;

        // Builds the named scene's objects; the host sets it.
        public static Action<string> SceneBuilder;

        // The project's script execution order: these types wake first, in this order; the rest as they were made.
        public static Type[] ExecutionOrder = new Type[0];

        // Every exception thrown by a message or a coroutine, as Unity's console would show it.
        public static readonly List<string> Errors = new List<string>();

        static int frameCount;

        internal static string ActiveScene { get; private set; } = "";

        // Clears every object and opens the named scene.
        public static void Boot(string sceneName)
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            Errors.Clear();
            pendingScene = null;
            pendingAsync = null;
            frameCount = 0;
            Resources.ClearCache();
            Random.Reseed();
            OpenScene(sceneName);
        }

        // One frame: Start, coroutines, Update, then destroys and scene loads.
        public static void Step(float deltaTime, string typed)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Input.inputString = typed ?? "";

            foreach (var b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }

            // Coroutines resume before Update here, whereas Unity resumes yield null and
            // WaitForSeconds after every Update of the frame.
            RunCoroutines(deltaTime);

            foreach (var b in behaviours.ToArray())
            {
                // Only Update is sent; FixedUpdate and LateUpdate, which Unity also sends, never
                // run here.
                if (b.started && Live(b)) Call(b, "Update");
            }

            var scheduled = destroys.ToArray();
            destroys.Clear();
            foreach (var entry in scheduled)
            {
                float left = entry.Value - deltaTime;
                if (left <= 0f) DestroyNow(entry.Key);
                else destroys.Add(new KeyValuePair<Object, float>(entry.Key, left));
            }

            if (pendingAsync != null)
            {
                if (pendingAsync.allowSceneActivation && pendingAsync.progress >= 0.9f)
                {
                    pendingAsync.progress = 1f;
                    pendingScene = pendingAsync.sceneName;
                    pendingAsync = null;
                }
                else
                {
                    // Progress rises by a fixed 0.25 a frame and stops at 0.9, while Unity reports
                    // how far the real load has got.
                    pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.25f);
                }
            }

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                OpenScene(name);
            }
            Input.inputString = "";
        }

        // The live, active components of a type, in the order they were made.
        public static List<Component> ActiveComponents(Type type)
        {
            var found = new List<Component>();
            foreach (var b in behaviours)
            {
                if (type.IsInstanceOfType(b) && !b.destroyed && b.gameObject.activeInHierarchy) found.Add(b);
            }
            return found;
        }

        internal static void LoadScene(string name) => pendingScene = name;

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingAsync = new AsyncOperation(name);
            return pendingAsync;
        }

        static void OpenScene(string name)
        {
            foreach (var g in objects.ToArray())
            {
                if (!g.destroyed && !g.isAsset && g.transform.parent == null) DestroyNow(g);
            }
            coroutines.Clear();
            destroys.Clear();
            ActiveScene = name;
            building = true;
            try
            {
                SceneBuilder?.Invoke(name);
            }
            finally
            {
                building = false;
            }
            // The execution order here sorts only Awake and OnEnable; Start and Update run in
            // creation order, while Unity applies it to every message. OrderBy is stable, so types
            // not in the list keep their creation order.
            foreach (var b in behaviours.ToArray().OrderBy(WakeOrder))
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
            }
        }

        static int WakeOrder(MonoBehaviour b)
        {
            int at = Array.IndexOf(ExecutionOrder, b.GetType());
            return at < 0 ? ExecutionOrder.Length : at;
        }

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Track(MonoBehaviour b) => behaviours.Add(b);

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour b && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Instantiated(GameObject copy)
        {
            if (building || !copy.activeInHierarchy) return;
            foreach (var b in BehavioursIn(copy))
            {
                if (b.gameObject.activeInHierarchy && !b.destroyed) Wake(b);
            }
        }

        internal static void ActiveChanged(GameObject g, bool before)
        {
            bool after = g.activeInHierarchy;
            if (before == after || building) return;
            foreach (var b in BehavioursIn(g))
            {
                if (after)
                {
                    if (b.gameObject.activeInHierarchy && !b.destroyed) Wake(b);
                }
                else
                {
                    // On deactivation only the coroutines stop; Unity also sends OnDisable.
                    foreach (var co in coroutines) if (co.owner == b) co.done = true;
                }
            }
        }

        internal static void Enabled(MonoBehaviour b)
        {
            if (!building && b.awoken && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> BehavioursIn(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in root.components) if (c is MonoBehaviour b) list.Add(b);
            foreach (var child in root.transform.children.ToArray()) list.AddRange(BehavioursIn(child.gameObject));
            return list;
        }

        static void Call(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(b, null);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        static void LogException(Exception e)
        {
            Errors.Add(e.ToString());
            Debug.LogError(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, startFrame = frameCount };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is WaitForSeconds w) co.waitLeft = w.seconds;
                return;
            }
        }

        static void RunCoroutines(float deltaTime)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (co.startFrame == frameCount) continue;
                if (co.wait is WaitForSeconds)
                {
                    co.waitLeft -= deltaTime;
                    if (co.waitLeft > 0f) continue;
                }
                else if (co.wait is WaitUntil until)
                {
                    bool ready;
                    try
                    {
                        ready = until.predicate();
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                        co.done = true;
                        coroutines.Remove(co);
                        continue;
                    }
                    if (!ready) continue;
                }
                else if (co.wait is Coroutine other && !other.done)
                {
                    continue;
                }
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add(new KeyValuePair<Object, float>(obj, delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var b in BehavioursIn(g))
                {
                    // Only OnDestroy is sent, while Unity first sends OnDisable to each enabled
                    // behaviour.
                    if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                c.owner.components.Remove(c);
                if (c is MonoBehaviour gone) behaviours.Remove(gone);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (var child in g.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static GameObject FindActive(string name)
        {
            foreach (var g in objects)
            {
                if (g.name == name && g.activeInHierarchy) return g;
            }
            return null;
        }
    }
}
