/// <summary>
/// Stopwatch handle that an ITimer owner uses to start, reset or expire counting.
/// </summary>
public interface IAppWatch
{
    eClockState state { get; }
    void Start();
    void Reset();
    void Expire();
}
