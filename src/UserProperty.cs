/*
 * Persists and reads app settings and device facts through static helpers. OptionData is the
 * settings record, and BuildInfo fills version fields from a build text asset. PhoneInfo stores
 * each setting or consent flag as a .data file built by GetSavePath under persistentDataPath,
 * classifies screen aspect, resolves the language and queries Android through JNI. PhoneInfo keeps
 * shared static caches for the language, the UID, the EU result and a map of display metrics
 * filled once on first use. The OptionData getter writes the Config file from UserProperty when
 * none exists, so later reads parse that file instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Config file stores these as BGM, SFX, Frame, PreventSleep, PushNotice, DidRating,
/// AllowHaptic, which differs from the declaration order here.
/// </summary>
public class OptionData {
    public int BGM;
    public int SFX;
    public int Frame;
    public bool PreventSleep;
    public bool DidRating;
    public bool PushNotice;
    public bool AllowHaptic;
}

public static class BuildInfo {
    /// <summary>
    /// Stays -1 and IsLoaded stays false until Initiaize parses the build asset.
    /// </summary>
    public static int BundleVersion = -1;

    public static bool IsLoaded = false;

    public static string DisplayVersion;
    public static int PatchCount;

    /// <summary>
    /// Entries 3, 4 and 5 of the newline-split text hold the bundle version, display version and
    /// patch count, and earlier entries are ignored. A missing asset leaves every field at its
    /// default. Fewer than six entries or a non-numeric version throws before IsLoaded is set.
    /// </summary>
    public static void Initiaize() {
        TextAsset buildTA = Assets.GetBuildInfo();
        if (buildTA == null) {
            return;
        }
        string[] buildStringArray = buildTA.text.Split('\n');
        BundleVersion = System.Int32.Parse(buildStringArray[3]);
        DisplayVersion = buildStringArray[4];
        PatchCount = System.Int32.Parse(buildStringArray[5]);

        IsLoaded = true;
    }
}
public static class PhoneInfo {
    #region Member

    /// <summary>
    /// Both stay zero until InitializeScreenInfo runs.
    /// </summary>
    public static float ScreenRatio = 0f;
    public static float ScreenMatchValue = 0.0f;

    public static eScreenType ScreenType;

    private static string uid;

    public static bool IsEnableNetwork {
        get {
            if(Application.internetReachability == NetworkReachability.NotReachable)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Consent is recorded as the existence of an empty KRAgrAccepted.data marker file; setting
    /// false does nothing, so an existing marker stays.
    /// </summary>
    public static bool IsKRAgreementAccepted {
        get {
            if(System.IO.File.Exists(GetSavePath("KRAgrAccepted")))
                return true;
            return false;
        }
        set {
            if(value) {
                System.IO.File.WriteAllText(GetSavePath("KRAgrAccepted"), string.Empty);
            }
        }
    }

    /// <summary>
    /// Once true, through a matching country or ForceSetToEUCountry, IsEUCountry skips the lookup;
    /// a false result is not cached, so the lookup reruns on each call.
    /// </summary>
    private static bool isBelongToEU = false;

    /// <summary>
    /// Builds a fresh OptionData on every read. With a Config file, entries 0 to 5 are parsed
    /// strictly and throw when missing or malformed. Only entry 6 falls back to true, so a
    /// six-entry file still loads.
    /// </summary>
    public static OptionData OptionData {
        get {
            var data = new OptionData();
            if(System.IO.File.Exists(GetSavePath("Config"))) {
                string[] dataArray = System.IO.File.ReadAllLines(GetSavePath("Config"));
                data.BGM = System.Int32.Parse(dataArray[0]);
                data.SFX = System.Int32.Parse(dataArray[1]);
                data.Frame = System.Int32.Parse(dataArray[2]);
                data.PreventSleep = System.Boolean.Parse(dataArray[3]);
                data.PushNotice = System.Boolean.Parse(dataArray[4]);
                data.DidRating = System.Boolean.Parse(dataArray[5]);
                try {
                    data.AllowHaptic = System.Boolean.Parse(dataArray[6]);
                }
                catch {
                    data.AllowHaptic = true;
                }
            }
            else {
                // Writes the Config file from UserProperty first, so later reads take the file
                // branch.
                PhoneInfo.SetCurrentConfigData();
                data.BGM = UserProperty.BGM;
                data.SFX = UserProperty.SFX;
                data.Frame = UserProperty.Frame;
                data.PreventSleep = UserProperty.PreventSleep;
                data.PushNotice = UserProperty.PushNotice;
                data.DidRating = UserProperty.DidRating;
                data.AllowHaptic = UserProperty.AllowHaptic;
            }
            return data;
        }
    }
    /// <summary>
    /// Uses a marker file like the KR flag, but setting false deletes the marker.
    /// </summary>
    public static bool IsEUAgreementAccepted {
        get {
            if(System.IO.File.Exists(GetSavePath("EUAgrAccepted")))
                return true;
            return false;
        }
        set {
            if(value) {
                System.IO.File.WriteAllText(GetSavePath("EUAgrAccepted"), string.Empty);
            }
            else {
                if(System.IO.File.Exists(GetSavePath("EUAgrAccepted")))
                    System.IO.File.Delete(GetSavePath("EUAgrAccepted"));
            }
        }
    }

    /// <summary>
    /// Unknown means not yet resolved; GetLanguage fills it from the Language file or the system
    /// language.
    /// </summary>
    private static eLang language = eLang.Unknown;
    public static eLang Language {
        get {
            return GetLanguage();
        }
        set {
            language = value;
            SetLanguage(value);
        }
    }

    /// <summary>
    /// The ratio is width over height, compared against portrait ratios with a 0.01 margin, so a
    /// screen at exactly a nominal ratio stays in that class. For example, 1080x1920 gives 0.5625,
    /// which is below 0.5725 but above 0.51, so the result is Wide16_9 with 0.4. At 1080x2160 (0.5)
    /// the result is Wide18_9 with 0, and at 1536x2048 (0.75) it is Wide3_4 with 0.86. Any
    /// landscape screen also lands in Wide3_4.
    /// </summary>
    public static void InitializeScreenInfo() {
        float Wide18_9_Ratio = 9.0f / 18.0f;
        float Wide16_9_Ratio = 9.0f / 16.0f;
        float Wide16_10_Ratio = 10.0f / 16.0f;

        float Now_width = Screen.width;
        float Now_height = Screen.height;

        ScreenRatio = Now_width / Now_height;
        // ScreenRation -> ScreenMatchValue;

        ScreenMatchValue = 0f;
        // These defaults are overwritten by whichever branch below runs.
        ScreenType = eScreenType.Wide16_9;


        if(ScreenRatio > Wide16_10_Ratio + 0.01f) {
            ScreenMatchValue = 0.86f;
            ScreenType = eScreenType.Wide3_4;
        }
        else if(ScreenRatio > Wide16_9_Ratio + 0.01f) {
            ScreenMatchValue = 0.6f;
            ScreenType = eScreenType.Wide16_10;
        }
        else if(ScreenRatio > Wide18_9_Ratio + 0.01f) {
            ScreenMatchValue = 0.4f;
            ScreenType = eScreenType.Wide16_9;
        }
        else {
            ScreenMatchValue = 0f;
            ScreenType = eScreenType.Wide18_9;
        }
    }

    public static void ForceSetToEUCountry() {
        isBelongToEU = true;
    }
    /// <summary>
    /// Falls back to the locale-based code when the native code is "empty". The list also contains
    /// "empty", so a device whose locale code is "empty" too counts as EU, and a match is cached in
    /// isBelongToEU.
    /// </summary>
    public static bool IsEUCountry() {
		if(isBelongToEU)
		{
			return true;
		}
        
		string countryISOCode = App.Instance.GetNativeInfo.CountryISOCode.ToLower();
		if(countryISOCode == "empty")
		{
			countryISOCode = App.Instance.GetNativeInfo.CountryISOCodeByLocale.ToLower();	
		}
		switch(countryISOCode)
		{
			case "gr":case "nl":case "dk":case "de":case "lv":case "ro":case "lu":case "lt":
			case "mt":case "be":case "bg":case "se":case "es":case "sk":case "si":case "ie":
			case "ee":case "gb":case "at":case "it":case "cz":case "hr":case "cy":case "pt":
			case "pl":case "fr":case "fi":case "hu":case "is":case "no":
			case "li":
			case "empty":
				isBelongToEU = true;
        			return true;
		}
        
        return false;
    }

    /// <summary>
    /// Returns the fixed text "UserID"; the device identifier comes from UID instead.
    /// </summary>
    public static string UserID {
        get {
            return "UserID";
        }
    }

    /// <summary>
    /// Reads SDK_INT from android.os.Build$VERSION on every access, with nothing cached.
    /// </summary>
    public static int OSAPI {
        get {
            int v = 99;

			using(AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
			{
				v = version.GetStatic<int>("SDK_INT");
            }
            return v;
        }
    }

    /// <summary>
    /// Reads android.os.Build.MODEL on every access.
    /// </summary>
    public static string Model {
        get {
            string v = string.Empty;

			using(AndroidJavaClass version = new AndroidJavaClass("android.os.Build"))
			{
				v = version.GetStatic<string>("MODEL");
			}
            return v;
        }
    }

	private enum ScreenInfoT {
		DPI,
		Density,
		DensityDPI,
		Height,
		Width,
		ScaledDensity,
        PhySize,
	}

	/// <summary>
	/// Filled only by generateScreenInfo; each property below checks its key, calls
	/// generateScreenInfo on a miss, then reads the key again.
	/// </summary>
	static Dictionary<ScreenInfoT, float> screenInfoDic = new Dictionary<ScreenInfoT, float>();

    public static float DPI {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.DPI))
				return screenInfoDic[ScreenInfoT.DPI];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.DPI];
        }
    }

    public static float Density {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.Density))
				return screenInfoDic[ScreenInfoT.Density];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.Density];
        }
    }

    public static float DensityDPI {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.DensityDPI))
				return screenInfoDic[ScreenInfoT.DensityDPI];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.DensityDPI];
        }
    }

    public static float ScreenHeight {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.Height))
				return screenInfoDic[ScreenInfoT.Height];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.Height];
        }
    }

    public static float ScreenWidth {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.Width))
				return screenInfoDic[ScreenInfoT.Width];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.Width];
        }
    }

    public static float ScaledDensity {
        get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.ScaledDensity))
				return screenInfoDic[ScreenInfoT.ScaledDensity];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.ScaledDensity];
        }
    }

    public static float PhySize {
		get {
			if(screenInfoDic.ContainsKey(ScreenInfoT.PhySize))
				return screenInfoDic[ScreenInfoT.PhySize];

			generateScreenInfo();

			return screenInfoDic[ScreenInfoT.PhySize];
		}
    }
    #endregion

    /// <summary>
    /// Gets DisplayMetrics from the current activity's default display and adds all seven entries.
    /// Dictionary.Add throws on an existing key, so this must run only while the map is empty,
    /// which the ContainsKey checks ensure. DPI is the mean of xdpi and ydpi.
    /// </summary>
    static void generateScreenInfo() {
		using(AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
		{
			var metrics = new AndroidJavaObject("android.util.DisplayMetrics");
			activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", metrics);

			screenInfoDic.Add(ScreenInfoT.DPI, (metrics.Get<float>("xdpi") + metrics.Get<float>("ydpi")) / 2);
			screenInfoDic.Add(ScreenInfoT.Density, metrics.Get<float>("density"));
			screenInfoDic.Add(ScreenInfoT.DensityDPI, metrics.Get<int>("densityDpi"));
			screenInfoDic.Add(ScreenInfoT.Height, metrics.Get<int>("heightPixels"));
			screenInfoDic.Add(ScreenInfoT.Width, metrics.Get<int>("widthPixels"));
			screenInfoDic.Add(ScreenInfoT.ScaledDensity, metrics.Get<float>("scaledDensity"));
		}

		// Height pixels divided by densityDpi, for example 1920 / 480 = 4; this needs Height and
		// DensityDPI, which are added above.
		screenInfoDic.Add(ScreenInfoT.PhySize, screenInfoDic[ScreenInfoT.Height] / screenInfoDic[ScreenInfoT.DensityDPI]);
    }

    /// <summary>
    /// Writes entries in the order the OptionData getter reads them back by index; bool.ToString
    /// gives True or False, which Boolean.Parse accepts.
    /// </summary>
    public static void SetCurrentConfigData() {
		string[] confDataArray = new string[] {
			UserProperty.BGM.ToString(),
			UserProperty.SFX.ToString(),
			UserProperty.Frame.ToString(),
			UserProperty.PreventSleep.ToString(),
			UserProperty.PushNotice.ToString(),
			UserProperty.DidRating.ToString(),
			UserProperty.AllowHaptic.ToString(),
		};
		System.IO.File.WriteAllLines(GetSavePath("Config"), confDataArray);
    }

    /// <summary>
    /// Every persisted item goes through this, so "Config" becomes Config.data under
    /// persistentDataPath.
    /// </summary>
    public static string GetSavePath(string filename) {
		string fileWithExtension = string.Format("{0}.data", filename);

		return System.IO.Path.Combine(Application.persistentDataPath, fileWithExtension);
    }

    /// <summary>
    /// Creates the Backups subfolders 0 to 9 only when Backups itself is missing, then returns a
    /// file path directly in Backups. The file is named from the local time as a four-digit year
    /// followed by two-digit month, day, hour, minute and second, so two calls within one second
    /// return the same path.
    /// </summary>
    public static string GetEmergencyBackupSavePath() {
		string path = System.IO.Path.Combine(Application.persistentDataPath, "Backups");

		// first create 0~9 directories.
		if(!System.IO.Directory.Exists(path))
		{    
			for(int i = 0; i < 10; ++i)
			{
				string slotPath = System.IO.Path.Combine(path, i.ToString());
				System.IO.Directory.CreateDirectory(slotPath);
			}
		}

		System.DateTime now = System.DateTime.Now;

		string filename = string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}.data", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

		return System.IO.Path.Combine(path, filename);
    }

    /// <summary>
    /// Uses the same folder setup as above and returns the Backups/slot folder path. Slot is not
    /// checked against 0 to 9, so other values name a folder not created here.
    /// </summary>
    public static string GetBackupSavePath(int slot) {
		string path = System.IO.Path.Combine(Application.persistentDataPath, "Backups");

		if(!System.IO.Directory.Exists(path))
		{    
			for(int i = 0; i < 10; ++i)
			{
				string slotPath = System.IO.Path.Combine(path, i.ToString());
				System.IO.Directory.CreateDirectory(slotPath);
			}
		}

		return System.IO.Path.Combine(path, slot.ToString());
    }

    /// <summary>
    /// Stores the enum name, which GetLanguage compares against key names when reading it back.
    /// </summary>
    public static void SetLanguage(eLang _lang) {
		System.IO.File.WriteAllText(GetSavePath("Language"), _lang.ToString());
    }

    /// <summary>
    /// A cached value is returned at once. Otherwise the Language file text is matched against the
    /// names of App.Instance.LanguageWord keys, skipping Unknown, and a match is cached. With no
    /// file or no match, the language is mapped from the system language with EN as the default,
    /// then cached and written back.
    /// </summary>
    public static eLang GetLanguage() {
		if (language == eLang.Unknown)
		{
			if(System.IO.File.Exists(GetSavePath("Language")))
			{
				string lang = System.IO.File.ReadAllText(GetSavePath("Language"));
				foreach (eLang key in App.Instance.LanguageWord.Keys)
				{
					if (key == eLang.Unknown)
						continue;
					if (key.ToString() == lang)
					{
						language = key;
						return language;
					}
				}
			}
		}
		else
		{
			return language;
		}

		// Reached only when nothing is cached and the file is missing or holds no known name.
		SystemLanguage systemLanguage = Application.systemLanguage;
		switch (systemLanguage)
		{
			case SystemLanguage.Korean:
				language = eLang.KR;
				break;
			case SystemLanguage.English:
				language = eLang.EN;
				break;
			case SystemLanguage.Japanese:
				language = eLang.JP;
				break;
			case SystemLanguage.ChineseTraditional:
				language = eLang.ZhHant;
				break;
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.Chinese:
				language = eLang.ZhHans;
				break;
			case SystemLanguage.German:
				language = eLang.DE;
				break;
			case SystemLanguage.French:
				language = eLang.FR;
				break;
			case SystemLanguage.Spanish:
				language = eLang.ES;
				break;
			case SystemLanguage.Portuguese:
				language = eLang.PT;
				break;
			case SystemLanguage.Russian:
				language = eLang.RU;
				break;
			case SystemLanguage.Thai:
				language = eLang.TH;
				break;
			case SystemLanguage.Indonesian:
				language = eLang.ID;
				break;
            case SystemLanguage.Italian:
                language = eLang.IT;
                break;
            case SystemLanguage.Vietnamese:
                language = eLang.VI;
                break;
            default:
				language = eLang.EN;
				break;
		}

		SetLanguage(language);
		return language;
    }

    /// <summary>
    /// Cached after the first non-empty result; a null or empty result is fetched again on the next
    /// read.
    /// </summary>
    public static string UID {
        get {
            if(string.IsNullOrEmpty(uid))
                uid = GetUID();
            return uid;
        }
    }
	/// <summary>
	/// Reads Settings.Secure android_id through the activity's content resolver.
	/// </summary>
	public static string GetUID() {
		using(AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
		{
			AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass systemSecure = new AndroidJavaClass("android.provider.Settings$Secure");
			string androidID = systemSecure.CallStatic<string>("getString", contentResolver, "android_id");

			return androidID;
		}
    }

    #region Developer Section

    /// <summary>
    /// True only on Android when the SSID equals one of two fixed names; the strings include the
    /// double quotes Android puts around a UTF-8 SSID.
    /// </summary>
    public static bool IsInDeveloperZone() {
        bool isDevNetwork = false;
        string wifi_ssid = string.Empty;

        if(Application.platform == RuntimePlatform.Android) {
            wifi_ssid = getAndroidSSID();
            if(string.Compare(wifi_ssid, "\"devnet-alpha\"") == 0 || string.Compare(wifi_ssid, "\"devnet-beta\"") == 0) {
                isDevNetwork = true;
            }
        }

        return isDevNetwork;
    }

    /// <summary>
    /// The SSID comes from the wifi service's current connection info.
    /// </summary>
    private static string getAndroidSSID() {
        string value = "N/A";

            using(AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                    AndroidJavaObject systemService = activity.Call<AndroidJavaObject>("getSystemService", "wifi");
                    value = systemService.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getSSID");
                }
        return value;
    }
    #endregion
}
