// Stand-in for Unity's UnityEngine.Object (outside code): null-equality of destroyed objects, Instantiate, Destroy, finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed, dying;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, (position, rotation));

        // Takes effect at the end of the frame (or, from the host's input, before the next one).
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            obj.dying = true;
            Runtime.pendingDestroy.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For an object that has a parent, this stub marks its root as kept. Unity only keeps
            // root objects, or components on root objects, and logs a warning for any other.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in GameObject.InScene(g => g.components.Exists(type.IsInstanceOfType)))
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }

        // Copies a GameObject hierarchy (or a component's object) as Unity's Instantiate does.
        static Object Clone(Object original, Transform parent, (Vector3 pos, Quaternion rot)? at)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // In this stub, an Object that is neither a GameObject nor a Component, such as a
            // ScriptableObject, comes back as the same instance with no "(Clone)" name. Unity
            // returns a new copy.
            if (srcGo == null) return original;
            var map = new Dictionary<Object, Object>();
            bool was = Runtime.suspendAwake;
            Runtime.suspendAwake = true;
            GameObject copy;
            try { copy = CopyTree(srcGo, map); }
            finally { Runtime.suspendAwake = was; }
            foreach (var pair in map)
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            copy.name = srcGo.name + "(Clone)";
            Transform t = copy.transform, st = srcGo.transform;
            t.SetParent(parent, false);
            if (at.HasValue) { t.position = at.Value.pos; t.rotation = at.Value.rot; }
            else if (parent == null) { t.position = st.position; t.rotation = st.rotation; }
            copy.SetActiveRaw(srcGo.activeSelf);
            Runtime.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.SetActiveRaw(src.activeSelf);
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r)
                r.sizeDelta = sr.sizeDelta;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                map[c] = nc;
            }
            foreach (var child in st.children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type type = src.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(Fields))
                    if (type.Assembly == engine ? !f.IsDefined(typeof(NonSerializedAttribute)) : Serialized(f))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        // What Unity's serializer keeps: public or [SerializeField] fields of serializable types.
        static bool Serialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) &&
            !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType, true);
        static bool Serializable(Type t, bool container)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return container && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return container && Serializable(t.GetGenericArguments()[0], false);
            if (t.Assembly == engine && t.IsValueType) return true;
            return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(CopyValue(e, map));
                    return nl;
                case Events.UnityEventBase ev: return ev.Copy();
            }
            // An instance of a [Serializable] class, alone or inside an array or list, is passed
            // on as the same reference here, so the source and the clone share it. Unity
            // serializes it by value, so each clone gets its own copy.
            return v;
        }
    }
}
