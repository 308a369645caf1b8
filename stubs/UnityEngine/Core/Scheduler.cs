// Stand-in helper (not Unity API): runs coroutines and Invoke calls on the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Scheduler
    {
        private sealed class InvokeCall
        {
            internal MonoBehaviour Owner;
            internal string Name;
            internal float At;
        }

        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();

        internal static void Reset()
        {
            s_Coroutines.Clear();
            s_Invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner == (object)owner && c.m_Routine == routine)
                {
                    Stop(c);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner == (object)owner)
                {
                    Stop(c);
                }
            }
        }

        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0)
                {
                    Stop(c);
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = y;
                c.m_ReadyFrame = Time.frameCount + 1;
                var seconds = y as WaitForSeconds;
                if (seconds != null)
                {
                    c.m_WaitUntil = Time.time + seconds.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.m_ReadyFrame = Engine.InFrame ? Time.frameCount : Time.frameCount + 1;
                }
                return;
            }
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.m_Done || Time.frameCount < c.m_ReadyFrame || (c.m_Wait is WaitForEndOfFrame) != endOfFrame)
            {
                return false;
            }
            if (c.m_Wait is WaitForSeconds)
            {
                return Time.time >= c.m_WaitUntil;
            }
            var other = c.m_Wait as Coroutine;
            if (other != null)
            {
                return other.m_Done;
            }
            var op = c.m_Wait as AsyncOperation;
            return op == null || op.isDone;
        }

        // Resumes every coroutine whose wait is over (endOfFrame: those waiting for WaitForEndOfFrame).
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (Ready(c, endOfFrame))
                {
                    Step(c);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time)
        {
            s_Invokes.Add(new InvokeCall { Owner = owner, Name = name, At = Time.time + time });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name = null)
        {
            s_Invokes.RemoveAll(i => i.Owner == (object)owner && (name == null || i.Name == name));
        }

        internal static void RunInvokes()
        {
            foreach (InvokeCall call in s_Invokes.ToArray())
            {
                if (call.At > Time.time || !s_Invokes.Contains(call))
                {
                    continue;
                }
                s_Invokes.Remove(call);
                if (call.Owner != null && call.Owner.gameObject.activeInHierarchy)
                {
                    Messages.Call(call.Owner, call.Name);
                }
            }
        }
    }
}
