/*
 * Sends game analytics to AppsFlyer from a MonoBehaviour. Start configures the SDK and builds a
 * table from each event type to an event name and value, which SendEvent reads. The other Send
 * methods each build their own string map and pass it to AppsFlyer.trackRichEvent. Purchase, ad,
 * tutorial and stage methods turn an id or enum into a label, and they return without sending when
 * the input has no label. The level and stage methods send only at sampled milestones, and the
 * purchase methods also need the product in App.Instance.IAPSystem.
 */
using Allanex.Service;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AppsFlyerAnalytics : MonoBehaviour
{
    private readonly string APPS_FLAYER_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";
    private readonly string IOS_APP_ID = "YOUR_IOS_APP_ID";
    /// <summary>
    /// Each list holds two entries: index 0 is the event name and map key, and index 1 is the
    /// value; SendEvent reads both.
    /// </summary>
    private Dictionary<eAnalyticsEventType, List<string>> eventNameValues;

    /// <summary>
    /// initialize runs before the table is built; calling SendEvent before Start finds
    /// eventNameValues null and throws a NullReferenceException.
    /// </summary>
    void Start()
    {
        this.initialize();
        this.makeEventNameValueDic();
    }

    /// <summary>
    /// setAppsFlyerKey and setAppID run before init, which is given the dev key again together with
    /// a callback object name.
    /// </summary>
    private void initialize()
    {
        AppsFlyer.setAppsFlyerKey(APPS_FLAYER_DEV_KEY);
        AppsFlyer.setAppID("YOUR_ANDROID_APP_ID");
        AppsFlyer.init(APPS_FLAYER_DEV_KEY, "AppsFlyerTrackerCallbacks");
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each eAnalyticsEventType may
    /// appear only once in this table.
    /// </summary>
    private void makeEventNameValueDic()
    {
        this.eventNameValues = new Dictionary<eAnalyticsEventType, List<string>>();
        this.eventNameValues.Add(eAnalyticsEventType.START_GAME, new List<string>{ "title_page", "game_title"});
        this.eventNameValues.Add(eAnalyticsEventType.CONTINUED, new List<string> {"success_in_game", "success_in_game" });
        this.eventNameValues.Add(eAnalyticsEventType.START_TV, new List<string> {"tv_use", "tv_clicked" });
        this.eventNameValues.Add(eAnalyticsEventType.FIRST_IAP_ATTEMPT, new List<string> {"first_purchase_try", "first_purchase_try" });
        this.eventNameValues.Add(eAnalyticsEventType.FIRST_IAP_SUCCESS, new List<string> {"first_purchase_complete", "first_purchase_complete" });
        this.eventNameValues.Add(eAnalyticsEventType.OPEN_ACH, new List<string> {"achievement_menu", "achievement_menu_enter" });
        this.eventNameValues.Add(eAnalyticsEventType.OPEN_RELIC, new List<string> { "relic_menu", "relic_menu_enter" });
        this.eventNameValues.Add(eAnalyticsEventType.ENTER_RELIC_INVEN, new List<string> {"relic_inventory", "relic_inventory" });
        this.eventNameValues.Add(eAnalyticsEventType.ENTER_RELIC_COOK, new List<string> {"relic_cooking", "relic_cooking" });
        this.eventNameValues.Add(eAnalyticsEventType.ENTER_RELIC_SELL, new List<string> {"relic_trash", "relic_trash" });
        this.eventNameValues.Add(eAnalyticsEventType.FIX_RELIC_LEVEL, new List<string> { "relic_level_up", " relic_level_up" });
        this.eventNameValues.Add(eAnalyticsEventType.BE_WEARED, new List<string> {"relic_equip", "relic_equip" });
        this.eventNameValues.Add(eAnalyticsEventType.RELIC_FREE_COOK, new List<string> {"relic_fast_cooking", "relic_fast_cooking" });
        this.eventNameValues.Add(eAnalyticsEventType.OPEN_RESEARCH, new List<string> {"research_menu", "research_menu_enter" });
        this.eventNameValues.Add(eAnalyticsEventType.INVENTION_USE, new List<string> {"invention_use", "invention_use" });
    }

    /// <summary>
    /// Returns without sending when the IAP system is missing, has no products or lacks iapID, and
    /// also when iapID has no label below. For example, com.wbw.candy.price5000 gives product_type
    /// purchase_cash_2; this event carries the currency code but no revenue.
    /// </summary>
    public void SendIAPEvent(string iapID)
    {
        IAPSystem iAPSystem = App.Instance.IAPSystem;
        if (iAPSystem == null || iAPSystem.Products == null || iAPSystem.Products.Count <= 0)
        {
            return;
        }
        if (!iAPSystem.Products.ContainsKey(iapID))
        {
            return;
        }
        IAPProduct iAPProduct = iAPSystem.Products[iapID];
        // The currency code is read before the switch, but nothing is sent unless the switch finds
        // a label.
        string currencyCode = iAPProduct.CurrencyCode;
        string str = "purchase_cash_";
        // This product-to-label switch is repeated in SendIAPCompleteEvent; a product added to one
        // must be added to the other, or its two events will carry different labels.
        switch (iapID)
        {
            case "com.wbw.candy.price2000":
                str += "1";
                break;
            case "com.wbw.candy.price5000":
                str += "2";
                break;
            case "com.wbw.candy.price10000":
                str += "3";
                break;
            case "com.wbw.candy.price30000":
                str += "4";
                break;
            case "com.wbw.candy.price50000":
                str += "5";
                break;
            case "com.wbw.candy.price100000":
                str += "6";
                break;
            case "com.wbw.pack.onetime.first.price5000":
                str += "A";
                break;
            case "com.wbw.pack.onetime.first.price10000":
                str += "B";
                break;
            case "com.wbw.pack.onetime.first.price30000":
                str += "C";
                break;
            case "com.wbw.pack.onetime.first.price50000":
                str += "D";
                break;
            case "com.wbw.onetime.growup.price10000":
                str += "GrowUp_A";
                break;
            case "com.wbw.onetime.growup.price30000":
                str += "GrowUp_B";
                break;
            case "com.wbw.onetime.growup.price60000":
                str += "GrowUp_C";
                break;
            case "com.wbw.onetime.growup.price100000":
                str += "GrowUp_D";
                break;
            case "com.wbw.onetime.growup.price300000":
                str += "GrowUp_E";
                break;
            default:
                return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("product_type", str);
        eventValues.Add("af_currency", currencyCode);
        AppsFlyer.trackRichEvent("af_purchase", eventValues);
    }

    /// <summary>
    /// Same guards and labels as SendIAPEvent, but the event is sent as completed_purchase and
    /// carries the price as af_revenue.
    /// </summary>
    public void SendIAPCompleteEvent(string iapID)
    {
        IAPSystem iAPSystem = App.Instance.IAPSystem;
        if(iAPSystem == null || iAPSystem.Products == null || iAPSystem.Products.Count <= 0)
        {
            return;
        }
        if(!iAPSystem.Products.ContainsKey(iapID))
        {
            return;
        }
        IAPProduct iAPProduct = iAPSystem.Products[iapID];
		string currencyCode = iAPProduct.CurrencyCode;
        string str = "purchase_cash_";
        switch (iapID)
        {
            case "com.wbw.candy.price2000":
                str += "1";
                break;
            case "com.wbw.candy.price5000":
                str += "2";
                break;
            case "com.wbw.candy.price10000":
                str += "3";
                break;
            case "com.wbw.candy.price30000":
                str += "4";
                break;
            case "com.wbw.candy.price50000":
                str += "5";
                break;
            case "com.wbw.candy.price100000":
                str += "6";
                break;
            case "com.wbw.pack.onetime.first.price5000":
                str += "A";
                break;
            case "com.wbw.pack.onetime.first.price10000":
                str += "B";
                break;
            case "com.wbw.pack.onetime.first.price30000":
                str += "C";
                break;
            case "com.wbw.pack.onetime.first.price50000":
                str += "D";
                break;
            case "com.wbw.onetime.growup.price10000":
                str += "GrowUp_A";
                break;
            case "com.wbw.onetime.growup.price30000":
                str += "GrowUp_B";
                break;
            case "com.wbw.onetime.growup.price60000":
                str += "GrowUp_C";
                break;
            case "com.wbw.onetime.growup.price100000":
                str += "GrowUp_D";
                break;
            case "com.wbw.onetime.growup.price300000":
                str += "GrowUp_E";
                break;
            default:
                return;
        }
        // Formatting with InvariantCulture keeps a dot as the decimal separator, so a price of
        // 4.99 is sent as 4.99 even on a device whose locale writes 4,99.
        float value = Convert.ToSingle(iAPProduct.Price);
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("product_type", str);
        eventValues.Add("af_revenue", value.ToString(CultureInfo.InvariantCulture));
        eventValues.Add("af_currency", currencyCode);
        AppsFlyer.trackRichEvent("completed_purchase", eventValues);
    }

    public void SendGameCreditUsedEvent(eAnalyticsEventType type, int cost)
    {
        string str = string.Empty;
        switch (type)
        {
            case eAnalyticsEventType.Shop_BattleSpeed_1:
            {
                str = "shop_battlespeed_1";
                break;
            }
            case eAnalyticsEventType.Shop_BattleSpeed_7:
            {
                str = "shop_battlespeed_7";
                break;
            }
            case eAnalyticsEventType.Shop_Meat_500:
            {
                str = "shop_meat_500";
                break;
            }
            case eAnalyticsEventType.Shop_Meat_3000:
            {
                str = "shop_meat_3000";
                break;
            }
        }
        // Types other than the four shop cases still send this event, with af_content left as
        // string.Empty.
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_content", str);
        eventValue.Add("credits_used", cost.ToString());
        AppsFlyer.trackRichEvent("af_spent_credits", eventValue);
    }

    /// <summary>
    /// TimeSpan.Days counts whole days and truncates. So 1 day 23 hours since LastSavedTime gives
    /// return_1_days, and under 24 hours gives 0 and sends nothing. A last save later than
    /// CurrentTime gives zero or a negative count and also sends nothing.
    /// </summary>
    public void SendGameRePlayIntervalTimeEvent()
    {
        DateTime dateTime = App.Instance.CurrentTime;
        // The gap is CurrentTime minus LastSavedTime, so both must use the same time base for the
        // day count to be elapsed time.
        DateTime lastSavedTime = UserProperty.LastSavedTime;
        TimeSpan timeSpan = dateTime - lastSavedTime;
        int serverPlayIntervalTime = timeSpan.Days;
        if (serverPlayIntervalTime >= 1)
        {
            string eventDescription = "return_" + serverPlayIntervalTime + "_days";
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("af_description", eventDescription);
            AppsFlyer.trackRichEvent("af_re_engage", eventValue);
        }
    }

    /// <summary>
    /// Sends a fixed single-entry map under af_login; no input changes it.
    /// </summary>
    public void SendTryEnterGameEvent()
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("try_enter_game", "try_enter_game");
        AppsFlyer.trackRichEvent("af_login", eventValue);
    }

    /// <summary>
    /// Maps the four ad cool-time types to click labels numbered candy 1, speed 2, gold 3 and
    /// recovery 4; any other type returns without sending. The label goes under ads_type in an
    /// af_app_opened event.
    /// </summary>
    public void SendAdsClickEvent(eCoolTime type)
    {
        string value = string.Empty;
        switch (type)
        {
            case eCoolTime.ADCandy:
            {
                value = "ads_click_1_try_get_egg";
                break;
            }
            case eCoolTime.ADRecovery:
            {
                value = "ads_click_4_try_heal_whole_beast";
                break;
            }
            case eCoolTime.ADSpeedBuff:
            {
                value = "ads_click_2_try_speed_up_20min";
                break;
            }
            case eCoolTime.ADGoldBuff:
            {
                value = "ads_click_3_try_gold_up_20min";
                break;
            }
            default:
            {
                return;
            }
        }
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("ads_type", value);
        AppsFlyer.trackRichEvent("af_app_opened", eventValue);
    }

    /// <summary>
    /// Uses the same numbering as SendAdsClickEvent with success labels; here bonus_type is both
    /// the event name and the map key.
    /// </summary>
    public void SendAdsRewardEvent(eCoolTime type)
    {
        string value = string.Empty;
        switch (type)
        {
            case eCoolTime.ADCandy:
            {
                value = "ads_reward_1_success_get_egg";
                break;
            }
            case eCoolTime.ADRecovery:
            {
                value = "ads_reward_4_success_heal_whole_beast";
                break;
            }
            case eCoolTime.ADSpeedBuff:
            {
                value = "ads_reward_2_success_speed_up_20min";
                break;
            }
            case eCoolTime.ADGoldBuff:
            {
                value = "ads_reward_3_success_gold_up_20min";
                break;
            }
            default:
            {
                return;
            }
        }
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("bonus_type", value);
        AppsFlyer.trackRichEvent("bonus_type", eventValue);
    }

    /// <summary>
    /// Sends at milestones only: every level from 1 to 30, multiples of 5 from 31 to 60, multiples
    /// of 10 from 61 to 99, 100 and 150, then multiples of 100 above 150. So 45 sends and 47 does
    /// not, 120 and 250 do not, and 300 does; zero and negatives never send.
    /// </summary>
    public void SendAccountLevelEvent(int accountLevel)
    {
        bool needSend = false;
        if(0 < accountLevel && accountLevel <= 30)
        {
            needSend = true;
        }
        else if(30 < accountLevel && accountLevel <= 60)
        {
            if(accountLevel % 5 == 0)
            {
                needSend = true;
            }
        }
        else if(60 < accountLevel && accountLevel < 100)
        {
            if(accountLevel % 10 == 0)
            {
                needSend = true;
            }
        }
        else if(accountLevel == 100 || accountLevel == 150)
        {
            // Levels 101 to 149 and 151 to 199 match no branch and send nothing.
            needSend = true;
        }
        else if(150 < accountLevel && accountLevel % 100 == 0)
        {
            needSend = true;
        }
        if(needSend == true)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            // D4 pads to at least four digits: 45 becomes 0045, while 12000 stays 12000.
            string eventName = string.Format("{0:D4}", accountLevel);
            eventValue.Add("af_level", eventName);
            AppsFlyer.trackRichEvent("af_level_achieved", eventValue);
        }
    }

    /// <summary>
    /// Builds af_tutorial_id as tutorial_ plus a number, with no tutorial mapped to 3. Unlisted
    /// tutorials return without sending, and af_tutorial_content carries the enum member's name.
    /// </summary>
    public void SendTutorialCompleteEvent(eTutorial tutorialType)
    {
        string value = "tutorial_";
        switch(tutorialType)
        {
            case eTutorial.LearnCreate:
                value += "1";
                break;
            case eTutorial.LearnUnion:
                value += "2";
                break;
            case eTutorial.BattleScreen:
                value += "4";
                break;
            case eTutorial.LearnSlot:
                value += "5";
                break;
            case eTutorial.MainMenu:
                value += "6";
                break;
            case eTutorial.LearnBeastLevelUp:
                value += "7";
                break;
            case eTutorial.ReturnToLobby:
                value += "8";
                break;
            case eTutorial.LastEpisode:
                // Plain assignment rather than +=, so the tutorial_ prefix is dropped and the id
                // is just complete.
                value = "complete";
                break;
            default:
                return;
        }
        string eventName = tutorialType.ToString();
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_success", "true");
        eventValue.Add("af_tutorial_id", value);
        eventValue.Add("af_tutorial_content", eventName);
        AppsFlyer.trackRichEvent("af_tutorial_completion", eventValue);
    }

    /// <summary>
    /// Stages 1 to 10 all send; 11 to 301 send when the number ends in 1 (11, 21 … 301); 302 to 501
    /// send at 351, 401, 451 and 501; above 501 they send at 601, 701 and so on. Stage 21 sends
    /// event enter_stage0021 with the entry enter_stage0021 = stage_0021.
    /// </summary>
    public void SendEnterStageEvent(long stageNumber)
    {
        bool canSend = false;
        if(0 < stageNumber && stageNumber <= 301)
        {
            if(stageNumber <= 10 || stageNumber % 10 == 1)
            {
                canSend = true;
            }
        }
        else if(301 < stageNumber && stageNumber <= 501)
        {
            if(stageNumber % 50 == 1)
            {
                canSend = true;
            }
        }
        else if(501 < stageNumber)
        {
            if(stageNumber % 100 == 1)
            {
                canSend = true;
            }
        }
        if(canSend == true)
        {
            string stageNum = string.Format("{0:D4}", stageNumber);
            string key = "enter_stage" + stageNum;
            string value = "stage_" + stageNum;
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add(key, value);
            AppsFlyer.trackRichEvent(key, eventValue);
        }
    }

    /// <summary>
    /// Types missing from eventNameValues are ignored, so a new tracked event needs only an entry
    /// in makeEventNameValueDic.
    /// </summary>
    public void SendEvent(eAnalyticsEventType eventType)
    {
        if(false == this.eventNameValues.ContainsKey(eventType))
        {
            return;
        }
        List<string> list = this.eventNameValues[eventType];
        var eventName = list[0];
        var eventValue = list[1];
        this.sendCustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// The event name serves both as the trackRichEvent name and as the only key in its value map.
    /// </summary>
    private void sendCustomEvent(string eventName, string eventValue)
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add(eventName, eventValue);
        AppsFlyer.trackRichEvent(eventName, eventValues);
    }
}
