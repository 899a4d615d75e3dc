/*
 * Sets inputs on the device (screen size, save files, system language, country codes, device
 * fields) and reads them back through PhoneInfo and BuildInfo, so each test pins how one input
 * becomes a stored or derived value. Some reads also write. OptionData creates the config file,
 * and Language writes the chosen language back to its save file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Device and settings: PhoneInfo, OptionData, BuildInfo on the emulated device.
/// </summary>
public class DeviceTests : TestBase
{
    [Theory]
    [InlineData(1080, 1920, eScreenType.Wide16_9, 0.4f)]
    [InlineData(1200, 1920, eScreenType.Wide16_10, 0.6f)]
    [InlineData(1536, 2048, eScreenType.Wide3_4, 0.86f)]
    [InlineData(1080, 2160, eScreenType.Wide18_9, 0f)]
    public void ScreenType_FollowsTheScreenShape(int width, int height, eScreenType type, float match)
    {
        Screen.width = width;
        Screen.height = height;
        PhoneInfo.InitializeScreenInfo();
        Assert.Equal(type, PhoneInfo.ScreenType);
        Assert.Equal(match, PhoneInfo.ScreenMatchValue);
    }

    [Fact]
    public void Config_IsWrittenWhenAbsent_AndReadBack_MissingHapticLineAllows()
    {
        UserProperty.BGM = 3; UserProperty.SFX = 7; UserProperty.Frame = 60;
        UserProperty.PreventSleep = true; UserProperty.PushNotice = false;
        UserProperty.DidRating = true; UserProperty.AllowHaptic = false;

        // The first read finds no config file and writes one from UserProperty. The second read
        // loads that file back, and both must give the same seven values.
        foreach (OptionData data in new[] { PhoneInfo.OptionData, PhoneInfo.OptionData })
        {
            Assert.Equal(new object[] { 3, 7, 60, true, false, true, false },
                new object[] { data.BGM, data.SFX, data.Frame, data.PreventSleep, data.PushNotice, data.DidRating, data.AllowHaptic });
        }
        string path = PhoneInfo.GetSavePath("Config");
        // Keeping only the first six lines drops the haptic line, and a config without that line
        // reads as haptics allowed.
        File.WriteAllLines(path, File.ReadAllLines(path).Take(6));
        Assert.True(PhoneInfo.OptionData.AllowHaptic);
    }

    [Theory]
    [InlineData("JP", SystemLanguage.Korean, eLang.JP, "ゲーム")]
    [InlineData("FR", SystemLanguage.German, eLang.FR, "La connexion")]
    [InlineData("Unknown", SystemLanguage.Korean, eLang.KR, "게임")]
    [InlineData(null, SystemLanguage.German, eLang.DE, "Die Anmeldung")]
    [InlineData(null, SystemLanguage.Arabic, eLang.EN, "Sign-in")]
    public void Language_SavedWordsLanguage_ThenSystem_UnknownIsEnglish(string saved, SystemLanguage system, eLang expected, string word)
    {
        App app = NewApp();
        Assert.Equal(System.Enum.GetValues<eLang>().Skip(1), app.LanguageWord.Keys);
        // With nothing saved, the system language decides. A saved value that is not a language
        // name, such as Unknown, also falls back to it, and an unsupported system language such as
        // Arabic gives EN.
        if (saved != null)
            File.WriteAllText(PhoneInfo.GetSavePath("Language"), saved);
        Application.systemLanguage = system;

        Assert.Equal(expected, PhoneInfo.Language);
        Assert.Equal(expected.ToString(), File.ReadAllText(PhoneInfo.GetSavePath("Language")));
        Assert.StartsWith(word, app.Lang.Word(99002000));
    }

    [Theory]
    [InlineData("DE", "us", true)]
    [InlineData("us", "de", false)]
    [InlineData("", "fr", true)]
    [InlineData("", "", true)]
    [InlineData("kr", "", false)]
    public void EUCheck_NetworkCountryThenLocale_EmptyCounts_TrueSticks(string network, string locale, bool eu)
    {
        NewApp();
        AndroidDevice.NetworkCountryIso = network;
        AndroidDevice.LocaleCountry = locale;
        // The network country decides when it is set, so DE gives true even though the locale is
        // us. When the network country is empty the locale decides, and both empty counts as EU.
        Assert.Equal(eu, PhoneInfo.IsEUCountry());
        // Both sources now say us, yet the answer must stay the same: a true result keeps reading
        // true.
        AndroidDevice.NetworkCountryIso = AndroidDevice.LocaleCountry = "us";
        Assert.Equal(eu, PhoneInfo.IsEUCountry());
    }

    [Fact]
    public void AgreementMarkers_AndSavePaths()
    {
        PhoneInfo.IsKRAgreementAccepted = true;
        // Setting KR back to false still leaves it reading true, while EU does clear, as the tuple
        // below requires.
        PhoneInfo.IsKRAgreementAccepted = false;
        PhoneInfo.IsEUAgreementAccepted = true;
        Assert.True(PhoneInfo.IsEUAgreementAccepted);
        PhoneInfo.IsEUAgreementAccepted = false;
        Assert.Equal((true, false), (PhoneInfo.IsKRAgreementAccepted, PhoneInfo.IsEUAgreementAccepted));

        string backups = Path.Combine(SaveFolder, "Backups");
        Assert.Equal(Path.Combine(SaveFolder, "Config.data"), PhoneInfo.GetSavePath("Config"));
        Assert.Equal(Path.Combine(backups, "3"), PhoneInfo.GetBackupSavePath(3));
        Assert.Equal(10, Directory.GetDirectories(backups).Length);
        Assert.Matches(@"^\d{14}\.data$", Path.GetFileName(PhoneInfo.GetEmergencyBackupSavePath()));
    }

    [Fact]
    public void DeviceValues_ComeFromTheDevice()
    {
        AndroidDevice.Model = "Test Phone";
        AndroidDevice.SdkInt = 30;
        AndroidDevice.xdpi = 400f; AndroidDevice.ydpi = 420f;
        AndroidDevice.densityDpi = 480; AndroidDevice.heightPixels = 1920;
        AndroidDevice.AndroidId = "a1b2c3";
        AndroidDevice.WifiSsid = "\"devnet-beta\"";

        Assert.Equal((30, "Test Phone", "a1b2c3"), (PhoneInfo.OSAPI, PhoneInfo.Model, PhoneInfo.UID));
        // DPI is the mean of xdpi and ydpi, (400 + 420) / 2 = 410. PhySize 4 equals heightPixels
        // over densityDpi, 1920 / 480.
        Assert.Equal((410f, 1920f, 4f), (PhoneInfo.DPI, PhoneInfo.ScreenHeight, PhoneInfo.PhySize));
        Assert.True(PhoneInfo.IsInDeveloperZone());
        AndroidDevice.WifiSsid = "\"devnet-gamma\"";
        Assert.False(PhoneInfo.IsInDeveloperZone());

        Assert.True(PhoneInfo.IsEnableNetwork);
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(PhoneInfo.IsEnableNetwork);
    }

    [Fact]
    public void BuildInfo_MissingAssetLeavesMinusOne_ElseReadsLinesThreeToFive()
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "BuildInfo.txt");
        // The build info resource is moved away for the first Initiaize and put back in finally,
        // so the second call and later tests find it even if the first call throws.
        File.Move(file, file + ".off");
        try { BuildInfo.Initiaize(); }
        finally { File.Move(file + ".off", file); }
        Assert.Equal((false, -1), (BuildInfo.IsLoaded, BuildInfo.BundleVersion));

        BuildInfo.Initiaize();
        Assert.Equal((true, 1, "1.0.0", 0), (BuildInfo.IsLoaded, BuildInfo.BundleVersion, BuildInfo.DisplayVersion, BuildInfo.PatchCount));
    }
}
