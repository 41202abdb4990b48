// Stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, and the yield
// instructions coroutines wait on. The scheduling itself lives in EngineHost.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Forwards coroutines and Invoke calls to EngineHost and defines the yield instructions they
    /// wait on. A coroutine started by method name gets its enumerator from
    /// EngineHost.CallForResult and keeps that name, which StopCoroutine(string) later matches.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = EngineHost.CallForResult(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.Runs(routine)); }

        public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }

        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }

        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitUntil;
        public WaitForSecondsRealtime(float time) { waitUntil = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done = () => true;
        public bool isDone { get { return done(); } }
        /// <summary>
        /// progress here is only 0 or 1, unlike Unity, where it rises in steps and stops at 0.9
        /// while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly System.Collections.Generic.List<IEnumerator> stack = new System.Collections.Generic.List<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Add(routine);
        }

        internal bool Runs(IEnumerator routine) { return stack.Count > 0 && stack[0] == routine; }
    }
}
