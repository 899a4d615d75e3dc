/// <summary>
/// Holds the static string ids for the platform achievements and leaderboards.
/// GameServiceAchievement.setIds maps stage thresholds to the ClearStage fields.
/// GameServiceLeaderboard both opens Leaderboard_ExpLeader and submits EXP scores to it. The
/// service classes never read the TimeAttack fields; they get time-attack board ids from
/// TimeAttackData instead.
/// </summary>
public class GameServiceIds
{
    #region item id

    /*
     * 이벤트는 정적 값으로 가져갑니다.
     */
    public static readonly string Achievement_ClearStage_10 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_10";
    /// <summary>
    /// Each ClearStage field's number matches the key setIds pairs it with, so renaming or dropping
    /// a field means changing that table too.
    /// </summary>
    public static readonly string Achievement_ClearStage_50 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_50";
    public static readonly string Achievement_ClearStage_100 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_100";
    public static readonly string Achievement_ClearStage_200 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_200";
    public static readonly string Achievement_ClearStage_300 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_300";
    public static readonly string Achievement_ClearStage_400 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_400";
    public static readonly string Achievement_ClearStage_500 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_500";
    public static readonly string Achievement_ClearStage_600 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_600";
    public static readonly string Achievement_ClearStage_800 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_800";
    public static readonly string Achievement_ClearStage_1000 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_1000";
    public static readonly string Achievement_ClearStage_1200 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_1200";
    public static readonly string Achievement_ClearStage_1500 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_1500";
    /// <summary>
    /// 2000 is also the cap in GameService.ListenToUpdateMaxStage, which returns for any higher
    /// stage.
    /// </summary>
    public static readonly string Achievement_ClearStage_2000 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_2000";


    /// <summary>
    /// The same value serves the displayed board and the EXP submissions, so changing it moves both
    /// together.
    /// </summary>
    public static readonly string Leaderboard_ExpLeader = "YOUR_LEADERBOARD_ID_EXP_LEADER";


    // 랭킹보드
    public static readonly string Leaderboard_TimeAttack_1_200 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1_200";
    /// <summary>
    /// The ranges in these names run in consecutive 200-stage spans from 1 to 2000.
    /// </summary>
    public static readonly string Leaderboard_TimeAttack_201_400 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_201_400";
    public static readonly string Leaderboard_TimeAttack_401_600 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_401_600";
    public static readonly string Leaderboard_TimeAttack_601_800 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_601_800";
    public static readonly string Leaderboard_TimeAttack_801_1000 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_801_1000";
    public static readonly string Leaderboard_TimeAttack_1001_1200 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1001_1200";
    public static readonly string Leaderboard_TimeAttack_1201_1400 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1201_1400";
    public static readonly string Leaderboard_TimeAttack_1401_1600 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1401_1600";
    public static readonly string Leaderboard_TimeAttack_1601_1800 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1601_1800";
    public static readonly string Leaderboard_TimeAttack_1801_2000 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1801_2000";
    #endregion
}
