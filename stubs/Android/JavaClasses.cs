// Stand-in for the Android Java classes the game calls through AndroidJavaClass/AndroidJavaObject: not Android, plain C# with the Java member names, reading AndroidDevice.
using System;
using System.Collections.Generic;

internal static class JavaClasses
{
    static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>
    {
        { "android.os.Build", typeof(JavaBuild) },
        { "android.os.Build$VERSION", typeof(JavaBuildVersion) },
        { "com.unity3d.player.UnityPlayer", typeof(JavaUnityPlayer) },
        { "android.util.DisplayMetrics", typeof(JavaDisplayMetrics) },
        { "android.provider.Settings$Secure", typeof(JavaSettingsSecure) },
        { "java.util.Locale", typeof(JavaLocale) },
        { "com.crazy.craft.Ads", typeof(JavaAds) },
    };

    // Null for a class with no stand-in (the bridge then throws, as for a missing Java class).
    public static Type Find(string className) => s_Classes.TryGetValue(className, out var t) ? t : null;
}

internal static class JavaBuild
{
    public static string MODEL => AndroidDevice.Model;
}

internal static class JavaBuildVersion
{
    public static int SDK_INT => AndroidDevice.SdkInt;
}

internal static class JavaUnityPlayer
{
    /// <summary>
    /// Gives a new object on each read, whereas Unity's UnityPlayer.currentActivity is the one
    /// running activity.
    /// </summary>
    public static JavaActivity currentActivity => new JavaActivity();
}

internal sealed class JavaActivity
{
    public JavaWindowManager getWindowManager() => new JavaWindowManager();
    public JavaContentResolver getContentResolver() => new JavaContentResolver();
    // Context.getSystemService: null for a service this device stand-in lacks.
    public object getSystemService(string name) => name == "wifi" ? new JavaWifiManager() : name == "phone" ? new JavaTelephonyManager() : null;
}

internal sealed class JavaWindowManager
{
    public JavaDisplay getDefaultDisplay() => new JavaDisplay();
}

internal sealed class JavaDisplay
{
    public void getMetrics(JavaDisplayMetrics m)
    {
        m.xdpi = AndroidDevice.xdpi; m.ydpi = AndroidDevice.ydpi;
        m.density = AndroidDevice.density; m.scaledDensity = AndroidDevice.scaledDensity;
        m.densityDpi = AndroidDevice.densityDpi;
        m.widthPixels = AndroidDevice.widthPixels; m.heightPixels = AndroidDevice.heightPixels;
    }
}

internal sealed class JavaDisplayMetrics
{
    public float xdpi, ydpi, density, scaledDensity;
    public int densityDpi, widthPixels, heightPixels;
}

internal sealed class JavaContentResolver { }

internal static class JavaSettingsSecure
{
    /// <summary>
    /// Only android_id gives a value here; Android's Settings.Secure.getString also reads the other
    /// secure settings by name.
    /// </summary>
    public static string getString(JavaContentResolver resolver, string name) => name == "android_id" ? AndroidDevice.AndroidId : null;
}

internal sealed class JavaWifiManager
{
    public JavaWifiInfo getConnectionInfo() => new JavaWifiInfo();
}

internal sealed class JavaWifiInfo
{
    public string getSSID() => AndroidDevice.WifiSsid;
}

internal sealed class JavaTelephonyManager
{
    public string getNetworkCountryIso() => AndroidDevice.NetworkCountryIso;
}

internal sealed class JavaLocale
{
    public static JavaLocale getDefault() => new JavaLocale();
    public string getCountry() => AndroidDevice.LocaleCountry;
}

internal static class JavaAds
{
    public static void showInterstitial(string placement) => AndroidDevice.ShownPlacements.Add(placement);
}
