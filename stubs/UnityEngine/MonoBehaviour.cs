// Stand-in of Unity's MonoBehaviour and its coroutines (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame), Invoke, print.
using System.Collections;
using UnityHost;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal int addedFrame;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine up to its first yield now; it is resumed by Engine.Step.
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.Call(this, methodName, value) as IEnumerator;
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName, null); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, null, routine); }
        public void StopAllCoroutines() { Engine.StopRoutines(this, null, null); }

        // Calls the method (private ones too) after `time` seconds of game time.
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Later { mb = this, name = methodName, due = Engine.time + time }); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done, late;
        internal object wait;
        internal int frame;
        internal double until;
    }
}
