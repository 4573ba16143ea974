// Stand-in for the Unity engine's core (UnityEngine): objects, the scene and its frame loop, messages,
// coroutines, transforms, time, input, screen, prefs, resources and the log. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;
        public HideFlags hideFlags;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            // In this stub, once the first frame has run, the copy's Awake and OnEnable have
            // already been sent before this position and rotation are applied, so those messages
            // see the builder's placement; Unity applies the given position and rotation before
            // Awake.
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Find<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Find<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal readonly bool isAsset;
        readonly Transform m_Transform;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.buildingAsset > 0;
            m_Transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            this.components.Add(m_Transform);
            Engine.Register(this);
            foreach (Type t in components)
            {
                if (t != typeof(Transform) && t != typeof(RectTransform))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (before != activeInHierarchy)
            {
                Engine.ActivationChanged(this, !before);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Only the first type named by each RequireComponent attribute is added here; Unity
            // adds every type the attribute lists.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.m_Destroyed || !(includeInactive || go.activeInHierarchy))
            {
                return;
            }
            found.AddRange(go.components.Where(c => !c.m_Destroyed).OfType<T>());
            foreach (Transform child in go.transform.children.ToList())
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>The first active scene object with that name.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole in this stub; Unity also reads a name containing '/' as a
            // path down the hierarchy.
            return Engine.objects.FirstOrDefault(o => !o.m_Destroyed && o.activeInHierarchy && o.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        // Engine state: woken (Awake ran), waiting to wake, started.
        internal bool awoken, pendingWake, started;
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (awoken && !m_Destroyed && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits while keepWaiting is true, checked once a frame from the next one on.</summary>
    public abstract class CustomYieldInstruction
    {
        /// <summary>
        /// Unity's CustomYieldInstruction implements IEnumerator and is resumed through MoveNext;
        /// this one is not an IEnumerator and is only polled through keepWaiting by the frame loop.
        /// </summary>
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame, yieldPhase;
        internal float yieldTime;
        internal bool done;

        internal void Stop()
        {
            done = true;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool before = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (before != gameObject.activeInHierarchy)
            {
                Engine.ActivationChanged(gameObject, !before);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsFirstSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
                m_Parent.children.Insert(0, this);
            }
        }

        public void SetAsLastSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
                m_Parent.children.Add(this);
            }
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z), Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
            }
            else
            {
                rotation = Quaternion.Euler(eulers) * rotation;
            }
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>A UI transform: anchoredPosition is the local position, rect comes from sizeDelta (no layout engine).</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); }
        }
    }

    /// <summary>
    /// (host) The scene and its frame loop. The start builds objects, registers prefabs and runs frames
    /// through it; the scripts reach it only through the engine's own API.
    /// </summary>
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public Object target;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<GameObject, Func<GameObject>> prefabs = new Dictionary<GameObject, Func<GameObject>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int buildingAsset, building;

        const int PhaseUpdate = 1, PhaseEndOfFrame = 2, PhaseIdle = 3;
        static int phase = PhaseIdle;

        /// <summary>True once the first frame has run; objects made before it wake then.</summary>
        public static bool Started { get; private set; }
        /// <summary>Exceptions thrown by scripts and logged, as the engine does, instead of stopping.</summary>
        public static int ExceptionCount { get; private set; }
        public static bool QuitRequested { get; set; }

        /// <summary>Registers a prefab: the builder makes its hierarchy, once now as the asset and again at each Instantiate.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> builder)
        {
            buildingAsset++;
            GameObject asset;
            try
            {
                asset = builder();
            }
            finally
            {
                buildingAsset--;
            }
            prefabs[asset] = builder;
            if (path != null)
            {
                Resources.Register(path, asset);
            }
            return asset;
        }

        /// <summary>Every root scene object, in the order made.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => !o.m_Destroyed && o.transform.parent == null).ToList(); }
        }

        /// <summary>Clears the scene, the prefabs, the prefs cache and the clock, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Concat(prefabs.Keys).ToList())
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            pending.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            prefabs.Clear();
            Resources.Clear();
            Shader.Clear();
            PlayerPrefs.Unload();
            Input.Clear();
            Started = false;
            QuitRequested = false;
            ExceptionCount = 0;
            Time.time = 0;
            Time.frameCount = 0;
            phase = PhaseIdle;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                objects.Add(go);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset)
            {
                return;
            }
            if (!Started || building > 0)
            {
                c.pendingWake = true;
                pending.Add(c);
            }
            else if (c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        static void FlushPending()
        {
            while (pending.Count > 0)
            {
                List<Component> list = pending.ToList();
                pending.Clear();
                foreach (Component c in list)
                {
                    c.pendingWake = false;
                }
                foreach (Component c in list)
                {
                    if (!c.m_Destroyed && !c.awoken && c.gameObject.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        static void Wake(Component c)
        {
            c.awoken = true;
            if (c is Behaviour b)
            {
                Send(b, "Awake");
                if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnEnable");
                }
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset || go.m_Destroyed)
            {
                return;
            }
            if (!active)
            {
                StopCoroutines(c => c.owner.gameObject == go);
            }
            foreach (Component c in go.components.ToList())
            {
                if (c.m_Destroyed || go.activeInHierarchy != active)
                {
                    continue;
                }
                if (!c.awoken)
                {
                    if (active && !c.pendingWake)
                    {
                        Wake(c);
                    }
                }
                else if (c is Behaviour b && b.enabled)
                {
                    Send(b, active ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Func<GameObject> builder;
            // Only a registered prefab, or a component on one, can be cloned in this stub;
            // anything else throws ArgumentException, whereas Unity clones any object, scene
            // objects included. The copy comes from rerunning the prefab's builder, so changes
            // made to the asset after registration are not carried over, unlike Unity, which
            // copies the original's current state.
            if (source == null || !prefabs.TryGetValue(source.transform.root.gameObject, out builder))
            {
                throw new ArgumentException("Instantiate: " + original + " is not a registered prefab");
            }
            building++;
            GameObject copy;
            try
            {
                copy = builder();
            }
            finally
            {
                building--;
            }
            copy.name = source.name + "(Clone)";
            if (building == 0 && Started)
            {
                FlushPending();
            }
            if (original is GameObject)
            {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>Active scene objects of a type, the newest first.</summary>
        internal static IEnumerable<T> Find<T>() where T : Object
        {
            foreach (GameObject go in Enumerable.Reverse(objects.ToList()))
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T t)
                {
                    yield return t;
                }
                foreach (Component c in go.components.ToList())
                {
                    if (!c.m_Destroyed && c is T tc)
                    {
                        yield return tc;
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add(new Pending { target = obj, due = Time.time + delay });
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                StopCoroutines(c => c.owner.gameObject == go);
                foreach (Component c in go.components.ToList())
                {
                    DestroyComponent(c);
                }
                go.m_Destroyed = true;
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.children.Remove(go.transform);
                }
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(co => co.owner == mb);
            }
            if (c.awoken && c is Behaviour b)
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnDisable");
                }
                Send(b, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        static MethodInfo Message(Type type, string name)
        {
            MethodInfo m;
            if (!messages.TryGetValue((type, name), out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a message by name; an IEnumerator result runs as a coroutine; a thrown exception is logged.</summary>
        internal static void Send(Component target, string name)
        {
            MethodInfo m = Message(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            ExceptionCount++;
            Debug.LogException(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(which).ToList())
            {
                co.Stop();
                coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    moved = false;
                    co.stack.Clear();
                }
                if (co.done)
                {
                    break;
                }
                if (!moved)
                {
                    if (co.stack.Count > 0)
                    {
                        co.stack.Pop();
                    }
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                co.yieldFrame = Time.frameCount;
                co.yieldPhase = phase;
                co.yieldTime = Time.time;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Due(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame)
            {
                return endOfFrame && (Time.frameCount > co.yieldFrame || co.yieldPhase < PhaseEndOfFrame);
            }
            if (endOfFrame || Time.frameCount <= co.yieldFrame)
            {
                return false;
            }
            if (co.wait is WaitForSeconds w)
            {
                return Time.time >= co.yieldTime + w.seconds;
            }
            if (co.wait is Coroutine other)
            {
                return other.done;
            }
            if (co.wait is CustomYieldInstruction custom)
            {
                return !custom.keepWaiting;
            }
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && Due(co, endOfFrame))
                {
                    Step(co);
                }
            }
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c is Behaviour b && b.awoken && !b.m_Destroyed && b.enabled && go.activeInHierarchy)
                    {
                        yield return b;
                    }
                }
            }
        }

        /// <summary>Runs one frame: Start, Update, coroutines and Invokes, tweens, LateUpdate, end-of-frame coroutines, destroys.</summary>
        public static void RunFrame()
        {
            if (!Started)
            {
                Started = true;
                FlushPending();
            }
            Time.frameCount++;
            Time.time += Time.deltaTime;
            phase = PhaseUpdate;
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            RunCoroutines(false);
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (p.owner)
                {
                    Send(p.owner, p.method);
                }
            }
            try
            {
                DG.Tweening.TweenRunner.Step(Time.deltaTime);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Send(b, "LateUpdate");
                }
            }
            phase = PhaseEndOfFrame;
            RunCoroutines(true);
            foreach (Pending p in destroys.Where(p => p.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(p);
                DestroyNow(p.target);
            }
            Input.EndFrame();
            phase = PhaseIdle;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame advances time by this fixed step and there is no time scale; Unity measures
        /// deltaTime from the real length of each frame.
        /// </summary>
        public static float deltaTime = 1f / 60f;
        public static float unscaledDeltaTime = 1f / 60f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode
    {
        /// <summary>
        /// These members take consecutive values from zero, unlike Unity, where KeyCode values
        /// follow character codes, so casting between ints and keys gives different results here.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouse = new bool[3];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return mouse[button]; }

        /// <summary>(host) A key goes down or up; GetKeyDown / GetKeyUp hold for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed && held.Remove(key))
            {
                up.Add(key);
            }
        }

        /// <summary>(host) A mouse button (0: the touch) is held or released.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            mouse[button] = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            Array.Clear(mouse, 0, mouse.Length);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes that nothing updates; Unity reports the size of the actual window or
        /// display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static void Quit()
        {
            // Here quitting only sets a flag, and frames keep running until the host checks it; in
            // a player build Unity shuts the application down.
            Debug.Log("[application] quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
        /// <summary>
        /// Does nothing in this stub; Unity draws the line in the Scene view in the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Kept in a JSON file: the setting PLAYERPREFS names it, else playerprefs.json in the working directory.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json"; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // The whole file is rewritten on every Set; Unity keeps changes in memory and writes
            // them to disk on PlayerPrefs.Save or when the application quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        internal static void Unload()
        {
            values = null;
        }
    }

    /// <summary>
    /// What the start registers under a path; a Sprite, Texture or AudioClip with nothing registered is a
    /// blank placeholder named after the path's last part, the same object for the same path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        static string Normal(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>(host) Registers an asset under a path.</summary>
        public static void Register(string path, Object asset)
        {
            registered[Normal(path)] = asset;
        }

        internal static void Clear()
        {
            registered.Clear();
            placeholders.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            Object found;
            if (registered.TryGetValue(Normal(path), out found) && type.IsInstanceOfType(found))
            {
                return found;
            }
            // For these four types a missing path gives a placeholder in this stub; Unity's
            // Resources.Load returns null when nothing is found at the path.
            if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(AudioClip))
            {
                if (!placeholders.TryGetValue((Normal(path), type), out found))
                {
                    found = (Object)Activator.CreateInstance(type, true);
                    found.name = Normal(path).Split('/').Last();
                    placeholders[(Normal(path), type)] = found;
                }
                return found;
            }
            return null;
        }
    }
}
