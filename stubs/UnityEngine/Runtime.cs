// Stand-in for Unity's player loop (outside code): lifecycle messages, coroutines, deferred destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building, suspendAwake;
        internal static readonly List<GameObject> built = new List<GameObject>();
        internal static string sceneName = "";
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static string pendingScene;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name);
            // The value returned by the method is dropped here, so an IEnumerator Start or
            // OnEnable never runs as a coroutine. Unity starts it as one.
            if (m != null) Invoke(mb, m, null);
        }
        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

        // Awake/OnEnable for every object now active under go (parents first), unless a build defers them.
        internal static void Activate(GameObject go)
        {
            if (building || suspendAwake || go.InPrefab || !go.activeInHierarchy) return;
            ActivateTree(go);
        }
        static void ActivateTree(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) return;
            foreach (var mb in Behaviours(go)) Awaken(mb);
            foreach (var c in go.transform.children.ToArray()) ActivateTree(c.gameObject);
        }
        internal static void Awaken(MonoBehaviour mb)
        {
            if (building || suspendAwake || mb.destroyed || mb.gameObject.InPrefab || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
                if (!mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
            }
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }
        internal static void Deactivate(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.transform.children.ToArray()) Deactivate(c.gameObject);
            foreach (var mb in Behaviours(go)) { Disable(mb); StopCoroutines(mb); }
        }
        internal static void Reparented(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy && !go.InPrefab;
            if (wasActive && !go.activeInHierarchy) Deactivate(go);
            else if (!wasActive && now) Activate(go);
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return;
            bool any = false;
            foreach (var mb in Behaviours(go))
                for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 &&
                            (x.GetParameters().Length == 0 || value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
                    if (m == null) continue;
                    any = true;
                    Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                    break;
                }
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (c.owner == mb) c.done = true; }

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WWW w: return w.WaitDone();
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }
        static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                return;
            }
            co.done = true;
        }
        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                var mb = co.owner;
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // --- destroy ---
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
                bool active = go.activeInHierarchy && !go.InPrefab;
                foreach (var mb in Behaviours(go))
                {
                    if (active) Disable(mb);
                    StopCoroutines(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform is silently ignored in this stub. Unity logs an error and
                // asks for the GameObject to be destroyed instead.
                if (comp is Transform) return;
                if (comp is MonoBehaviour mb)
                {
                    if (comp.gameObject.activeInHierarchy) Disable(mb);
                    StopCoroutines(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }
        static void DestroyDue()
        {
            var due = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var obj in due) DestroyNow(obj);
        }

        // --- scenes ---
        internal static void LoadNow(string name)
        {
            pendingScene = null;
            // A scene name that was never registered is silently skipped in this stub, unlike
            // Unity, which logs an error that the scene couldn't be loaded.
            if (!scenes.TryGetValue(name, out var build)) return;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept && !g.prefab).ToList()) DestroyNow(go);
            pendingDestroy.RemoveAll(obj => obj.destroyed);
            sceneName = name;
            built.Clear();
            building = true;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            foreach (var go in built.ToList())
                if (!go.destroyed && go.transform.parent == null) Activate(go);
            built.Clear();
        }

        internal static void Frame(float dt)
        {
            DestroyDue(); // what the host's input destroyed goes with the frame it belongs to, before new Starts
            Time.Advance(dt);
            Input.BeginFrame();
            if (loading.Count > 0 && loading[0].Tick()) { var a = loading[0]; loading.RemoveAt(0); LoadNow(a.scene); a.Finish(); }
            // A direct load drops async loads still held back, so they cannot block later ones.
            if (pendingScene != null) { loading.Clear(); LoadNow(pendingScene); }
            RunStarts();
            // No FixedUpdate is ever called in this stub's frame, unlike Unity, which calls it on
            // its fixed time step before Update.
            foreach (var mb in Live()) if (mb.started && !mb.dying) Call(mb, "Update");
            RunCoroutines();
            RunStarts();
            foreach (var mb in Live()) if (mb.started && !mb.dying) Call(mb, "LateUpdate");
            DestroyDue();
            Input.EndFrame();
        }
        // Enabled behaviours of active scene objects, found by walking the active trees from the roots.
        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects) if (g.transform.parentT is null && !g.prefab) Collect(g, list);
            return list;
        }
        static void Collect(GameObject g, List<MonoBehaviour> list)
        {
            if (!g.activeSelf || g.destroyed || g.dying) return;
            foreach (var c in g.components) if (c is MonoBehaviour mb && mb.enabled && mb.onEnabled) list.Add(mb);
            foreach (var t in g.transform.children) Collect(t.gameObject, list);
        }
        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || mb.dying || mb.gameObject.dying || !mb.isActiveAndEnabled || mb.started) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void Reset()
        {
            // Silent: no OnDisable/OnDestroy, so nothing of one run leaks into the next.
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); pendingDestroy.Clear(); pendingStart.Clear(); coroutines.Clear();
            building = suspendAwake = false; built.Clear();
            sceneName = ""; loading.Clear(); pendingScene = null;
        }
    }
}
