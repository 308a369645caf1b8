/// <summary>
/// Pairs a slot id with the beast data entering that slot.
/// </summary>
public class SlotEntryInfo
{
    public int SlotID;
    public BeastData EntryBeastData;
}
