/*
 * When its drop ends, adds GoldAmount to the user's gold and passes itself to OnFinish.
 */
using UnityEngine;

public class ItemGoldCoin : CoinItem
{
    public System.Action<ItemGoldCoin> OnFinish;

    public long GoldAmount { get; set; }

    protected override void AfterDrop()
    {
        UserProperty.Gold.Value += GoldAmount;
        OnFinish(this);
    }
}
