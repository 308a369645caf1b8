/// <summary>
/// Gold, meat and candy loot chances, copied from a BeastStatus by CreateRewardChance at the moment
/// it is called.
/// </summary>
public class RewardChance
{
    public float GoldLootChance;
    public float MeatLootChance;
    public float CandyLootChance;

    public static RewardChance CreateRewardChance(BeastStatus stat)
    {
        RewardChance rewardChance = new RewardChance();
        rewardChance.GoldLootChance = stat.GoldLootChance;
        rewardChance.MeatLootChance = stat.MeatLootChance;
        rewardChance.CandyLootChance = stat.CandyLootChance;
        return rewardChance;
    }
}
