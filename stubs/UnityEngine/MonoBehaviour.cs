/*
 * Stand-in for Unity's MonoBehaviour and coroutines (UnityEngine.MonoBehaviour, Coroutine,
 * WaitForSeconds, WaitForEndOfFrame): a coroutine started by name or by IEnumerator runs to its
 * first yield at once; yield null waits a frame, WaitForSeconds waits scaled seconds and
 * WaitForEndOfFrame the end of the frame. StopCoroutine by name stops those started by that name, by
 * handle the one it names.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetClone()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);

        private Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            var method = Engine.FindMethod(GetType(), methodName, hasValue);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            return Run(routine, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        private Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines)
                if (c.methodName == methodName) c.finished = true;
            coroutines.RemoveAll(c => c.finished);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.finished = true;
            coroutines.Remove(routine);
        }

        internal void StopAll()
        {
            foreach (var c in coroutines) c.finished = true;
            coroutines.Clear();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool finished;
        internal object waitFor;
        internal double resumeAt;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || finished)
            {
                finished = true;
                owner.coroutines.Remove(this);
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds w) resumeAt = Time.timeAsDouble + w.seconds;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
