public enum eScene { Initialize, Title, World }

public enum eErrorTime { Unknown, Passed, Ignored }

// Order is the option window's language cycle (App.LanguageWord); names are saved by PhoneInfo.
public enum eLang
{
    KR, EN, JP, ZhHant, DE, FR, ZhHans, ES, RU, PT,
    Unknown
}

public enum eScreenType { Wide3_4, Wide16_10, Wide16_9, Wide18_9 }

public enum ePopMsgMoveType { Up, Stop }

public enum eAnalyticsEventType
{
    START_GAME, CONTINUED, START_TV, FIRST_IAP_ATTEMPT, FIRST_IAP_SUCCESS,
    OPEN_ACH, OPEN_RELIC, ENTER_RELIC_INVEN, ENTER_RELIC_COOK, ENTER_RELIC_SELL,
    FIX_RELIC_LEVEL, BE_WEARED, RELIC_FREE_COOK, OPEN_RESEARCH, INVENTION_USE,
    Shop_BattleSpeed_1, Shop_BattleSpeed_7, Shop_Meat_500, Shop_Meat_3000,
    SupplyBox_Click, Title_Page, Success_InGame
}

public enum eTimeAttackType { }

public enum eSFXType { UI, Battle }

// UISound drops the lowest value first.
public enum eSFX_Priority { Low, Normal, High }

public enum eClockState { Stopped, Running }
