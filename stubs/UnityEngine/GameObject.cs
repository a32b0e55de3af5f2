// Stand-in for Unity's UnityEngine.GameObject (outside code): components, activation, tags, finds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;
        bool active = true;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            Runtime.objects.Add(this);
            if (Runtime.building) Runtime.built.Add(this);
        }

        internal bool InPrefab { get { var t = transform; while (t.parentT is not null) t = t.parentT; return t.gameObject.prefab; } }
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get { for (var t = transform; t is not null; t = t.parentT) if (!t.gameObject.active) return false; return true; }
        }
        internal void SetActiveRaw(bool v) => active = v;

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (value) { active = true; Runtime.Activate(this); }
            else { bool was = activeInHierarchy; if (was) Runtime.Deactivate(this); active = false; }
        }

        // As in Unity, a UI object's Transform becomes a RectTransform (same place, parent and children).
        void ToRect()
        {
            Transform old = transform; var rt = new RectTransform();
            rt.gameObject = this;
            components[components.IndexOf(old)] = rt;
            transform = rt;
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            rt.Replace(old);
            old.destroyed = true;
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public Component AddComponent(Type type)
        {
            // Asking for a Transform type returns the object's own transform here, where Unity
            // refuses to add a second Transform and returns null.
            if (typeof(Transform).IsAssignableFrom(type) || type.Namespace == "UnityEngine.UI" || type == typeof(Canvas))
            {
                if (!(transform is RectTransform) && (type == typeof(RectTransform) || !typeof(Transform).IsAssignableFrom(type))) ToRect();
                if (typeof(Transform).IsAssignableFrom(type)) return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Runtime.Awaken(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        // Active objects only, as Unity's default.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var c in go.transform.children) Collect(c.gameObject, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c;
            return default;
        }

        public void SendMessage(string methodName, object value = null) => Runtime.SendMessage(this, methodName, value);

        // Scene objects (not prefabs) that pass a cheap test first, active in the hierarchy.
        internal static List<GameObject> InScene(Func<GameObject, bool> test) =>
            Runtime.objects.Where(g => test(g) && !g.destroyed && g.activeInHierarchy && !g.InPrefab).ToList();

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/', 2);
                foreach (var g in InScene(g => g.name == parts[0] && g.transform.parentT is null))
                {
                    var t = g.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return InScene(g => g.name == name).FirstOrDefault();
        }
        /// <summary>
        /// A tag that was never defined gives an empty array in this stub, unlike Unity, which
        /// throws UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            InScene(g => g.tag == tag).ToArray();
    }
}
