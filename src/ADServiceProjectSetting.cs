using UnityEngine;

public class ADServiceProjectSetting
{
    // App ID
    private const string TEST_ANDROID_APP_ID = "ca-app-pub-3940256099942544~3347511713";
    private const string TEST_IOS_APP_ID = "ca-app-pub-3940256099942544~1458002511";

    // Android Test Unit ID
    private const string TEST_ANDROID_BANNER_ID = "ca-app-pub-3940256099942544/6300978111";
    private const string TEST_ANDROID_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";
    private const string TEST_ANDROID_REWARDVIDEO_ID = "ca-app-pub-3940256099942544/5224354917";

    // iOS Test Unit ID
    private const string TEST_IOS_BANNER_ID = "ca-app-pub-3940256099942544/2934735716";
    private const string TEST_IOS_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/4411468910";
    private const string TEST_IOS_REWARDVIDEO_ID = "ca-app-pub-3940256099942544/1712485313";

    //============================================= real ad test
    // App ID
    private const string TEST_REAL_AD_ANDROID_APP_ID = "YOUR_TEST_REAL_ANDROID_APP_ID";
    private const string TEST_REAL_AD_IOS_APP_ID = "YOUR_TEST_REAL_IOS_APP_ID";

    // Android Unit ID
    private const string TEST_REAL_AD_ANDROID_BANNER_ID = "";
    private const string TEST_REAL_AD_ANDROID_INTERSTITIAL_ID = "";
    private const string TEST_REAL_AD_ANDROID_REWARDVIDEO_ID = "YOUR_TEST_REAL_ANDROID_REWARDVIDEO_ID";

    // iOS Unit ID
    private const string TEST_REAL_AD_IOS_BANNER_ID = "";
    private const string TEST_REAL_AD_IOS_INTERSTITIAL_ID = "";
    private const string TEST_REAL_AD_IOS_REWARDVIDEO_ID = "YOUR_TEST_REAL_IOS_REWARDVIDEO_ID";


    // 구글에서 할당한 App ID
    private const string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";
    private const string IOS_APP_ID = "YOUR_IOS_APP_ID";

    // Android Unit ID
    private const string ANDROID_BANNER_ID = "";
    private const string ANDROID_INTERSTITIAL_ID = "";
    private const string ANDROID_REWARDVIDEO_ID = "YOUR_ANDROID_REWARDVIDEO_ID";

    // iOS Unit ID
    private const string IOS_BANNER_ID = "";
    private const string IOS_INTERSTITIAL_ID = "";
    private const string IOS_REWARDVIDEO_ID = "YOUR_IOS_REWARDVIDEO_ID";

    public bool ENABLE_BANNER;
    public bool ENABLE_INTERSTITIAL;
    public bool ENABLE_REWARDVIDEO = true;

    public enum MODE
    {
        TEST_DUMMY = 0,
        TEST_REAL,
        RELEASE
    }

    public static MODE TEST_MODE = MODE.RELEASE;

    public static string APP_ID
    {
        get
        {
#if UNITY_ANDROID
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_ANDROID_APP_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_ANDROID_APP_ID;
            }
            else
            {
                return ANDROID_APP_ID;
            }
#else
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_IOS_APP_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_IOS_APP_ID;
            }
            else
            {
                return IOS_APP_ID;
            }
#endif
        }
    }

    public static string BANNER_ID
    {
        get
        {
#if UNITY_ANDROID
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_ANDROID_BANNER_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_ANDROID_BANNER_ID;
            }
            else
            {
                return ANDROID_BANNER_ID;
            }
#else
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_IOS_BANNER_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_IOS_BANNER_ID;
            }
            else
            {
                return IOS_BANNER_ID;
            }
#endif
        }
    }

    public static string INTERSTITIAL_ID
    {
        get
        {
#if UNITY_ANDROID
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_ANDROID_INTERSTITIAL_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_ANDROID_INTERSTITIAL_ID;
            }
            else
            {
                return ANDROID_INTERSTITIAL_ID;
            }
#else
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_IOS_INTERSTITIAL_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_IOS_INTERSTITIAL_ID;
            }
            else
            {
                return IOS_INTERSTITIAL_ID;
            }
#endif
        }
    }

    public static string REWARDVIDEO_ID
    {
        get
        {
#if UNITY_ANDROID
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_ANDROID_REWARDVIDEO_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_ANDROID_REWARDVIDEO_ID;
            }
            else
            {
                return ANDROID_REWARDVIDEO_ID;
            }
#else
            if (TEST_MODE == MODE.TEST_DUMMY)
            {
                return TEST_IOS_REWARDVIDEO_ID;
            }
            else if (TEST_MODE == MODE.TEST_REAL)
            {
                return TEST_REAL_AD_IOS_REWARDVIDEO_ID;
            }
            else
            {
                return IOS_REWARDVIDEO_ID;
            }
#endif
        }
    }
}
