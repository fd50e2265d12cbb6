// Stand-in for Unity's serialization as used by Instantiate: copies component fields, redirecting references
// inside the copied tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Copier
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // 替身程序集 (UnityEngine, DOTween, CnControls) 的类: 复制所有字段 ([NonSerialized] 除外)
        internal static bool IsStandIn(Type t)
        {
            string n = t.Assembly.GetName().Name;
            return n == "UnityEngine" || n == "DOTween" || n == "CnControls";
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft)
            {
                Transform tt = (Transform)to;
                tt.m_localPosition = ft.m_localPosition;
                tt.m_localRotation = ft.m_localRotation;
                tt.m_localScale = ft.m_localScale;
            }
            else if (from is Behaviour fb)
            {
                ((Behaviour)to).m_enabled = fb.m_enabled;
            }
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Value(f.GetValue(from), map, 0));
            }
        }

        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (standIn || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, 0))
                    {
                        list.Add(f);
                    }
                }
            }
            fieldCache[type] = list;
            return list;
        }

        // Unity 能序列化的字段类型
        static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (depth == 0 && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), 1);
            if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0], 1);
            }
            if (t.IsValueType) return IsStandIn(t) || t.IsSerializable;
            if (t.IsArray || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsSerializable;
        }

        static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is UnityEventBase e) return e.CloneWith(d => Rebind(d, map));
            // Unity serializes no plain delegates; here a delegate whose target lies in the copied
            // tree is retargeted to its copy.
            if (v is Delegate del) return Rebind(del, map);
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(Value(x, map, depth + 1));
                return n;
            }
            if (v is IEnumerable)
            {
                try { return Activator.CreateInstance(t, v); }
                catch (Exception) { return v; }
            }
            // Past depth 8 the original object is shared; Unity copies such objects by value.
            if (!t.IsSerializable || depth > 8) return v;
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            foreach (FieldInfo f in Fields(t)) f.SetValue(copy, Value(f.GetValue(v), map, depth + 1));
            return copy;
        }

        static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
        {
            if (d == null) return null;
            Delegate[] list = d.GetInvocationList();
            if (list.Length > 1)
            {
                Delegate all = null;
                foreach (Delegate one in list) all = Delegate.Combine(all, Rebind(one, map));
                return all;
            }
            if (d.Target is Object target && map.TryGetValue(target, out Object mapped))
            {
                return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
            }
            return d;
        }
    }
}
