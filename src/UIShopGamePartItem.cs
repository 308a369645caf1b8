/*
 * Base shop row priced in candy. Initialize stores the owner, id and price, sets the icon by id
 * and formats the price. ReloadInfo enables buying when candy covers the price; otherwise it
 * disables the button and fills the gauge with the candy-to-price ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopGamePartItem : MonoBehaviour
{
	public UIStringController Name;
	public Image Icon;
	public Button BuyButton;
	public Text Cost;
	public Slider CostGauge;

	protected int Price;
	protected UIShopGamePart Master;

	protected string ID { get; set; }

	public virtual void Initialize(UIShopGamePart master, string id, int price)
    {
		Master = master;
		ID = id;
		Price = price;

		var shopDB = GameHost.GameDB.ShopDic[id];
		
		Icon.sprite = App.Instance.UIElements.ShopIconDic[id];
		// For example, 1234567 is shown as 1,234,567 in cultures whose group separator is a comma.
		Cost.text = string.Format("{0:#,##0}", price);
	}

	public virtual void ReloadInfo()
    {
		if(UserProperty.Candy.Value >= Price)
        {
			SetEnableLevelButton();
		}
		else
        {
			SetDisableLevelButton();
			// The gauge is set after SetDisableLevelButton, which had zeroed it.
			CostGauge.value = UserProperty.Candy.GetRatio(Price);
		}
	}

    public void SetEnableLevelButton()
    {
        BuyButton.enabled = true;
        BuyButton.image.color = GameHost.Bind.BaseEnableColorCandy;
        CostGauge.value = 1;
    }
    public void SetDisableLevelButton()
    {
        BuyButton.enabled = false;
        BuyButton.image.color = GameHost.Bind.BaseDisableColor;
        CostGauge.value = 0;
    }
}
