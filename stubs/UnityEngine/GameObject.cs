// Stand-in for the Unity engine: GameObject (components, active state, tag/layer, lookups by name and tag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_DontDestroy, m_IsAsset, m_PendingDestroy;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            Type t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform);
            Init(name, t);
            EngineLoop.Register(this);
            foreach (Type c in components) if (c != typeof(Transform) && c != typeof(RectTransform)) AddComponent(c);
        }
        internal GameObject(string name, Type transformType, bool asset) { Init(name, transformType); m_IsAsset = asset; }

        void Init(string name, Type transformType)
        {
            this.name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform => m_Transform;
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                Transform p = m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf || m_Destroyed) return;
            EngineLoop.ChangeActivation(this, () => m_ActiveSelf = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                var rt = new RectTransform();
                rt.TakeOver(m_Transform);
                m_Components[0] = rt;
                m_Transform = rt;
                return rt;
            }
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                var rc = (RequireComponent)a;
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            }
            Component c = AddRaw(type);
            Cloner.InitSerializedDefaults(c);
            EngineLoop.Refresh(this);
            return c;
        }
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in m_Components) if (!c.m_Destroyed && c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in m_Components) if (!c.m_Destroyed && c is T t) l.Add(t); return l.ToArray(); }
        /// <summary>
        /// Walks up the parents without checking whether they are active, unlike Unity, whose
        /// GetComponentInParent by default skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent) { T c = t.m_GameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        /// <summary>Active objects only; "a/b" walks from a root named a.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
        /// <summary>
        /// Any tag string is accepted, and a tag that no object uses gives an empty array, unlike
        /// Unity, which throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (GameObject go in EngineLoop.LiveObjects()) if (go.activeInHierarchy && go.m_Tag == tag) l.Add(go);
            return l.ToArray();
        }
    }
}
