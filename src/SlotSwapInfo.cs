/// <summary>
/// Holds the two slot ids of a swap.
/// </summary>
public class SlotSwapInfo
{
    public int SlotID_A;
    public int SlotID_B;
}
