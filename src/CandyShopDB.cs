/// <summary>
/// Holds a goods count, a goods bonus count and a gold bonus count.
/// </summary>
public class CandyShopDB
{
    public int      GoodsCount;
    public int      GoodsBonusCount;
    public long     GoldBonusCount;
}
