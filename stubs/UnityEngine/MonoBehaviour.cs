// Stand-in for the Unity engine: MonoBehaviour, coroutines and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var r = Engine.Invoke(this, m, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == (object)this && c.name == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == (object)this);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string name;
        internal object wait;
        internal int frame;
        internal long stamp;
        internal double until;
        internal bool done;
        internal Coroutine waiter;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float prog;
        internal int level;
        internal bool additive;
        public bool isDone => done;
        public float progress => prog;
        public bool allowSceneActivation { get; set; } = true;
    }
}
