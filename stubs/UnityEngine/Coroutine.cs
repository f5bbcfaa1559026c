// Stand-in for Unity's Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame
// (UnityEngine), written for this project's scripts. A coroutine runs to its first yield when
// started; World resumes it: after a null (or any other value) in the next frame after Update,
// after WaitForSeconds once that much game time passed, after WaitForEndOfFrame at the frame's end,
// after a yielded Coroutine or IEnumerator once that one is finished.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;

        private int resumeFrame;
        private double resumeTime;
        private bool atEndOfFrame;
        private Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        /// <summary>Whether it is due in the frame's coroutine step (false) or end-of-frame step (true).</summary>
        internal bool IsDue(bool endOfFrame)
        {
            return !done && atEndOfFrame == endOfFrame && World.frame >= resumeFrame
                && World.now >= resumeTime - 1e-6 && (waitingFor == null || waitingFor.done);
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            object yielded = routine.Current;
            resumeFrame = World.frame + 1;
            resumeTime = 0;
            atEndOfFrame = false;
            waitingFor = null;
            if (yielded is WaitForEndOfFrame)
            {
                atEndOfFrame = true;
                resumeFrame = World.inFrame && !World.atEndOfFrame ? World.frame : World.frame + 1;
            }
            else if (yielded is WaitForSeconds wait)
            {
                resumeTime = World.now + wait.seconds;
            }
            else if (yielded is Coroutine other)
            {
                waitingFor = other;
            }
            else if (yielded is IEnumerator nested)
            {
                waitingFor = owner.StartCoroutine(nested);
            }
        }
    }
}
