/// <summary>
/// Timer update callback taking the current time and elapsed seconds.
/// </summary>
public delegate void TimerEventHandler(float current, float elapsed);
