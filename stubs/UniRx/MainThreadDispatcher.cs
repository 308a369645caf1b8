// Stand-in for UniRx's MainThreadDispatcher (hidden): a MonoBehaviour on its own GameObject that runs UniRx's coroutines and per-frame work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.StandIn;

namespace UniRx
{
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher instance;
        readonly List<MicroRun> runs = new List<MicroRun>();

        // Made again when destroyed (after the engine is reset); kept out of every scene so no unload destroys it.
        internal static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("MainThreadDispatcher");
                    Engine.MoveToScene(go, 0);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }

        // The routine steps once per frame from the next frame on; disposing the result stops it.
        internal static IDisposable StartMicro(IEnumerator routine)
        {
            MicroRun run = new MicroRun(routine, Time.frameCount);
            Instance.runs.Add(run);
            return run;
        }

        internal static IDisposable After(TimeSpan dueTime, Action action)
        {
            return StartMicro(Wait(dueTime.TotalSeconds, action));
        }

        static IEnumerator Wait(double seconds, Action action)
        {
            double elapsed = 0.0;
            while (true)
            {
                elapsed += Time.deltaTime;
                if (elapsed >= seconds)
                {
                    action();
                    yield break;
                }
                yield return null;
            }
        }

        void Update()
        {
            int frame = Time.frameCount;
            ExceptionDispatchInfo error = null;
            for (int i = 0; i < runs.Count; i++)
            {
                MicroRun run = runs[i];
                if (run.Disposed || run.StartFrame == frame)
                {
                    continue;
                }
                try
                {
                    if (!run.Routine.MoveNext())
                    {
                        run.Dispose();
                    }
                }
                catch (Exception e)
                {
                    run.Dispose();
                    if (error == null)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    else
                    {
                        Debug.LogError(e);
                    }
                }
            }
            runs.RemoveAll(r => r.Disposed);
            if (error != null)
            {
                // In this stub the first failure is thrown again from Update and any later ones go
                // to Debug.LogError. UniRx instead hands each failure to its unhandled-exception
                // callback, which by default logs it with Debug.LogException.
                error.Throw();
            }
        }

        sealed class MicroRun : IDisposable
        {
            internal readonly IEnumerator Routine;
            internal readonly int StartFrame;
            internal bool Disposed;

            internal MicroRun(IEnumerator routine, int startFrame)
            {
                Routine = routine;
                StartFrame = startFrame;
            }

            public void Dispose()
            {
                Disposed = true;
            }
        }
    }
}
