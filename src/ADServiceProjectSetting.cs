/*
 * Holds the AdMob app and ad unit ids for three modes, plus per-instance switches for which ad
 * formats are enabled. The static TEST_MODE picks, on every read, which constant each static ID
 * property returns, and it starts at RELEASE.
 */
using UnityEngine;

public class ADServiceProjectSetting
{
    /// <summary>
    /// TEST_DUMMY maps to the TEST_ constants, TEST_REAL to the TEST_REAL_AD_ constants and RELEASE
    /// to the unprefixed ones.
    /// </summary>
    public enum MODE
    {
        TEST_DUMMY,
        TEST_REAL,
        RELEASE,
    }

    /// <summary>
    /// These switches are instance fields, while the ids and TEST_MODE are static, so reading the
    /// flags needs an ADServiceProjectSetting object but reading the ids does not.
    /// </summary>
    public bool ENABLE_BANNER = false;
    public bool ENABLE_INTERSTITIAL = false;
    public bool ENABLE_REWARDVIDEO = true;     // 보상형 동영상.

    /// <summary>
    /// Mutable and static: a change here affects every later read of APP_ID, BANNER_ID,
    /// INTERSTITIAL_ID and REWARDVIDEO_ID, since none of them caches its result.
    /// </summary>
    public static MODE TEST_MODE = MODE.RELEASE;

    const string TEST_ANDROID_APP_ID = "ca-app-pub-3940256099942544~3347511713";
    const string TEST_IOS_APP_ID = "ca-app-pub-3940256099942544~1458002511";

    const string TEST_ANDROID_BANNER_ID = "ca-app-pub-3940256099942544/6300978111";
    const string TEST_ANDROID_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";
    const string TEST_ANDROID_REWARDVIDEO_ID = "ca-app-pub-3940256099942544/5224354917";

    const string TEST_IOS_BANNER_ID = "ca-app-pub-3940256099942544/2934735716";
    const string TEST_IOS_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/4411468910";
    const string TEST_IOS_REWARDVIDEO_ID = "ca-app-pub-3940256099942544/1712485313";

    // TEST_REAL Mode ( 광고만 실제 사용하는것 )
    const string TEST_REAL_AD_ANDROID_APP_ID = "YOUR_TEST_REAL_ANDROID_ADMOB_APP_ID";
    const string TEST_REAL_AD_IOS_APP_ID = "YOUR_TEST_REAL_IOS_ADMOB_APP_ID";

    const string TEST_REAL_AD_ANDROID_BANNER_ID = "";
    const string TEST_REAL_AD_ANDROID_INTERSTITIAL_ID = "";
    const string TEST_REAL_AD_ANDROID_REWARDVIDEO_ID = "YOUR_TEST_REAL_ANDROID_REWARDVIDEO_UNIT_ID";

    const string TEST_REAL_AD_IOS_BANNER_ID = "";
    const string TEST_REAL_AD_IOS_INTERSTITIAL_ID = "";
    const string TEST_REAL_AD_IOS_REWARDVIDEO_ID = "YOUR_TEST_REAL_IOS_REWARDVIDEO_UNIT_ID";

    // Release Mode
    const string ANDROID_APP_ID = "YOUR_ANDROID_ADMOB_APP_ID";
    const string IOS_APP_ID = "YOUR_IOS_ADMOB_APP_ID";

    const string ANDROID_BANNER_ID = "";
    const string ANDROID_INTERSTITIAL_ID = "";
    const string ANDROID_REWARDVIDEO_ID = "YOUR_ANDROID_REWARDVIDEO_UNIT_ID";

    const string IOS_BANNER_ID = "";
    const string IOS_INTERSTITIAL_ID = "";
    const string IOS_REWARDVIDEO_ID = "YOUR_IOS_REWARDVIDEO_UNIT_ID";

    /// <summary>
    /// Each read switches on TEST_MODE; default catches only values outside the three declared
    /// members, such as a cast integer, and falls back to the release id.
    /// </summary>
    public static string APP_ID
    {
        get
        {
            switch (TEST_MODE)
            {
                case MODE.TEST_DUMMY:
                    return TEST_ANDROID_APP_ID;
                case MODE.TEST_REAL:
                    return TEST_REAL_AD_ANDROID_APP_ID;
                case MODE.RELEASE:
                    return ANDROID_APP_ID;
                default:
                    return ANDROID_APP_ID;
            }
        }
    }
    /// <summary>
    /// Only TEST_DUMMY returns a declared constant here; the other modes return string.Empty.
    /// </summary>
    public static string BANNER_ID
    {
        get
        {
            switch (TEST_MODE)
            {
                case MODE.TEST_DUMMY:
                    return TEST_ANDROID_BANNER_ID;
                case MODE.TEST_REAL:
                    return string.Empty;
                case MODE.RELEASE:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Same pattern as BANNER_ID: a declared constant only in TEST_DUMMY mode.
    /// </summary>
    public static string INTERSTITIAL_ID
    {
        get
        {
            switch (TEST_MODE)
            {
                case MODE.TEST_DUMMY:
                    return TEST_ANDROID_INTERSTITIAL_ID;
                case MODE.TEST_REAL:
                    return string.Empty;
                case MODE.RELEASE:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Unlike the banner and interstitial ids, every mode maps to its own constant; for example,
    /// TEST_REAL returns TEST_REAL_AD_ANDROID_REWARDVIDEO_ID.
    /// </summary>
    public static string REWARDVIDEO_ID
    {
        get
        {
            switch (TEST_MODE)
            {
                case MODE.TEST_DUMMY:
                    return TEST_ANDROID_REWARDVIDEO_ID;
                case MODE.TEST_REAL:
                    return TEST_REAL_AD_ANDROID_REWARDVIDEO_ID;
                case MODE.RELEASE:
                    return ANDROID_REWARDVIDEO_ID;
                default:
                    return ANDROID_REWARDVIDEO_ID;
            }
        }
    }
}
