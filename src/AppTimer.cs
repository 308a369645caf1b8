/*
 * Counts time for every registered stopwatch from one MonoBehaviour, using unscaled frame time so
 * that changing the game's time scale does not affect the counts. CreateStopWatch gives an ITimer
 * owner a new watch and registers it with the App's AppTimer. Each Update first drops watches that
 * were expired or whose Unity owner was destroyed. It then adds the frame delta to each counting
 * watch and calls the owner's OnTimer with this component's running total and that watch's elapsed
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppTimer : MonoBehaviour
{
    // A watch stays Running (alive) from CreateStopWatch until Expire; it counts only between Start and Reset.
    class StopWatch : IAppWatch
    {
        public ITimer Owner;
        public float Elapsed;
        public bool IsCounting;

        public eClockState state { get; private set; }

        public StopWatch(ITimer owner)
        {
            this.Owner = owner;
            this.state = eClockState.Running;
        }
        public void Start()
        {
            // An expired watch is Stopped, so Start has no effect on it.
            if (this.state == eClockState.Running) this.IsCounting = true;
        }
        public void Reset()
        {
            this.IsCounting = false;
            this.Elapsed = 0f;
        }
        public void Expire()
        {
            this.IsCounting = false;
            this.state = eClockState.Stopped;
        }
    }

    List<StopWatch> watches = new List<StopWatch>();
    /// <summary>
    /// Unscaled seconds summed over every Update; it is passed to OnTimer as the current time.
    /// </summary>
    float current;

    public static void CreateStopWatch(ITimer owner)
    {
        StopWatch watch = new StopWatch(owner);
        owner.Watch = watch;
        // Registers on App.Instance.AppTimer, so that instance must exist before any owner calls
        // this.
        App.Instance.AppTimer.watches.Add(watch);
    }

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        this.current += delta;
        // The cast to UnityEngine.Object uses Unity's equality, which reports a destroyed owner as
        // null; removing such watches first keeps OnTimer from reaching them.
        this.watches.RemoveAll(w => w.state == eClockState.Stopped || (w.Owner is Object && (Object)w.Owner == null));

        int count = this.watches.Count;
        for (int i = 0; i < count; i++)
        {
            StopWatch watch = this.watches[i];
            if (watch.IsCounting == false) continue;

            watch.Elapsed += delta;
            watch.Owner.OnTimer(this.current, watch.Elapsed);
        }
    }
}
