/// <summary>
/// Screen shape buckets set by PhoneInfo.InitializeScreenInfo.
/// </summary>
public enum eScreenType
{
    Wide16_9 = 0,
    Wide16_10,
    Wide3_4,
    Wide18_9,
}
