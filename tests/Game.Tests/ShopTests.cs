/*
 * Exercises the lobby's reward and shop screens against saved players. RewardsReady takes a
 * past-tutorial folder and has a separate process run ShopPlayers.MakeRewardsReady on it through
 * OwnProcess.Run; EnterWorld then loads that saved player. EnterWorld runs an optional action at
 * the title, after three seconds and before the start tap, so currency or quest levels set there
 * are what the lobby opens with. Each Fact returns at once when OwnProcess.Started() reports true,
 * then taps lobby buttons or calls shop methods and compares UserProperty values and shown texts
 * before and after.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Reward and shop jobs: quests, beast book, boss library, game shop, IAP shop; each through the player's tap.
public class ShopTests
{
    static string RewardsReady()
    {
        // The folder returned is the one the other process saved into, so every caller loads the
        // prepared rewards.
        string folder = GameStart.PastTutorial();
        OwnProcess.Run(typeof(ShopPlayers), nameof(ShopPlayers.MakeRewardsReady), folder);
        return folder;
    }

    // Title, then the world; before is run at the title (the saved player loaded), as a precondition.
    static void EnterWorld(string folder, Action before = null)
    {
        GameStart.App(folder);
        Engine.RunSeconds(3);
        if (before != null)
        {
            before();
        }
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    /// <summary>
    /// Taps the component's GameObject, for fields typed as components rather than objects.
    /// </summary>
    static void Tap(Component target)
    {
        Pointer.Tap(target.gameObject);
    }

    [Fact]
    public void AReachedQuestPaysMeatOrCandyAndMovesOnAnUnreachedOneRefuses()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(RewardsReady());
        var quests = GameHost.LobbyRuler.QuestMaster.ItemDic;
        long meat = UserProperty.Meat.Value;
        // The reached NewBeast quest pays 50 meat, goes to level 1 and shows progress "3 / 4"
        // toward its next goal.
        Tap(quests[eQuest.NewBeast].GetButton);
        Assert.Equal(meat + 50, UserProperty.Meat.Value);
        Assert.Equal(1, UserProperty.QuestLevel[eQuest.NewBeast].Value);
        Assert.Equal("3 / 4", quests[eQuest.NewBeast].ProceedText.text);

        meat = UserProperty.Meat.Value;
        // A tap before the next goal is met pays nothing and leaves the level at 1; the unreached
        // SumBeastLevel quest stays at 0.
        Tap(quests[eQuest.NewBeast].GetButton);
        Assert.Equal(meat, UserProperty.Meat.Value);
        Assert.Equal(1, UserProperty.QuestLevel[eQuest.NewBeast].Value);
        Tap(quests[eQuest.SumBeastLevel].GetButton);
        Assert.Equal(0, UserProperty.QuestLevel[eQuest.SumBeastLevel].Value);

        long candy = UserProperty.Candy.Value;
        // BeastSpace pays in candy rather than meat: 20 for its first level.
        Tap(quests[eQuest.BeastSpace].GetButton);
        Assert.Equal(candy + 20, UserProperty.Candy.Value);
        Assert.Equal(1, UserProperty.QuestLevel[eQuest.BeastSpace].Value);
    }

    [Fact]
    public void AQuestPastItsLastLevelIsCompleteAndPaysNothing()
    {
        if (OwnProcess.Started()) return;
        // Level 5 is written at the title, before the lobby is built, so the quest opens as
        // complete.
        EnterWorld(RewardsReady(), () => UserProperty.QuestLevel[eQuest.NewBeast].Value = 5);
        var quest = GameHost.LobbyRuler.QuestMaster.ItemDic[eQuest.NewBeast];
        long meat = UserProperty.Meat.Value;

        Tap(quest.GetButton);
        Assert.Equal("- / -", quest.ProceedText.text);
        Assert.Equal(meat, UserProperty.Meat.Value);
        Assert.Equal(5, UserProperty.QuestLevel[eQuest.NewBeast].Value);
    }

    [Fact]
    public void ACompletedBeastSetPaysOnceAnIncompleteOneRefuses()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(RewardsReady());
        var rewards = GameHost.LobbyRuler.BookBeast.RewardButtonDic;
        long candy = UserProperty.Candy.Value;
        // The payout is read from the reward table rather than fixed. Set 1000020's button is
        // hidden because that set is incomplete.
        int pay = GameHost.GameDB.BeastSetReward[1000010];
        Assert.False(rewards[1000020].gameObject.activeInHierarchy);

        Tap(rewards[1000010].GetButton);
        Assert.Equal(candy + pay, UserProperty.Candy.Value);
        candy = UserProperty.Candy.Value;
        // The second tap on the paid set and the tap on the incomplete set both leave candy
        // unchanged; only the first set's pay record is true, and its button is then hidden.
        Tap(rewards[1000010].GetButton);
        Tap(rewards[1000020].GetButton);
        Assert.Equal(candy, UserProperty.Candy.Value);
        Assert.True(UserProperty.BeastBookRewardPayRecord[1000010]);
        Assert.False(UserProperty.BeastBookRewardPayRecord[1000020]);
        Assert.False(rewards[1000010].gameObject.activeInHierarchy);
    }

    [Fact]
    public void AClearedBossPaysOnceAndShowsItsStoryAndMotion()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(RewardsReady());
        var items = GameHost.LobbyRuler.BossLibrary.ItemDic;
        long candy = UserProperty.Candy.Value;
        // The reward for boss 4101301, not cleared, is hidden; boss 4102301's reward pays 800
        // candy and shows it.
        Assert.False(items[4101301].BossReward.gameObject.activeInHierarchy);

        Tap(items[4102301].BossReward.GetButton);
        Assert.Equal(candy + 800, UserProperty.Candy.Value);
        Assert.True(GameStart.Shows("+800 Candy"));
        candy = UserProperty.Candy.Value;
        Tap(items[4102301].BossReward.GetButton);
        Assert.Equal(candy, UserProperty.Candy.Value);
        Assert.True(UserProperty.BossRewardPayRecord[4102301]);
        Assert.False(UserProperty.BossRewardPayRecord[4101301]);

        Tap(items[4102301].StoryPopupButton);
        Assert.True(GameStart.Shows("Story of the boss Mace."));
        Pointer.Tap(items[4102301].MotionButton.gameObject);
        // The motion tap should put animator layer 1 in the "Lib_Attack" state.
        var animator = items[4102301].BossParent.GetComponentInChildren<Animator>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(1).IsName("Lib_Attack"));
    }

    [Fact]
    public void TheGameShopSellsSpeedMeatForGoldAndMeatForCandyAtTablePrices()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        var shop = GameHost.LobbyRuler.ShopGamePart;
        long candy = UserProperty.Candy.Value;
        // Buy methods are called directly here; the speed buff costs 300 candy and lasts about 24
        // hours, checked between 23.9 and 24.
        shop.BuySpeedBuff(shop.SpeedItemDic["speedbuff.candy1"]);
        Assert.Equal(candy - 300, UserProperty.Candy.Value);
        Assert.InRange(UserProperty.GetRemainShopSpeedBuffTime().TotalHours, 23.9, 24);

        long meat = UserProperty.Meat.Value;
        double gold = UserProperty.Gold.Value;
        // Meat for gold costs 100 gold for 10 meat, and the next price read afterwards is 200.
        shop.BuyMeatGold(shop.MeatGoldItemDic["meat.gold"]);
        Assert.Equal(gold - 100, UserProperty.Gold.Value);
        Assert.Equal(meat + 10, UserProperty.Meat.Value);
        Assert.Equal(200, GameHost.GameDB.GetShopMeatGoldCost());

        candy = UserProperty.Candy.Value;
        meat = UserProperty.Meat.Value;
        // Meat for candy costs 100 candy for 3000 meat; after one purchase the count is 1 and the
        // shown price is 120.
        shop.BuyMeatEgg(shop.MeatEggItemDic["meat.egg"]);
        Assert.Equal(candy - 100, UserProperty.Candy.Value);
        Assert.Equal(meat + 3000, UserProperty.Meat.Value);
        Assert.Equal(1, UserProperty.BuyGoodsCountMeatEgg);
        Assert.Equal("120", shop.MeatEggItemDic["meat.egg"].Cost.text);
        // Half a second runs before the purchase message is looked for.
        Engine.RunSeconds(0.5f);
        Assert.True(GameStart.Shows("Purchased!"));
    }

    [Fact]
    public void TheGameShopRefusesTooLittleCurrency()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial(), () =>
        {
            // 99 candy and 99 gold are each below the first prices of 300 candy, 100 gold and 100
            // candy, so every tap below is refused.
            UserProperty.Candy.Value = 99;
            UserProperty.Gold.Value = 99;
        });
        var shop = GameHost.LobbyRuler.ShopGamePart;
        long candy = UserProperty.Candy.Value;
        double gold = UserProperty.Gold.Value;

        Tap(shop.SpeedItemDic["speedbuff.candy1"].BuyButton);
        Tap(shop.MeatGoldItemDic["meat.gold"].BuyButton);
        Tap(shop.MeatEggItemDic["meat.egg"].BuyButton);
        Assert.Equal(candy, UserProperty.Candy.Value);
        Assert.Equal(gold, UserProperty.Gold.Value);
        Assert.False(UserProperty.IsRemainShopSpeedBuff());
        // After the refusals the gold-meat count reads 1 and the candy-meat count 0.
        Assert.Equal(1, UserProperty.BuyGoodsCountMeatGold);
        Assert.Equal(0, UserProperty.BuyGoodsCountMeatEgg);
    }

    [Fact]
    public void MeatForCandyKeepsItsLastRowOnceTheBuyCountPassesTheTable()
    {
        if (OwnProcess.Started()) return;
        // The buy count is set to the table size, one past its last index; the price used is that
        // of row Count - 1.
        EnterWorld(GameStart.PastTutorial(), () => UserProperty.BuyGoodsCountMeatEgg = GameHost.GameDB.MeatEggDic.Count);
        var item = GameHost.LobbyRuler.ShopGamePart.MeatEggItemDic["meat.egg"];
        var last = GameHost.GameDB.MeatEggDic[GameHost.GameDB.MeatEggDic.Count - 1];
        long candy = UserProperty.Candy.Value;
        long meat = UserProperty.Meat.Value;
        // The price text uses "#,##0", so a cost of 1500 shows as "1,500".
        Assert.Equal(string.Format("{0:#,##0}", last.Cost), item.Cost.text);

        GameHost.LobbyRuler.ShopGamePart.BuyMeatEgg(item);
        Assert.Equal(candy - last.Cost, UserProperty.Candy.Value);
        Assert.Equal(meat + last.MeatAmount, UserProperty.Meat.Value);
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAPaidOneGrantsThePack()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        long candy = UserProperty.Candy.Value;

        // An unpaid purchase shows a failure popup and grants no candy or package; the right-hand
        // button closes the popup.
        Pointer.Tap(Engine.Find("SubScene_Lobby/ShopIAPGrowthElement(Clone)/BuyButton"));
        Assert.True(GameStart.Shows("Purchase failed"));
        Assert.Equal(candy, UserProperty.Candy.Value);
        Assert.Empty(UserProperty.PurchasedGrowthPackages);
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));

        // Once the product is marked paid the same tap grants 1100 candy and records exactly that
        // product id.
        Billing.MarkPaid("com.wbw.onetime.growup.price10000");
        Pointer.Tap(Engine.Find("SubScene_Lobby/ShopIAPGrowthElement(Clone)/BuyButton"));
        Assert.Equal(candy + 1100, UserProperty.Candy.Value);
        Assert.Equal(new[] { "com.wbw.onetime.growup.price10000" }, UserProperty.PurchasedGrowthPackages);
        Assert.True(GameStart.Shows("You received 1100 candy."));
        // Closing the receipt popup announces the next package, whose name then replaces the
        // element's text.
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        Assert.True(GameStart.Shows("Growth package II is now on sale."));
        var next = Engine.Find("SubScene_Lobby/ShopIAPGrowthElement(Clone)/PackageName").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("Growth package II", next.text);
    }

    [Fact]
    public void TheShopPartsTheFirstCommitHidesStayHidden()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        // These lobby paths must not exist, and exactly one IAP item is active in the hierarchy.
        Assert.Null(Engine.Find("SubScene_Lobby/ShopADItem"));
        Assert.Null(Engine.Find("SubScene_Lobby/ShopIAPMargin(Clone)"));
        Assert.Null(Engine.Find("SubScene_Lobby/ShopIAPElement(Clone)"));
        Assert.Null(Engine.Find("SubScene_Lobby/ShopIAPPackageElement(Clone)"));
        Assert.Equal(1, GameHost.LobbyRuler.ShopIAPPart.ItemDic.Values.Count(item => item.gameObject.activeInHierarchy));
    }
}

/// <summary>
/// Holds the player builders that a separate process runs through OwnProcess.Run; each opens the
/// folder, writes the player, saves and quits.
/// </summary>
public static class ShopPlayers
{
    // A player past the tutorial with rewards waiting (made by the game's own save): account level 3 (NewBeast quest
    // open), ranch space level 1 (BeastSpace quest reached), the set 1000010/1000011 known, the boss of stage 400 cleared.
    public static void MakeRewardsReady(string dataFolder)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        bool isNew;
        // Discovering 1000011 at run time completes the set with 1000010 for the beast book
        // reward.
        UserProperty.SetBeastDiscovery(1000011, out isNew);
        UserProperty.AccountLevel.Value = 3;
        UserProperty.LobbyFuncLevel[eLobbyStatus.Space].Value = 1;
        // Find returns null when no info for stage 400 exists, and setting IsClear on it would
        // then throw NullReferenceException.
        UserProperty.BossClearInfos.Find(info => info.Stage == 400).IsClear = true;
        // Saving is enabled before SaveData(true), so the written state is what RewardsReady's
        // callers load.
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }
}
