// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, stepped by the player loop; waiting on it waits until it ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> s_running = new List<Coroutine>();

        readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_waitingFor;
        int m_waitFrame;
        float m_resumeTime;
        bool m_done;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal override bool keepWaiting
        {
            get { return !m_done; }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            s_running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Stop()
        {
            m_done = true;
            s_running.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner))
                    c.Stop();
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_running.ToArray())
                c.Stop();
        }

        // After Update: resumes the coroutines waiting for a later frame, for their seconds, or for an instruction.
        internal static void RunFrame()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c.m_done || c.m_waitingFor is WaitForEndOfFrame || c.m_waitFrame >= Time.frameCount)
                    continue;
                if (c.m_waitingFor is WaitForSeconds)
                {
                    if (Time.time < c.m_resumeTime)
                        continue;
                }
                else
                {
                    YieldInstruction instruction = c.m_waitingFor as YieldInstruction;
                    if (instruction != null && instruction.keepWaiting)
                        continue;
                }
                c.Step();
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (!c.m_done && c.m_waitingFor is WaitForEndOfFrame)
                    c.Step();
            }
        }

        void Step()
        {
            while (true)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (m_done)
                    return;
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_waitingFor = current;
                m_waitFrame = Time.frameCount;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                    m_resumeTime = Time.time + wait.m_seconds;
                return;
            }
        }
    }
}
