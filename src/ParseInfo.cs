/*
 * Maps each eTable value to a pair of strings. The static constructor fills the map once, before
 * ParseInfo is first used. The strings are stored exactly as written, and nothing here reads or
 * converts them.
 */
using System.Collections.Generic;

public static class ParseInfo
{
	/// <summary>
	/// The field is public and writable, so other code can replace the map or change its entries
	/// after it is built.
	/// </summary>
	public static Dictionary<eTable, string[]> AddressDic;


	static ParseInfo()
	{
		AddressDic = new Dictionary<eTable, string[]>();
		AddressDic.Add(eTable.Index, new string[]{"400", "1A42"});
		AddressDic.Add(eTable.Wreck, new string[] { "1A07", "2F1D" });
		AddressDic.Add(eTable.Beast, new string[] { "29EC", "2B38" });
		AddressDic.Add(eTable.Mutant, new string[] { "756", "A62" });
		AddressDic.Add(eTable.EquipItem, new string[] { "1ACC", "30F0" });
		AddressDic.Add(eTable.BattleFactor, new string[] { "4EE", "2AF5" });
		AddressDic.Add(eTable.CriChanceGold, new string[] { "1874", "2652" });
		AddressDic.Add(eTable.BattleFactorGem, new string[] { "15F6", "6C6" });
		AddressDic.Add(eTable.CriChanceGem, new string[] { "1885", "A72" });
		AddressDic.Add(eTable.CreatorFactor, new string[] { "2B0E", "1BB5" });
		AddressDic.Add(eTable.CreatorAuto, new string[] { "2525", "34B0" });
		AddressDic.Add(eTable.LobbySpace, new string[] { "2B1E", "2B5" });
		AddressDic.Add(eTable.CreatorUpgrade, new string[] { "10F1", "358" });
		AddressDic.Add(eTable.UpgradeChance, new string[] { "2631", "2943" });
		AddressDic.Add(eTable.AccountLevel, new string[] { "350D", "32F8" });
		AddressDic.Add(eTable.MeatGold, new string[] { "30CA", "1BA7" });
		// Mutant already has this same pair. Values may repeat, but Dictionary.Add throws on a
		// repeated key, so each eTable can appear only once.
		AddressDic.Add(eTable.MeatEgg, new string[] { "756", "A62" });
		AddressDic.Add(eTable.Shop, new string[] { "1463", "3440" });
		AddressDic.Add(eTable.Quest, new string[] { "8EE", "262B" });
		AddressDic.Add(eTable.Invention, new string[] { "29B6", "D0E" });
		AddressDic.Add(eTable.Localize, new string[] { "261C", "201C" });
	}
}
