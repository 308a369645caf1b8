/// <summary>
/// Holds a maximum lobby space count and the cost attached to it.
/// </summary>
public class LobbySpaceDB
{
    public int      MaxCount;   
    public int      Cost;       
}
