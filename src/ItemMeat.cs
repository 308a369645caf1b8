/*
 * When its drop ends, adds MeatAmount to the user's meat and passes itself to OnFinish.
 */
using UnityEngine;

public class ItemMeat : CoinItem
{
    public System.Action<ItemMeat> OnFinish;
    public int MeatAmount { get; set; }

    protected override void AfterDrop()
    {
        UserProperty.Meat.Value += MeatAmount;
        OnFinish(this);
    }

}
