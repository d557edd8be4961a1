// Stand-in for UnityEngine.Coroutine and WaitForSeconds (Unity engine): what a coroutine can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // What a coroutine waits for until keepWaiting is false (WWW, AsyncOperation).
    internal interface IEngineWait { bool keepWaiting { get; } }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal List<Coroutine> waiters;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) { this.owner = owner; this.routine = routine; this.methodName = methodName; }
    }
}
