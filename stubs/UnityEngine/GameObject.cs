// Stand-in for Unity's GameObject: components, activity, tags, layers, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        string m_name;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            m_name = name;
            isAsset = Engine.prefabDepth > 0;
            m_transform = new Transform();
            Attach(m_transform);
            if (!isAsset) Engine.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal override string GetName() { return m_name; }
        internal override void SetName(string value) { m_name = value; }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_go.m_active) return false;
                }
                return true;
            }
        }

        internal void Attach(Component c)
        {
            c.m_go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            Engine.ActivityChanged(this, was);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == m_transform.GetType()) return m_transform;
                Transform t = (Transform)Activator.CreateInstance(componentType, true);
                m_transform.ReplaceWith(t);
                return t;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type named by RequireComponent is checked and added. Unity's
                // RequireComponent can name up to three types and adds each one that is missing.
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
        public T[] GetComponents<T>() { return Collect<T>(false, false, false).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = Collect<T>(true, includeInactive, true);
            return list.Count > 0 ? list[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false).ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_go.activeInHierarchy) continue;
                foreach (Component c in t.m_go.components)
                {
                    if (!c.destroyed && c is T found) return found;
                }
            }
            return default(T);
        }

        List<T> Collect<T>(bool children, bool includeInactive, bool first)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in children ? Tree(includeInactive) : new[] { this })
            {
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && c is T found)
                    {
                        list.Add(found);
                        if (first) return list;
                    }
                }
            }
            return list;
        }

        // 深度优先: 自己, 然后子物体 (includeInactive 为 false 时跳过不活动的)
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in m_transform.children.ToArray())
            {
                foreach (GameObject go in c.m_go.Tree(includeInactive)) yield return go;
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed) Engine.Message(c, methodName, value);
            }
        }
        public static GameObject Find(string name) { return Engine.Find(name); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, and an empty array in
            // FindGameObjectsWithTag, unlike Unity, which throws a UnityException for an undefined
            // tag.
            foreach (GameObject go in Engine.Live())
            {
                if (go.tag == tag) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.Live())
            {
                if (go.tag == tag) list.Add(go);
            }
            return list.ToArray();
        }
    }
}
