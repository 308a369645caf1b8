/*
 * When its drop ends, adds CandyAmount to the user's candy and passes itself to OnFinish.
 */
using UnityEngine;

public class ItemCandy : CoinItem
{
    public System.Action<ItemCandy> OnFinish;

    public int CandyAmount { get; set; }

    protected override void AfterDrop()
    {
        UserProperty.Candy.Value += CandyAmount;
        OnFinish(this);
    }
}
