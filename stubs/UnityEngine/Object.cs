// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with the engine's rules for activation, messages,
// Instantiate and Destroy. EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        private string m_strName = string.Empty;

        public virtual string name { get { return m_strName; } set { m_strName = value; } }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static implicit operator bool(Object pObj) { return !ReferenceEquals(pObj, null) && !pObj.m_bDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = !a, bNullB = !b;
            if (bNullA || bNullB) return bNullA && bNullB;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object pOther) { return pOther is Object u ? this == u : (pOther is null && !this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        /// <summary>
        /// Only a GameObject can be cloned here, and passing a component fails the cast to
        /// GameObject with an InvalidCastException. Unity instead clones the component's GameObject
        /// and returns the matching component of the copy.
        /// </summary>
        public static Object Instantiate(Object original) { return EngineHost.Clone((GameObject)original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone((GameObject)original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)EngineHost.Clone((GameObject)(Object)original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)(Object)EngineHost.Clone((GameObject)(Object)original, position, rotation); }

        /// <summary>Destroys a GameObject at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            // Anything that is not a live GameObject, a component included, is left as it is.
            // Unity removes a component that is passed to Destroy.
            if (obj is GameObject go && go) EngineHost.s_listDestroy.Add(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.m_bKeep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_listComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bPrefab;
        internal bool m_bKeep;
        /// <summary>
        /// The tag is a plain field in this stub, so any string is accepted. Unity throws when a
        /// tag that is not defined is assigned.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.m_gameObject = this;
            m_listComponents.Add(transform);
            EngineHost.s_listRoots.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy { get { return m_bActiveSelf && (transform.m_parent is null || transform.m_parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            bool bWas = activeInHierarchy;
            m_bActiveSelf = value;
            if (bWas && !activeInHierarchy) EngineHost.Deactivate(this);
            else if (!bWas && activeInHierarchy) EngineHost.Activate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_listComponents)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        /// <summary>Depth first from this object; without includeInactive only active objects count, as in Unity.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in transform.m_listChildren)
            {
                t = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            // Every object up to the root is searched, inactive ones included. Without
            // includeInactive, Unity's GetComponentInParent only returns components on active
            // GameObjects.
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            m_listComponents.Add(c);
            if (c is MonoBehaviour mb && EngineHost.IsLive(this) && activeInHierarchy) EngineHost.Wake(mb);
            return c;
        }

        /// <summary>Finds an active object of the scene (kept objects included) by name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.AllLive(false))
                if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        private bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (!(this is MonoBehaviour mb) || !EngineHost.IsLive(gameObject) || !gameObject.activeInHierarchy) return;
                if (value) EngineHost.Wake(mb);
                else if (mb.m_bOnEnabled)
                {
                    mb.m_bOnEnabled = false;
                    EngineHost.Send(mb, "OnDisable");
                }
            }
        }

        internal void SetEnabledQuiet(bool value) { m_bEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwake, m_bStarted, m_bOnEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.s_listInvokes.RemoveAll(i => i.m_Owner == this); }
        public void CancelInvoke(string methodName) { EngineHost.s_listInvokes.RemoveAll(i => i.m_Owner == this && i.m_strMethod == methodName); }
        public bool IsInvoking() { return EngineHost.s_listInvokes.Exists(i => i.m_Owner == this); }
        public bool IsInvoking(string methodName) { return EngineHost.s_listInvokes.Exists(i => i.m_Owner == this && i.m_strMethod == methodName); }
    }

    /// <summary>
    /// Plain 2D: a child's world position is its parent's plus its local position; the parent's
    /// rotation and scale do not carry.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_listChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform root { get { return m_parent is null ? this : m_parent.root; } }
        public int childCount { get { return m_listChildren.Count; } }

        public Vector3 position
        {
            get { return m_parent is null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent is null ? value : value - m_parent.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_listChildren.Count) throw new UnityException("Transform child out of bounds");
            return m_listChildren[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 vWorld = position;
            if (m_parent is null) EngineHost.s_listRoots.Remove(gameObject);
            else m_parent.m_listChildren.Remove(this);
            m_parent = p;
            if (p is null) EngineHost.s_listRoots.Add(gameObject);
            else p.m_listChildren.Add(this);
            if (worldPositionStays) position = vWorld;
        }

        private List<Transform> Siblings { get { return m_parent is null ? null : m_parent.m_listChildren; } }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings;
            // A root object keeps its place in this stub. Unity also reorders root objects within
            // the scene hierarchy.
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public sealed class Coroutine { }

    /// <summary>A private field that Instantiate copies like a public one.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
