using UnityEngine;

/// <summary>
/// Country codes read from the Android device on each access; "empty" when the device gives none.
/// </summary>
public class NativeInfo
{
    #region Member

    private const string EMPTY = "empty";

    /// <summary>
    /// Country of the mobile network (telephony service).
    /// </summary>
    public string CountryISOCode
    {
        get
        {
            using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return orEmpty(activity.Call<AndroidJavaObject>("getSystemService", "phone").Call<string>("getNetworkCountryIso"));
            }
        }
    }

    /// <summary>
    /// Country of the default java.util.Locale.
    /// </summary>
    public string CountryISOCodeByLocale
    {
        get
        {
            using (AndroidJavaClass locale = new AndroidJavaClass("java.util.Locale"))
            {
                return orEmpty(locale.CallStatic<AndroidJavaObject>("getDefault").Call<string>("getCountry"));
            }
        }
    }

    #endregion

    static string orEmpty(string code)
    {
        return string.IsNullOrEmpty(code) ? EMPTY : code;
    }
}
