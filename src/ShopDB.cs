/// <summary>
/// Describes one shop product: its goods type, the ID of its display string, amounts of candy, gold
/// and meat, a time, a bonus count and a price.
/// </summary>
public class ShopDB
{
    public eShopGoods       Type;
    public int              GoodsStringID;
    public int              CandyCount;
    public double           GoldCount;
    public int              MeatCount;
    public int              Time;
    public int              BonusCount;
    public int              Price;
}
