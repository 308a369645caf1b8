/// <summary>
/// Carries the slot id of an eject.
/// </summary>
public class SlotEjectInfo
{
    public int SlotID;
}
