/// <summary>
/// A Beast subclass whose only member is an empty public constructor.
/// </summary>
public class BeastSuper : Beast
{
    public BeastSuper()
    {
    }
}
