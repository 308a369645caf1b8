/// <summary>
/// Repaints the cooking button whenever an item is placed in this slot or cleared from it.
/// </summary>
public class UIEquipMicrowaveSlot : UIEquipSlot
{
	public override void SetPlaceEquip(EquipData item)
	{
		base.SetPlaceEquip(item);
		EquipMaster.MicrowaveButton.ReloadInfo();
	}

	public override void SetClearEquip()
	{
		base.SetClearEquip();
		EquipMaster.MicrowaveButton.ReloadInfo();
	}
}
