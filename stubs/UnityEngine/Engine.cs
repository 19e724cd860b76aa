// Stand-in for the Unity engine's object model: GameObject, components, the MonoBehaviour life
// cycle, coroutines and invokes. Frames are run by the host through Engine.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// The truth test matches Unity, but == is not overloaded here, so a destroyed object still
        /// compares unequal to null; in Unity it equals null.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// A zero delay destroys at once in this stub, whereas Unity always puts destruction off
        /// until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else
                Engine.DestroyNow(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives objects outside a canvas a
            // plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
                Engine.HierarchyChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.SetSerializableDefaults(c);
            if (activeInHierarchy && c is MonoBehaviour mb)
                Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T GetComponentInParent<T>() where T : class { return transform.GetComponentInParent<T>(); }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity also accepts a path with '/' through the
            // hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Inactive parents are searched here too, unlike Unity, whose default call only returns
        /// components on active objects.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool before = gameObject.activeInHierarchy;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (_parent != null) _parent.children.Add(this);
                if (before != gameObject.activeInHierarchy)
                    Engine.HierarchyChanged(gameObject, !before);
            }
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        // World position: the parents' positions added up (no rotation or scale in this plain model).
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int steppedFrame;
        internal float resumeAt;
        internal bool endOfFrame;

        internal void Step()
        {
            steppedFrame = Engine.frameCount;
            if (done) return;
            if (!routine.MoveNext()) { done = true; return; }
            endOfFrame = routine.Current is WaitForEndOfFrame;
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Start((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine, methodName = methodName };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in Engine.coroutines)
                if (co.owner == this && co.methodName == methodName) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines)
                if (co.owner == this) co.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = Engine.Method(GetType(), methodName), next = Time.time + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// The engine's player loop, driven by the host: RunFrame runs one frame with a fixed
    /// Time.deltaTime, Reset forgets every object so that a test can build a new scene.
    /// </summary>
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour owner; public MethodInfo method; public float next, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static int frameCount;

        /// <summary>Drops every object, coroutine and invoke and sets the clock back to zero.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            delayedDestroys.Clear();
            nextFrame.Clear();
            frameCount = 0;
            Time.time = 0;
            SceneManagement.SceneManager.Reset();
        }

        /// <summary>Runs one frame: what the SDK stand-ins deferred, Start, Update, coroutines and invokes, end of frame, then the clock.</summary>
        public static void RunFrame()
        {
            frameCount++;
            var deferred = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var action in deferred) action();
            var behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in behaviours)
            {
                if (mb.started || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                if (Method(mb.GetType(), "Start")?.Invoke(mb, null) is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            foreach (var mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    Send(mb, "Update");

            foreach (var co in coroutines.ToList())
                if (!co.done && !co.endOfFrame && co.steppedFrame < frameCount && Time.time >= co.resumeAt)
                    co.Step();
            foreach (var inv in invokes.ToList())
            {
                if (inv.owner.destroyed || Time.time < inv.next) continue;
                inv.next += inv.rate;
                inv.method.Invoke(inv.owner, null);
            }
            foreach (var co in coroutines.ToList())
                if (!co.done && co.endOfFrame) co.Step();
            coroutines.RemoveAll(co => co.done);

            foreach (var d in delayedDestroys.ToList())
                if (Time.time >= d.Key) { delayedDestroys.Remove(d); DestroyNow(d.Value); }
            Time.time += Time.deltaTime;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            Method(mb.GetType(), message)?.Invoke(mb, null);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        // Awake and OnEnable, or OnDisable, for the object and its children, parents first.
        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (go.activeSelf == false && nowActive) return;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive) Wake(mb);
                else
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, nowActive);
        }

        /// <summary>
        /// Neither branch sends OnDestroy, which Unity sends to a destroyed MonoBehaviour.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) HierarchyChanged(go, false);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled)
                {
                    Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // Scene loading gives public fields of [Serializable] class types an instance.
        internal static void SetSerializableDefaults(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false)
                    && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string)
                    && !f.FieldType.IsArray && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }
    }
}
