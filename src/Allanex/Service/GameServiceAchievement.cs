/*
 * Turns the highest cleared stage into stage-milestone achievements on the platform. Initialize
 * stores the owning GameService, whose IsConnect gates Unlock, and builds a table from thirteen
 * stage thresholds to achievement ids. Unlock reports a single threshold at full progress.
 * VerifyAchievements takes the platform's list after sign-in, finds the reached thresholds that
 * list lacks, and reports them one at a time, each report sent from the previous one's success
 * callback.
 */
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using Achievement = VoxelBusters.NativePlugins.Achievement;

namespace Allanex.Service
{
    public class GameServiceAchievement
    {
        #region properties
        #endregion

        #region method
        public void Initialize(GameService gameService)
        {
            this.gameService = gameService;
            setIds();
        }

        public void ShowUI()
        {
            NPBinding.GameServices.ShowAchievementsUI((string _error) => {
            });
        }

        public void Unlock(long maxClearStage)
        {
            if (gameService.IsConnect == false)
            {
                return;
            }

            // Only exact thresholds match; a stage such as 450 has no entry and returns here.
            if (achievementIds.ContainsKey((int)maxClearStage) == false)
            {
                return;
            }

            string achievementID = achievementIds[(int)maxClearStage];

            // Progress is always 100, so one report completes the achievement; the result is
            // ignored.
            NPBinding.GameServices.ReportProgressWithID(achievementID, PROGRESS_PERCENTAGE, (bool _status, string _error) => {
            });
        }

        void setIds()
        {
            // Keys are added in ascending order. VerifyAchievements walks them in that order and
            // stops at the first key above the max stage.
            achievementIds = new Dictionary<int, string>();
            achievementIds.Add(10, GameServiceIds.Achievement_ClearStage_10);
            achievementIds.Add(50, GameServiceIds.Achievement_ClearStage_50);
            achievementIds.Add(100, GameServiceIds.Achievement_ClearStage_100);
            achievementIds.Add(200, GameServiceIds.Achievement_ClearStage_200);
            achievementIds.Add(300, GameServiceIds.Achievement_ClearStage_300);
            achievementIds.Add(400, GameServiceIds.Achievement_ClearStage_400);
            achievementIds.Add(500, GameServiceIds.Achievement_ClearStage_500);
            achievementIds.Add(600, GameServiceIds.Achievement_ClearStage_600);
            achievementIds.Add(800, GameServiceIds.Achievement_ClearStage_800);
            achievementIds.Add(1000, GameServiceIds.Achievement_ClearStage_1000);
            achievementIds.Add(1200, GameServiceIds.Achievement_ClearStage_1200);
            achievementIds.Add(1500, GameServiceIds.Achievement_ClearStage_1500);
            achievementIds.Add(2000, GameServiceIds.Achievement_ClearStage_2000);
        }

        public void VerifyAchievements(Achievement[] arrayAchievenment)
        {
            long nMaxStage = UserProperty.MaxClearStage.Value;
            List<string> listIdMaxStage = new List<string>();

            foreach(var pair in achievementIds)
            {
                // With max stage 450, the ids for 10 through 400 are collected and the loop breaks
                // at 500.
                if (pair.Key > nMaxStage)
                    break;
                listIdMaxStage.Add(pair.Value);
            }

            foreach (var arrAchievement in arrayAchievenment)
            {
                // Removes ids the platform already lists, leaving only the reached thresholds it
                // lacks.
                listIdMaxStage.Remove(arrAchievement.Identifier);
            }

            // Replaces any earlier queue, so ids left over from an interrupted chain are dropped
            // and recomputed here.
            m_queMissingID = new Queue<string>(listIdMaxStage);

            RequestAchievement();
        }

        private void RequestAchievement()
        {
            if (m_queMissingID.Count <= 0)
                return;

            string strID = m_queMissingID.Dequeue();

            // ReceiveAchievement sends the next id on success. The chain stops at the first
            // failure, and the remaining ids wait for the next verification.
            NPBinding.GameServices.ReportProgressWithID(strID, PROGRESS_PERCENTAGE, ReceiveAchievement);
        }

        private void ReceiveAchievement(bool bSuccess, string strError)
        {
            if (bSuccess == false)
                return;
            RequestAchievement();
        }

        #endregion

        #region field
        Dictionary<int, string> achievementIds;
        GameService gameService;
        Queue<string> m_queMissingID;
        const double PROGRESS_PERCENTAGE = 100.0d;

        #endregion
    }
}
