// Stand-in for Unity's UnityEngine.Object: names, Unity null semantics, Destroy, Instantiate, Find*, DontDestroyOnLoad.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        /// <summary>
        /// IDs count up from 1 here; Unity gives objects made at runtime negative IDs.
        /// </summary>
        int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public int GetInstanceID() { return instanceId; }

        internal Object Clone()
        {
            Object o = (Object)MemberwiseClone();
            o.instanceId = ++nextId;
            return o;
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, -1); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

        public static Object Instantiate(Object original) { return Engine.Copy(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Copy(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, null, true, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.FindAll(typeof(T))) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }
}
