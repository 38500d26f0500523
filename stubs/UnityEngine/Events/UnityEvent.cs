// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events hold a listener list and call a copy of it in the order added.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners stand for the Inspector's persistent calls too: Instantiate copies them, and a listener whose
    // target is an object inside the copied tree is pointed at that object's copy.
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        internal List<Delegate> listeners = new List<Delegate>();

        internal void CopyListenersFrom(UnityEventBase source, Dictionary<Object, Object> map)
        {
            listeners = new List<Delegate>();
            foreach (Delegate d in source.listeners)
            {
                Object target = d.Target as Object;
                Object mapped;
                if (!ReferenceEquals(target, null) && map.TryGetValue(target, out mapped))
                {
                    listeners.Add(Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
                }
                else
                {
                    listeners.Add(d);
                }
            }
        }

        protected void Add(Delegate d)
        {
            if (d != null)
            {
                listeners.Add(d);
            }
        }

        protected Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }

        /// <summary>
        /// Clears every listener, including those standing for Inspector calls, unlike Unity, where
        /// persistent calls survive RemoveAllListeners.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
