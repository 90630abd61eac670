// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and print; the lifecycle messages are
// called by the frame loop (Host).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    /// <summary>
    /// Unity's CustomYieldInstruction is an abstract IEnumerator with a keepWaiting property; this
    /// stub is an empty subclass of YieldInstruction.
    /// </summary>
    public class CustomYieldInstruction : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal System.Func<bool> waiting;
        internal int steppedFrame = -1;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, wasEnabled;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<(string method, float at)> invokes = new List<(string, float)>();

        internal override void ResetRuntime()
        {
            awoken = started = wasEnabled = false;
            coroutines = new List<Coroutine>();
            invokes = new List<(string, float)>();
        }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            coroutines.Add(c);
            Host.Step(c);
            return c;
        }
        public Coroutine StartCoroutine(string method)
        {
            Coroutine c = StartCoroutine((IEnumerator)Host.Invoke(this, method, null));
            c.method = method;
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c != null && coroutines.Remove(c)) c.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.routine == routine) StopCoroutine(c);
        }
        /// <summary>Stops the coroutines started by this method's name.</summary>
        public void StopCoroutine(string method)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.method == method) StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public void Invoke(string method, float time) => invokes.Add((method, Time.time + time));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string method) => invokes.RemoveAll(i => i.method == method);
    }
}
