/// <summary>
/// Tab index constant; Home is tab 0.
/// </summary>
public static class TabMenuRitual
{
    public const int Home = 0;
}
