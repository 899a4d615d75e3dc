/*
 * Opens the platform leaderboard and sends scores to it through the native plugin. The GameService
 * given to Initialize is used to check sign-in before EXP submissions.
 */
using VoxelBusters.NativePlugins;

namespace Allanex.Service
{
    public class GameServiceLeaderboard
    {
        #region method
        public void Initialize(GameService gameService)
        {
            this.gameService = gameService;
        }

        public void ShowUI()
        {
            // Always opens the EXP board with the all-time scope; errors passed to the callback
            // are ignored.
            NPBinding.GameServices.ShowLeaderboardUIWithID(GameServiceIds.Leaderboard_ExpLeader, eLeaderboardTimeScope.ALL_TIME, (string _error) => {
            });
        }

        /// <summary>
        /// 누적경험치 점수 등록
        /// </summary>
        public void SubmitExpLeaderScore(long score)
        {
            if (gameService.IsConnect == false)
            {
                return;
            }

            NPBinding.GameServices.ReportScoreWithGlobalID(GameServiceIds.Leaderboard_ExpLeader, score, onFinishSubmitScore);
        }

        /// <summary>
        /// 타임어택 기록 등록
        /// </summary>
        public void SubmitTimeAttackElapsedTime(string leaderboardID, double elapsedTime)
        {
            // 서버 콜백에서 submit한 타임어택의 아이디를 알기위한 임시 변수
            curTimeAttackLeaderboardID = leaderboardID;

            // elapsedTime을 정밀도의 정도를 0으로 하여 반올림 처리
            long convert = System.Convert.ToInt64(elapsedTime);
            // Unlike SubmitExpLeaderScore, this sends without a sign-in check;
            // GameService.SubmitTimeAttackRecord performs that check first. The rounding above
            // sends halves to the even neighbour, so 12.5 becomes 12 and 13.5 becomes 14.
            NPBinding.GameServices.ReportScoreWithGlobalID(leaderboardID, convert, onFinishSubmitTimeAttackRecord);
        }
        #endregion

        #region field
        string curTimeAttackLeaderboardID = string.Empty;
        GameService gameService;
        #endregion

        #region private method
        void onFinishSubmitScore(bool isSuccess, string errorMsg)
        {
        }

        void onFinishSubmitTimeAttackRecord(bool isSuccess, string errorMsg)
        {
            // Clears the id whether or not the submission succeeded.
            curTimeAttackLeaderboardID = string.Empty;
        }

        #endregion
    }
}
