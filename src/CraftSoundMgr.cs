using System.Collections.Generic;

public enum EAudioOneShotCode
{
    CoinGet = 0,
}

/// <summary>
/// One-shot sounds; there is no audio output, so each played code is kept in order.
/// </summary>
public static class CraftSoundMgr
{
    public static List<EAudioOneShotCode> Played = new List<EAudioOneShotCode>();

    public static void PlayOneShot(EAudioOneShotCode code)
    {
        Played.Add(code);
    }
}
