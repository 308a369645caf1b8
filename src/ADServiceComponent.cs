/// <summary>
/// Result codes for a rewarded video: unknown, load failure, sold out, played to the end.
/// </summary>
public static class ADServiceComponent
{
    public enum eRewardVideoResult
    {
        UNKNOWN,
        FAIL_LOAD,
        SOLD_OUT,
        PLAY_COMPLETE,
    }
}
