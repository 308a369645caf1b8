/// <summary>
/// Base for ad formats, sharing a protected load result that starts at UNKNOWN, the enum's zero
/// value.
/// </summary>
public class ADServiceFormat
{
    protected ADServiceFormat.LoadResult result;

    public ADServiceFormat()
    {
    }

    public bool Initialized { get; private set; }

    protected ADService ADs
    {
        get
        {
            return App.Instance.ADs;
        }
    }

    protected enum LoadResult
    {
        UNKNOWN,
        LOADED,
        FAIL
    }
}
