/*
 * Wraps the native plugin's game services (sign-in, achievements, leaderboards) behind one object
 * that owns a GameServiceAchievement and a GameServiceLeaderboard and gives each a back-reference
 * in Initialize, which must run before any unlock or score submission. Connect signs in the local
 * user and, on success, loads the platform's achievement list so that reached stage achievements
 * it lacks are reported again. A marker file in the save path records a failed sign-in started
 * from the title page, so later title-page attempts fail at once. The Show*UI methods block the
 * UI, connect if needed, and open the platform screen after a short delay.
 */
using Allanex.UI;
using System;
using UniRx;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Allanex.Service
{
    public class GameService
    {
        #region properties
        /// <summary>
        /// Read from the plugin's local user on every access, so it also reflects sign-in changes
        /// made outside Connect.
        /// </summary>
        public bool IsConnect { get { return NPBinding.GameServices.LocalUser.IsAuthenticated; } }
        #endregion
        #region method


        public void Initialize()
        {
            // A second call returns at once, so the helpers' id table and back-references are
            // built only once.
            if (isInitialized == true)
            {
                return;
            }

            achievement.Initialize(this);
            leaderboard.Initialize(this);
            isInitialized = true;
        }

        /// <summary>
        /// isTitlePageAccess marks an automatic attempt from the title page. Such an attempt is
        /// skipped when the denied marker file exists, and its failure creates that file. Any other
        /// call deletes the file after a successful sign-in.
        /// </summary>
        public void Connect(Action<bool> onConnectFinish, bool isTitlePageAccess = false)
        {
            if (isTitlePageAccess == true)
            {
                // Only the file's existence is tested, never its contents. When it exists, the
                // caller gets false and the platform is not asked.
                bool hasDenied = checkHasDeniedLogin();

                if (hasDenied == true)
                {
                    onConnectFinish.Invoke(false);
                    return;
                }
            }

            // Kept in a field so the callback can read it and then reset it. For example, a call
            // from a menu sets it true, and a successful sign-in then removes the marker so the
            // title page tries again on the next launch.
            canDeleteDeniedFile = !isTitlePageAccess;

            NPBinding.GameServices.LocalUser.Authenticate(
                (bool _success, string _error) => {
                    // The caller gets the result before the achievement reload starts.
                    onConnectFinish.Invoke(_success);
                     if(_success == true)
                    {
                        loadAchievement();
                        if (canDeleteDeniedFile == true)
                        {
                            attemptDeleteDeniedFile();
                        }
                    }
                    else if (isTitlePageAccess == true)
                    {
                        // Only title-page failures write the marker; a failed sign-in started
                        // elsewhere leaves the file as it was.
                        writeDeniedCount();
                    }

                    canDeleteDeniedFile = false;
                });
        }

        bool checkHasDeniedLogin()
        {
            if (System.IO.File.Exists(PhoneInfo.GetSavePath(DENIED_GAMESERVICE_LOGIN_FILENAME)))
            {
            return true;
            }

            return false;
        }
        void attemptDeleteDeniedFile()
        {
            var path = PhoneInfo.GetSavePath(DENIED_GAMESERVICE_LOGIN_FILENAME);
            // Checked first, so a missing file is a no-op.
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
                return;
            }
        }

            void writeDeniedCount()
        {
            // The text written is fixed and never read back; checkHasDeniedLogin only tests that
            // the file exists.
            System.IO.File.WriteAllText(PhoneInfo.GetSavePath(DENIED_GAMESERVICE_LOGIN_FILENAME), "러구인꺼뿌씌쌩셩햐는퐈일");
        }

        void loadAchievement()
        {
            NPBinding.GameServices.LoadAchievements((VoxelBusters.NativePlugins.Achievement[] achievements, string _error) => {
                // A null list skips verification. An empty array still runs it, and every reached
                // threshold is then reported again.
                if (achievements == null)
                {
                    return;
                }

                achievement.VerifyAchievements(achievements);
            });
        }

        public void ShowAchievementUI()
        {
            // The blocker stays up until the delayed action runs, on both the already-signed-in
            // path and the connect path.
            App.Instance.UI.CallBlocker(true);

            if (IsConnect == false)
            {
                // This is not a title-page call, so the denied marker does not block it and a
                // success deletes the marker.
                Connect(isConnected => {
                    ExecuteLateAction(() => {
                        App.Instance.UI.DismissBlocker();
                        SetDismissUIRequest();

                        if (isConnected == true)
                        {
                            achievement.ShowUI();
                        }
                        else
                        {
                            // When sign-in fails, word 99002000 from the language table is shown
                            // as a splash.
                            string message = App.Instance.Lang.Word(99002000);
                            App.Instance.UI.ShowSplash(message);
                        }
                    });
                });
                
                return;
            }

            ExecuteLateAction(() => {
                App.Instance.UI.DismissBlocker();
                SetDismissUIRequest();
                achievement.ShowUI();
            });
        }

        public void ShowLearderboardUI()
        {
            // Same flow as ShowAchievementUI; the board it opens is always the EXP leaderboard
            // (see GameServiceLeaderboard.ShowUI).
            App.Instance.UI.CallBlocker(true);

            if (IsConnect == false)
            {
                Connect(isConnected => {
                    ExecuteLateAction(() => {
                        App.Instance.UI.DismissBlocker();
                        SetDismissUIRequest();

                        if (isConnected == true)
                        {
                            leaderboard.ShowUI();
                        }
                        else
                        {
                            string message = App.Instance.Lang.Word(99002000);
                            App.Instance.UI.ShowSplash(message);
                        }
                    });
                });

                return;
            }

            ExecuteLateAction(() => {
                App.Instance.UI.DismissBlocker();
                SetDismissUIRequest();
                leaderboard.ShowUI();
            });
        }
        public void ListenToUpdateMaxStage()
        {
            if (IsConnect == false)
            {
                return;
            }

            // Thresholds are found by remainder within bands: up to 10 uses 10, 11–50 uses 50,
            // 100–600 uses 100, 800–1200 uses 200, and everything else up to 2000 uses 500. For
            // example, 400 % 100 = 0 unlocks 400 and 1500 % 500 = 0 unlocks 1500. Stages 70 and
            // 700 fall into the 500 band, leave remainders 70 and 200, and send nothing.
            LongEnc maxClearStage = UserProperty.MaxClearStage;

            int remainder = 0;

            if (maxClearStage.Value > 2000)
            {
                return;
            }
            else if (maxClearStage.Value < 11)
            {
                // A stage of 0 also gives remainder 0, but Unlock finds no key 0 and does nothing.
                remainder = (int)(maxClearStage.Value % 10);
            }
            else if(maxClearStage.Value < 51)
            {
                remainder = (int)(maxClearStage.Value % 50);
            }
            else if(100 <= maxClearStage.Value && maxClearStage.Value < 601)
            {
                remainder = (int)(maxClearStage.Value % 100);
            }
            else if(800 <= maxClearStage.Value && maxClearStage.Value < 1201)
            {
                remainder = (int)(maxClearStage.Value % 200);
            }
            else
            {
                remainder = (int)(maxClearStage.Value % 500);
            }

            if(remainder == 0)
            {
                // Unlock checks sign-in again and ignores values with no matching id.
                achievement.Unlock(maxClearStage.Value);
            }
        }



        public void ListenToIncreaseEXP()
        {
            if (UserProperty.IsOnTutorial)
            {
                return;
            }


            if (IsConnect == false)
            {
                return;
            }

            // Accumulated EXP is sent as log10 scaled by 100000, so each tenfold increase adds
            // 100000. For example, 1,000 EXP gives 3 × 100000 = 300000 and 1,000,000 gives 600000.
            // Convert.ToInt64 rounds the product to the nearest integer.
            double log = System.Math.Log10(UserProperty.StackedAccountEXP);
            Int64 convert = Convert.ToInt64(log * 100000.0d);
            leaderboard.SubmitExpLeaderScore(convert);
        }

        public void SubmitTimeAttackRecord(eTimeAttackType type, double timeAttackResultTime)
        {
            // Negative times are dropped before the sign-in check.
            if (timeAttackResultTime < 0.0d)
            {
                return;
            }

            if (IsConnect == false)
            {
                return;
            }

            string leaderboardID = TimeAttackData.GetLeaderboardID(type);
            leaderboard.SubmitTimeAttackElapsedTime(leaderboardID, timeAttackResultTime);
        }

        void SetDismissUIRequest()
        {
            GameHost.LobbyRuler.GameService.SetDismissNetworkRequest();
        }

        /// <summary>
        /// 일정 시간 뒤에 동작하게 만듭니다.
        /// </summary>
        public void ExecuteLateAction(Action action, float delay = 0.15f)
        {
            // Emits one value after delay seconds and then runs action. The subscription is not
            // kept, so a scheduled call cannot be cancelled.
            Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(delay)).Subscribe(_ => {
                action();
            });
        }
        #endregion
        #region field
        /// <summary>
        /// Set by Initialize to stop the setup from running twice.
        /// </summary>
        bool isInitialized;
        /// <summary>
        /// Shared by Connect and its callback; true only while a sign-in that did not start from
        /// the title page is pending.
        /// </summary>
        bool canDeleteDeniedFile;

        /// <summary>
        /// Name of the marker file, under PhoneInfo.GetSavePath, that records a failed title-page
        /// sign-in.
        /// </summary>
        readonly string DENIED_GAMESERVICE_LOGIN_FILENAME = "DeniedGameServiceLogin";

        /// <summary>
        /// Created with the service, but unusable until Initialize passes this object to them.
        /// </summary>
        GameServiceAchievement achievement = new GameServiceAchievement();
        GameServiceLeaderboard leaderboard = new GameServiceLeaderboard();


        #endregion
    }
}
