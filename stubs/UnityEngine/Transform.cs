// Stand-in for Unity's Transform and RectTransform: hierarchy, local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }
        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = Quaternion.Normalize(value); } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            for (Transform t = p; t != null; t = t.m_parent)
            {
                if (t == this) return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = m_go.activeInHierarchy;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != m_go.activeInHierarchy) Engine.ActivityChanged(m_go, was);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        /// <summary>
        /// A root transform always reports index 0 here and ignores SetSiblingIndex, whereas Unity
        /// orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            List<Transform> list = m_parent.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void Translate(Vector3 translation) { position += TransformDirection(translation); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // AddComponent<RectTransform>: 用 t 替换自己 (保留父子关系和位置)
        internal void ReplaceWith(Transform t)
        {
            t.m_localPosition = m_localPosition;
            t.m_localRotation = m_localRotation;
            t.m_localScale = m_localScale;
            t.m_parent = m_parent;
            t.children = children;
            foreach (Transform c in children) c.m_parent = t;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(this)] = t;
            GameObject go = m_go;
            t.m_go = go;
            go.components[go.components.IndexOf(this)] = t;
            go.m_transform = t;
            t.awoken = awoken;
            t.onEnableCalled = onEnableCalled;
            t.started = started;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Built only from sizeDelta and pivot. For a 100 by 100 size with a 0.5 pivot this gives
        /// (-50, -50, 100, 100). There are no anchors here, so stretched layouts that Unity sizes
        /// from anchors are not modelled.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}
