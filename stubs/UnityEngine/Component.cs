// Stand-in for Unity's Component, Behaviour and MonoBehaviour (Invoke, coroutines, print).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;
        internal bool awoken;
        internal bool onEnableCalled;
        internal bool started;
        internal Engine.Msg[] life;

        internal override string GetName() { return m_go != null ? m_go.name : ""; }
        internal override void SetName(string value) { if (m_go != null) m_go.name = value; }

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.m_transform; } }
        public string tag
        {
            get { return m_go.tag; }
            set { m_go.tag = value; }
        }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }

        // 生命周期里 "启用" 的含义: Behaviour 看 enabled, 其余组件总是启用
        internal virtual bool IsEnabled { get { return true; } }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy && !destroyed; } }

        internal override bool IsEnabled { get { return m_enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
    }
}
