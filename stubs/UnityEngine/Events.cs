// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        internal void Add(Delegate d)
        {
            if (d != null) calls.Add(d);
        }

        internal void Remove(Delegate d) { calls.RemoveAll(c => c.Equals(d)); }

        // Instantiate 用: 复制并重新绑定监听者
        internal UnityEventBase CloneWith(Func<Delegate, Delegate> rebind)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<Delegate>();
            // Every delegate added through AddListener is copied through rebind. In Unity such
            // runtime listeners are not serialized, so an instantiated copy there carries none of
            // them.
            foreach (Delegate d in calls) copy.calls.Add(rebind(d));
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke()
        {
            foreach (Delegate d in calls.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
