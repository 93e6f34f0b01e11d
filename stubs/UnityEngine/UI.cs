// Stand-in for the Unity engine's UI and events (not Unity's code): Button, Text, Image, ScrollRect,
// GridLayoutGroup, and UnityEvent with the listeners that the inspector would store.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_listRuntime = new List<UnityAction>();
        private readonly List<KeyValuePair<Object, string>> m_listPersistent = new List<KeyValuePair<Object, string>>();

        public void AddListener(UnityAction call) { m_listRuntime.Add(call); }

        /// <summary>
        /// Stand-in for a listener wired in the inspector: a public method by name on a component.
        /// Unlike AddListener, it is copied by Instantiate and points at the copy's component.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName) { m_listPersistent.Add(new KeyValuePair<Object, string>(target, methodName)); }

        public void Invoke()
        {
            foreach (KeyValuePair<Object, string> p in m_listPersistent.ToArray())
            {
                if (!p.Key) continue;
                try { p.Key.GetType().GetMethod(p.Value, Type.EmptyTypes).Invoke(p.Key, null); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
            foreach (UnityAction a in m_listRuntime.ToArray()) a();
        }

        internal UnityEvent CopyPersistent(Func<Object, Object> remap)
        {
            UnityEvent n = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (KeyValuePair<Object, string> p in m_listPersistent) n.m_listPersistent.Add(new KeyValuePair<Object, string>(remap(p.Key), p.Value));
            return n;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] private float m_FillAmount = 1f;

        /// <summary>Kept between 0 and 1, as in Unity.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
    }
}
