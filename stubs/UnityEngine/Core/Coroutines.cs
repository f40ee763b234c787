// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction and the Wait* instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { NextFrame, Seconds, FixedUpdate, EndOfFrame, Coroutine, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal WaitKind m_Kind;
        internal int m_WaitFrame;
        internal long m_WaitSeq;
        internal float m_ResumeAt;
        internal Coroutine m_WaitCoroutine;
        internal AsyncOperation m_WaitAsync;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            if (m_Finished) return;
            m_Finished = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        // Runs the routine up to its next yield and records what it waits for.
        internal void Step()
        {
            while (!m_Finished)
            {
                var top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Finished) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                m_WaitFrame = Time.frameCount;
                m_WaitSeq = Engine.PhaseSeq;
                var ie = y as IEnumerator;
                if (ie != null) { m_Stack.Push(ie); continue; }
                if (y is WaitForSeconds)
                {
                    m_Kind = WaitKind.Seconds;
                    m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
                }
                else if (y is WaitForFixedUpdate) m_Kind = WaitKind.FixedUpdate;
                else if (y is WaitForEndOfFrame) m_Kind = WaitKind.EndOfFrame;
                else if (y is Coroutine)
                {
                    m_Kind = WaitKind.Coroutine;
                    m_WaitCoroutine = (Coroutine)y;
                }
                else if (y is AsyncOperation)
                {
                    m_Kind = WaitKind.Async;
                    m_WaitAsync = (AsyncOperation)y;
                }
                else m_Kind = WaitKind.NextFrame;
                return;
            }
        }

        // Whether the routine may go on in the given phase of this frame.
        internal bool Ready(WaitKind phase)
        {
            if (m_Finished) return false;
            switch (m_Kind)
            {
                case WaitKind.FixedUpdate:
                    return phase == WaitKind.FixedUpdate && m_WaitSeq < Engine.PhaseSeq;
                case WaitKind.EndOfFrame:
                    return phase == WaitKind.EndOfFrame && m_WaitSeq < Engine.PhaseSeq;
            }
            if (phase != WaitKind.NextFrame || m_WaitFrame >= Time.frameCount) return false;
            switch (m_Kind)
            {
                case WaitKind.Seconds: return Time.time >= m_ResumeAt;
                case WaitKind.Coroutine: return m_WaitCoroutine.m_Finished;
                case WaitKind.Async: return m_WaitAsync.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>
    /// Only isDone is given here, read by a coroutine waiting on the operation each frame; Unity's
    /// AsyncOperation also has progress, priority, allowSceneActivation and a completed event, none
    /// of which this stub has.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool m_IsDone;
        public bool isDone { get { return m_IsDone; } }
    }
}
