// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Behaviour):
// objects and components, activation with the Awake/OnEnable/OnDisable lifecycle, deep-copying Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)original.Copy(null, true); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)original.Copy(parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)original.Copy(parent, worldPositionStays); }

        /// <summary>
        /// A Component passed to Instantiate is only shallow-copied here and stays attached to the
        /// original GameObject, which the name setter then renames, whereas Unity clones the
        /// component's whole GameObject and returns the matching component on the copy.
        /// </summary>
        internal virtual Object Copy(Transform parent, bool worldPositionStays)
        {
            var copy = (Object)MemberwiseClone();
            copy.name = name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Destruction takes effect at once and OnDestroy is never sent, whereas Unity defers
        /// Destroy until the end of the frame and sends OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            obj.destroyed = true;
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject returns an empty array here,
        /// while Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = EngineHost.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public bool isStatic;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineHost.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            HierarchyChanged(was);
        }

        internal void HierarchyChanged(bool wasActive)
        {
            if (!wasActive && activeInHierarchy) WakeTree();
            else if (wasActive && !activeInHierarchy) SleepTree();
        }

        // Awake once, then OnEnable, for every behaviour that is now active, unless a script switched it off meanwhile.
        void WakeTree()
        {
            foreach (var b in components.OfType<Behaviour>().ToArray()) {
                if (!activeInHierarchy) return;
                b.Wake();
            }
            foreach (var child in transform.children.ToArray()) {
                if (!activeInHierarchy) return;
                if (child.gameObject.active) child.gameObject.WakeTree();
            }
        }

        void SleepTree()
        {
            foreach (var b in components.OfType<Behaviour>().ToArray()) {
                b.Sleep();
                EngineHost.StopCoroutines(b);
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.SleepTree();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy) SleepTree();
            destroyed = true;
            transform.SetParent(null, false);
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (var c in components) c.destroyed = true;
            EngineHost.objects.Remove(this);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b) {
                b.Sleep();
                EngineHost.StopCoroutines(b);
            }
            components.Remove(c);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        /// <summary>
        /// Only an exact name is matched, whereas Unity also accepts a path with '/' separators
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that was never defined gives null here, whereas Unity throws a UnityException for
        /// it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal override Object Copy(Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(map);
            copy.name = name + "(Clone)";
            // At the root the copy's local values are world values; SetParent keeps or drops them.
            if (worldPositionStays) {
                copy.transform.localPosition = transform.position;
                copy.transform.localRotation = transform.rotation;
                copy.transform.localScale = transform.lossyScale;
            }
            copy.transform.SetParent(parent, worldPositionStays);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            if (copy.activeInHierarchy) copy.WakeTree();
            return copy;
        }

        GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { active = active, tag = tag, isStatic = isStatic };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1)) {
                var cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children)
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // References that point into the original hierarchy are pointed at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, Remap(f.GetValue(c), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is UnityEvent e) return e.Copy(d => Remap(d.Target, map) is object target && target != d.Target
                ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
            return v;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// MemberwiseClone leaves arrays and lists shared between the original and the copy,
        /// whereas Unity's Instantiate gives the copy its own serialized arrays.
        /// </summary>
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, onEnableCalled;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (value && awoken && gameObject.activeInHierarchy) Wake();
                else if (!value) Sleep();
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }

        internal override Component Clone()
        {
            var b = (Behaviour)base.Clone();
            b.awoken = b.started = b.onEnableCalled = false;
            return b;
        }

        internal void Wake()
        {
            if (!awoken) {
                awoken = true;
                EngineHost.Call(this, "Awake");
            }
            if (_enabled && !onEnableCalled && gameObject.activeInHierarchy) {
                onEnableCalled = true;
                EngineHost.Call(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!onEnableCalled) return;
            onEnableCalled = false;
            EngineHost.Call(this, "OnDisable");
        }
    }
}
