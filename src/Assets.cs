using UnityEngine;

/// <summary>
/// Text assets shipped in Resources.
/// </summary>
public static class Assets
{
    /// <summary>
    /// Lines 3, 4 and 5 hold bundle version, display version and patch count; null when missing.
    /// </summary>
    public static TextAsset GetBuildInfo()
    {
        return Resources.Load<TextAsset>("BuildInfo");
    }
}
