/// <summary>
/// Languages of the words file; Unknown means not yet resolved.
/// </summary>
public enum eLang
{
    Unknown = 0,
    KR,
    EN,
    JP,
    ZhHant,
    ZhHans,
    DE,
    FR,
    ES,
    PT,
    RU,
    TH,
    ID,
    IT,
    VI,
}
