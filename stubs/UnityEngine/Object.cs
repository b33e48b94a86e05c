// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): no Unity here, the host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool Destroyed;

        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : _name;
            // Setting a component's name stores it on the component, where the getter never reads
            // it; in Unity this renames the GameObject.
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Destroyed;
            bool bNull = b is null || b.Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && Destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from) ((Component)pair.Value).CopyFields(from, map);
            }
            copy.transform.SetParent(parent);
            copy.ActivateIfNeeded();
            return (T)map[original];
        }

        /// <summary>
        /// Destruction happens at once and sends no OnDestroy or OnDisable; Unity defers it until
        /// after the current Update loop and sends both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.Destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.All.Where(go => go.activeInHierarchy).SelectMany(go => go.Components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.Components)
                {
                    if (c is T t) return t;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain new GameObject a
            // Transform.
            var rect = new RectTransform();
            rect.Attach(this);
            Components.Add(rect);
            All.Add(this);
        }

        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (Destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject._activeSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            if (value) ActivateIfNeeded();
        }

        /// <summary>
        /// Only Awake is sent; Unity also sends OnEnable on activation and OnDisable on
        /// SetActive(false), and this stub never sends either.
        /// </summary>
        internal void ActivateIfNeeded()
        {
            if (!activeInHierarchy) return;
            foreach (var c in Components.ToArray())
            {
                if (c is MonoBehaviour m) m.RunAwake();
            }
            foreach (var child in transform.Children.ToArray())
            {
                child.gameObject.ActivateIfNeeded();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.Type) == null) AddComponent(req.Type);
            }
            var c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            Components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.RunAwake();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            Components.Remove(c);
            c.Destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.Children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);

        public static GameObject Find(string name)
        {
            foreach (var go in All.ToArray())
            {
                if (go.activeInHierarchy && (go.name == name || go.Path.EndsWith("/" + name))) return go;
            }
            return null;
        }

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        /// <summary>
        /// A message that no component answers is dropped silently; Unity's default RequireReceiver
        /// option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in Components.OfType<MonoBehaviour>().ToArray())
            {
                c.Message(methodName, value == null ? Array.Empty<object>() : new[] { value });
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, whereas Unity appends "(Clone)" to the root of an
            // instantiated object.
            var copy = new GameObject(name) { _activeSelf = false };
            map[this] = copy;
            ((Transform)Components[0]).CopyTransform(copy.transform);
            map[transform] = copy.transform;
            foreach (var c in Components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.Attach(copy);
                copy.Components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.Children)
            {
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform);
            }
            copy._activeSelf = _activeSelf;
            return copy;
        }

        internal void DestroyTree()
        {
            transform.SetParent(null);
            foreach (var go in transform.Children.Select(t => t.gameObject).ToArray()) go.DestroyTree();
            foreach (var c in Components) c.Destroyed = true;
            Destroyed = true;
            All.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        internal void Attach(GameObject go) => gameObject = go;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal void CopyFields(Component from, Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized;
                    if (!serialized || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    // Reference values such as lists are shared with the source, and UnityEvent
                    // fields are skipped; Unity's serialization gives the clone its own copies of
                    // both.
                    object value = f.GetValue(from);
                    if (value is Object o && o is not null && map.TryGetValue(o, out var mapped)) value = mapped;
                    f.SetValue(this, value);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private bool _awoken;
        internal bool Started;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
                if (found != null) break;
            }
            return Methods[(type, name)] = found;
        }

        internal void RunAwake()
        {
            if (_awoken || Destroyed) return;
            _awoken = true;
            Message("Awake");
        }

        internal bool Message(string name, params object[] args)
        {
            var method = FindMethod(GetType(), name);
            if (method == null || method.GetParameters().Length != args.Length) return false;
            try
            {
                object result = method.Invoke(this, args);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{GetType().Name}.{name}: {e.InnerException}");
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts even when the GameObject is inactive, and the coroutine ends on the next
            // frame's pass; Unity refuses and logs an error instead.
            var co = new Coroutine(this, routine);
            Engine.Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add((Time.time + time, this, methodName));
        }

        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped; Unity keeps them in min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type Type { get; }

        public RequireComponent(Type type) => Type = type;
    }
}

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs; Unity also sends Awake and OnEnable to a new
        /// ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
