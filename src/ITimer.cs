/// <summary>
/// Owner of an AppTimer watch, called back every frame while the watch counts.
/// </summary>
public interface ITimer
{
    IAppWatch Watch { get; set; }
    void OnTimer(float current, float elapsed);
}
