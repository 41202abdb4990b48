// Stand-in for the Unity engine: UnityEvent and the UnityAction delegates. Listeners added at run
// time are not part of a copy made by Instantiate, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Only listeners added in code are kept and invoked here; Unity also invokes persistent
        /// listeners that are set in the Inspector and serialized with the event.
        /// </summary>
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        List<UnityAction> Listeners { get { return listeners ?? (listeners = new List<UnityAction>()); } }

        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public void RemoveAllListeners() { Listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in Listeners.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        List<UnityAction<T0>> Listeners { get { return listeners ?? (listeners = new List<UnityAction<T0>>()); } }

        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }
        public void RemoveAllListeners() { Listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Listeners.ToArray()) call(arg0); }
    }
}
