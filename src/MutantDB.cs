/// <summary>
/// Holds a single integer cost value.
/// </summary>
public class MutantDB
{
    public int      Cost;
}
