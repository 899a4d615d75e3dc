/// <summary>
/// Time-attack ranges, one per 200 stages.
/// </summary>
public enum eTimeAttackType
{
    /// <summary>
    /// The first member, value 0, so a default eTimeAttackType is this range.
    /// </summary>
    Stage_1_200,
    Stage_201_400,
    Stage_401_600,
    Stage_601_800,
    Stage_801_1000,
    Stage_1001_1200,
    Stage_1201_1400,
    Stage_1401_1600,
    Stage_1601_1800,
    Stage_1801_2000
}

/// <summary>
/// Maps each time-attack range to its matching GameServiceIds leaderboard constant.
/// </summary>
public static class TimeAttackData
{
    /// <summary>
    /// The range's leaderboard id.
    /// </summary>
    public static string GetLeaderboardID(eTimeAttackType type)
    {
        // Ten ranges but nine named cases; the last range is taken by default.
        switch (type)
        {
            case eTimeAttackType.Stage_1_200: return GameServiceIds.Leaderboard_TimeAttack_1_200;
            case eTimeAttackType.Stage_201_400: return GameServiceIds.Leaderboard_TimeAttack_201_400;
            case eTimeAttackType.Stage_401_600: return GameServiceIds.Leaderboard_TimeAttack_401_600;
            case eTimeAttackType.Stage_601_800: return GameServiceIds.Leaderboard_TimeAttack_601_800;
            case eTimeAttackType.Stage_801_1000: return GameServiceIds.Leaderboard_TimeAttack_801_1000;
            case eTimeAttackType.Stage_1001_1200: return GameServiceIds.Leaderboard_TimeAttack_1001_1200;
            case eTimeAttackType.Stage_1201_1400: return GameServiceIds.Leaderboard_TimeAttack_1201_1400;
            case eTimeAttackType.Stage_1401_1600: return GameServiceIds.Leaderboard_TimeAttack_1401_1600;
            case eTimeAttackType.Stage_1601_1800: return GameServiceIds.Leaderboard_TimeAttack_1601_1800;
            // Stage_1801_2000 lands here, and so does any value outside the enum, such as a cast
            // integer, so every input gets an id.
            default: return GameServiceIds.Leaderboard_TimeAttack_1801_2000;
        }
    }
}
