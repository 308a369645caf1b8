/*
 * Equipment slot that shows its unlock stage while locked and remembers the placed item's role
 * colour, which RoleEmphasis uses to tint and play the slot's particle effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEquipSetSlot : UIEquipSlot
{
	public Color RoleColor
	{
		get;
		set;
	}

	public override void SetLockSlot()
	{
		base.SetLockSlot();
		int num = GameHost.GameDB.SetSlotUnlockStageDic[this.SlotID];
		this.UnlockLimitText.text = string.Format("{0}", num);
	}

	public override void SetUnlockSlot()
	{
		base.SetUnlockSlot();
	}

	public override void SetPlaceEquip(EquipData item)
	{
		base.SetPlaceEquip(item);
		this.RoleColor = GameHost.Bind.Lobby.RoleColorDic[item.Role];
	}

	public void RoleEmphasis()
	{
		// The main module is a struct, but Unity's module setters write through to the particle
		// system.
		ParticleSystem.MainModule main = this.ActiveFX.FX.main;
		main.startColor = this.RoleColor;
		this.ActiveFX.Play();
	}

	public override void SetClearEquip()
	{
		base.SetClearEquip();
	}

	public Text UnlockLimitText;

	public FXDeactiveSelf ActiveFX;
}
