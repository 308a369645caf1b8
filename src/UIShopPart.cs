/*
 * Shows shop result popups whose texts come from App.Instance.Lang by fixed word IDs.
 * ShowIAPSuccess credits a store purchase to UserProperty (candy plus bonus, gold, meat), records
 * package goods, saves and shows a success popup. An ID missing from GameDB.ShopDic credits
 * nothing and shows the no-ID failure instead. The failure, cancel and IAP success popups all go
 * through showPopup, while the game-goods success shows a splash.
 */
using UnityEngine;

public class UIShopPart : MonoBehaviour
{
    const int SuccessTitleID = 50790100;
    const int GameGoodsSuccessID = 50790101;
    const int IAPSuccessID = 50790102;
    const int FailTitleID = 50790110;
    const int NoIDFailID = 50790111;
    const int DisconnectFailID = 50790112;
    const int CancelID = 50790113;

    // Pays the bought goods, also for a purchase the store hands back later.
    public void ShowIAPSuccess(string goodsID)
    {
        if (!GameHost.GameDB.ShopDic.ContainsKey(goodsID))
        {
            ShowAlertFail(eResultShop.NO_ID);
            return;
        }

        ShopDB goods = GameHost.GameDB.ShopDic[goodsID];
        // Example: CandyCount 100 and BonusCount 20 add 120 candy, and 120 is the number put into
        // the success text.
        int candy = goods.CandyCount + goods.BonusCount;
        UserProperty.Candy.Value += candy;
        UserProperty.Gold.Value += goods.GoldCount;
        UserProperty.Meat.Value += goods.MeatCount;

        if (goods.Type == eShopGoods.IAP_Package)
        {
            UserProperty.PurchasedPackages.Add(goodsID);
        }
        // The check is case-sensitive and matches anywhere in the ID, so one goods item can be
        // recorded in both package lists.
        if (goodsID.Contains("growup"))
        {
            UserProperty.PurchasedGrowthPackages.Add(goodsID);
        }
        UserProperty.SaveData(true);

        App.Localize lang = App.Instance.Lang;
        showPopup(lang.Word(SuccessTitleID), string.Format(lang.Word(IAPSuccessID), candy));
    }

    protected void ShowGamePartSuccess()
    {
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(GameGoodsSuccessID));
    }

    protected void ShowAlertFail(eResultShop result)
    {
        // Any result other than DISCONNECT, not only NO_ID, gets the no-ID text.
        int contentID = result == eResultShop.DISCONNECT ? DisconnectFailID : NoIDFailID;
        App.Localize lang = App.Instance.Lang;
        showPopup(lang.Word(FailTitleID), lang.Word(contentID));
    }

    protected void ShowAlertCancel()
    {
        App.Localize lang = App.Instance.Lang;
        showPopup(lang.Word(FailTitleID), lang.Word(CancelID));
    }

    private void showPopup(string title, string content)
    {
        // Every popup shows only the right button, labelled with word 10, and its action does
        // nothing.
        UIWindowInfo popup = new UIWindowInfo
        {
            Title = title,
            Content = content,
            LBActive = false,
            MBActive = false,
            RBActive = true,
            RBttnText = App.Instance.Lang.Word(10),
            RBttnAction = () => { },
            WidthSize = 150,
            HeightSize = 95,
        };
        // The back action calls RBttnAction through popup when it runs, so it follows any later
        // change to that action.
        popup.BackAction = () => { popup.RBttnAction(); };

        App.Instance.UI.ShowPopupWindow(popup);
    }
}
