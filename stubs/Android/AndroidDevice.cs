// Stand-in for the Android device the game runs on: not a device, one emulated phone's values that the host or a test may change.
using System.Collections.Generic;

public static class AndroidDevice
{
    public static string Model;
    public static int SdkInt;
    public static float xdpi, ydpi, density, scaledDensity;
    public static int densityDpi, widthPixels, heightPixels;
    public static string AndroidId;
    public static string WifiSsid;
    // Telephony network country ("" when unknown) and java.util.Locale default country.
    public static string NetworkCountryIso;
    public static string LocaleCountry;
    // Appended by com.crazy.craft.Ads.showInterstitial(placement).
    public static List<string> ShownPlacements;

    static AndroidDevice() { Reset(); }

    public static void Reset()
    {
        Model = "Pixel-Emu";
        SdkInt = 30;
        widthPixels = 1080; heightPixels = 1920;
        densityDpi = 480; xdpi = 480f; ydpi = 480f;
        density = 3f; scaledDensity = 3f;
        AndroidId = "9774d56d682e549c";
        WifiSsid = "\"home\"";
        NetworkCountryIso = "us";
        LocaleCountry = "US";
        ShownPlacements = new List<string>();
    }
}
