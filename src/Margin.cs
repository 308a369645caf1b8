/// <summary>
/// Left and right extra widths that RangeCreator adds to the ends of a range.
/// </summary>
public class Margin
{
    public float left;
    public float right;

    public Margin(float left, float right)
    {
        this.left = left;
        this.right = right;
    }
}
