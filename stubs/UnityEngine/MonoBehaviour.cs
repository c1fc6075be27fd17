// Stand-in for Unity's MonoBehaviour with its Invoke and coroutines, and the yield instructions.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unity's MonoBehaviour has many more members; this stub keeps only print, Invoke,
    /// CancelInvoke and the coroutine calls, and hands each to Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            if (Engine.FindMethod(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.AddInvocation(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvocations(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c.routine, routine));
        }

        // Stops the coroutines started by this name.
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.methodName == methodName);
        }

    }

    /// <summary>
    /// Unlike Unity's WaitForSeconds, which derives from YieldInstruction, this one has no base
    /// class; it keeps only the delay.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
        internal WWW waitingForWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready => !done
            && Engine.frameCount >= resumeFrame
            && Engine.time >= resumeTime
            && (waitingForWww is null || waitingForWww.isDone);
    }
}
