/*
 * Reports player progress to the platform game services through the NPBinding.GameServices API.
 * GameService is the entry point and owns one GameServiceAchievement and one
 * GameServiceLeaderboard. Each helper keeps a reference to its GameService, set by its Initialize,
 * and checks IsConnect before it reports anything. Achievements are tied to stage-clear milestones
 * and are always reported at full progress. VerifyAchievements works out which earned milestones
 * the platform has not yet recorded, then reports them one at a time, starting each request from
 * the previous request's success callback. The leaderboard helper submits the EXP score and
 * time-attack times to the ids held in GameServiceIds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Allanex.Service
{
    public class GameService
    {
        private bool isInitialized = false;
        private GameServiceAchievement achievement = new GameServiceAchievement();
        private GameServiceLeaderboard leaderboard = new GameServiceLeaderboard();

        private readonly string DENIED_GAMESERVICE_LOGIN_FILENAME = "DeniedGameServiceLogin";

        private bool canDeleteDeniedFile;

        /// <summary>
        /// Unlock and SubmitExpLeaderScore read this flag first and return without sending any
        /// request while it is false.
        /// </summary>
        public bool IsConnect
        {
            get { return false; }
        }

        #region Init
        /*
         * 초기화
         */
        public void Initialize()
        { }

        public void Connect(Action<bool> onConnectFinish, bool isTitlePageAccess = false)
        { }

        private bool checkHasDeniedLogin()
        {
            return false;
        }

        private void attemptDeleteDeniedFile()
        {
        }

        private void writeDeniedCount()
        {
        }
        #endregion

        #region Achievement
        /*
         * 업적 관련 요청
         */
        private void loadAchievement()
        { }

        public void ShowAchievementUI()
        { }
        #endregion

        #region Leaderboard
        /*
         * 리더보드 관련 요청
         */
        public void ShowLearderboardUI()
        { }
        #endregion

        #region Submit

        /*
         * 데이터 송신 요청
         */

        public void ListenToUpdateMaxStage()
        { }

        public void ListenToIncreaseEXP()
        { }

        public void SubmitTimeAttackRecord(eTimeAttackType type, double timeAttackResultTime)
        { }
        #endregion



        #region Common

        /* 
         * 공통 기능
         */
        private void SetDismissUIRequest()
        { }
        public void ExecuteLateAction(Action action, float delay = 0.15f)
        { }
        #endregion
    }

    /// <summary>
    /// Maps stage-clear milestones to achievement ids and reports them to the platform. Initialize
    /// must run before Unlock or VerifyAchievements, because the id table only exists once setIds
    /// has filled it.
    /// </summary>
    public class GameServiceAchievement
    {
        private GameService gameService;

        /// <summary>
        /// Progress value sent with every report; 100 marks the achievement as fully completed.
        /// </summary>
        private const double PROGRESS_PERCENTAGE = 100f;

        /// <summary>
        /// Keyed by milestone stage number. It stays null until Initialize calls setIds.
        /// </summary>
        private Dictionary<int, string> achievementIds;

        public void Initialize(GameService gameService)
        {
            this.gameService = gameService;
            setIds();
        }

        /// <summary>
        /// 업적 UI 요청
        /// </summary>
        public void ShowUI()
        {
            NPBinding.GameServices.ShowAchievementsUI(
                (string _error) =>
                {
                }
                );
        }

        /// <summary>
        /// 특정 업적 충족
        /// </summary>
        /// <param name="maxClearStage">Max clear stage.</param>
        public void Unlock(long maxClearStage)
        {
            // Nothing is queued for later: a call made while disconnected is simply dropped.
            if (!(gameService.IsConnect))
                return;

            // Only an exact milestone matches. For example, 50 unlocks the stage-50 achievement,
            // while 51 finds no key and returns.
            if (!achievementIds.ContainsKey((int)maxClearStage))
                return;

            string id = achievementIds[(int)maxClearStage];
            double percentage = PROGRESS_PERCENTAGE;

            NPBinding.GameServices.ReportProgressWithID(
                id,
                percentage,
                (bool _status, string _error) =>
                {
                }
                );
        }

        /// <summary>
        /// Keys are inserted in ascending order. VerifyAchievements stops at the first key above
        /// the player's stage, so any new milestone must keep this ascending order.
        /// </summary>
        private void setIds()
        {
            achievementIds = new Dictionary<int, string>
      {
        { 10, GameServiceIds.Achievement_ClearStage_10 },
        { 50, GameServiceIds.Achievement_ClearStage_50 },
        { 100, GameServiceIds.Achievement_ClearStage_100 },
        { 200, GameServiceIds.Achievement_ClearStage_200 },
        { 300, GameServiceIds.Achievement_ClearStage_300 },
        { 400, GameServiceIds.Achievement_ClearStage_400 },
        { 500, GameServiceIds.Achievement_ClearStage_500 },
        { 600, GameServiceIds.Achievement_ClearStage_600 },
        { 800, GameServiceIds.Achievement_ClearStage_800 },
        { 1000, GameServiceIds.Achievement_ClearStage_1000 },
        { 1200, GameServiceIds.Achievement_ClearStage_1200 },
        { 1500, GameServiceIds.Achievement_ClearStage_1500 },
        { 2000, GameServiceIds.Achievement_ClearStage_2000 }
      };
        }

        /// <summary>
        /// Ids that still have to be reported. VerifyAchievements replaces the whole queue each
        /// time it runs, and RequestAchievement drains it one id per request.
        /// </summary>
        Queue<string> m_queMissingID;
        // 실제 업적갱신 프로세스
        public void VerifyAchievements(Achievement[] arrayAchievenment)
        {
            System.Int64 curMaxClearStage = UserProperty.MaxClearStage.Value;

            List<string> listMissingID = new List<string>();

            // This builds the list of every milestone the player has reached. For example, with
            // MaxClearStage 250 the ids for 10, 50, 100 and 200 are added, and the loop breaks at
            // 300.
            foreach (var current in achievementIds)
            {
                if (current.Key > curMaxClearStage)
                    break;

                listMissingID.Add(current.Value);
            }

            // Each id the platform already holds is removed, which leaves only the earned
            // achievements it has not recorded. Remove does nothing for an id that is not in the
            // list.
            foreach (var current in arrayAchievenment)
            {
                listMissingID.Remove(current.Identifier);
            }

            m_queMissingID = new Queue<string>(listMissingID);
            RequestAchievement();
        }
        // 업적 순차 갱신 프로세스
        private void RequestAchievement()
        {
            // An empty queue ends the chain, both when nothing was missing and after the last
            // report succeeds.
            if (m_queMissingID.Count <= 0)
                return;

            var missingID = m_queMissingID.Dequeue();

            // ReceiveAchievement is the completion callback, so only one report is in flight at a
            // time.
            NPBinding.GameServices.ReportProgressWithID(missingID, PROGRESS_PERCENTAGE, ReceiveAchievement);
        }

        // 업적 갱신 결과 처리
        private void ReceiveAchievement(bool bSuccess, string strError)
        {
            // A failed report stops the chain. The ids still in the queue are not sent until the
            // next VerifyAchievements rebuilds it.
            if (bSuccess == false)
                return;

            RequestAchievement();
        }
    }
}

/// <summary>
/// Ids under which the platform knows each achievement and leaderboard. The Achievement_ClearStage
/// fields are looked up by setIds, and Leaderboard_ExpLeader is used by GameServiceLeaderboard.
/// </summary>
public class GameServiceIds
{
    public static readonly string Achievement_ClearStage_10 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_10";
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
    public static readonly string Achievement_ClearStage_2000 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_2000";

    public static readonly string Leaderboard_ExpLeader = "YOUR_LEADERBOARD_ID_EXP_LEADER";
  public static readonly string Leaderboard_TimeAttack_1_200 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1_200";
  public static readonly string Leaderboard_TimeAttack_201_400 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_201_400";
  public static readonly string Leaderboard_TimeAttack_401_600 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_401_600";
  public static readonly string Leaderboard_TimeAttack_601_800 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_601_800";
  public static readonly string Leaderboard_TimeAttack_801_1000 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_801_1000";
  public static readonly string Leaderboard_TimeAttack_1001_1200 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1001_1200";
  public static readonly string Leaderboard_TimeAttack_1201_1400 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1201_1400";
  public static readonly string Leaderboard_TimeAttack_1401_1600 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1401_1600";
  public static readonly string Leaderboard_TimeAttack_1601_1800 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1601_1800";
  public static readonly string Leaderboard_TimeAttack_1801_2000 = "YOUR_LEADERBOARD_ID_TIME_ATTACK_1801_2000";
}

namespace Allanex.Service
{
    /// <summary>
    /// Opens the EXP leaderboard and submits scores to it and to time-attack leaderboards.
    /// Initialize must supply the owning GameService before SubmitExpLeaderScore is used.
    /// </summary>
    public class GameServiceLeaderboard
    {
        private GameService gameService;

        /// <summary>
        /// Holds the leaderboard id while a time-attack report is waiting for its callback, and is
        /// empty at all other times.
        /// </summary>
        private string curTimeAttackLeaderboardID = string.Empty;

        public void Initialize(GameService gameService)
        {
            this.gameService = gameService;
        }

        /// <summary>
        /// 리더보드 UI 요청
        /// </summary>
        public void ShowUI()
        {
            // Always opens the EXP leaderboard with the all-time scope.
            NPBinding.GameServices.ShowLeaderboardUIWithID(
                GameServiceIds.Leaderboard_ExpLeader,
                eLeaderboardTimeScope.ALL_TIME,
                (string _error) =>
                {
                }
                                                            );

        }

        /// <summary>
        /// 리더보드 기록 제출
        /// </summary>
        /// <param name="score">Score.</param>
        public void SubmitExpLeaderScore(long score)
        {
            if (!(gameService.IsConnect))
                return;

            NPBinding.GameServices.ReportScoreWithGlobalID(
                GameServiceIds.Leaderboard_ExpLeader,
                score,
                onFinishSubmitScore
                );
        }

        public void SubmitTimeAttackElapsedTime(string leaderboardID, double elapsedTime)
        {
            curTimeAttackLeaderboardID = leaderboardID;
            // Convert.ToInt64 rounds to the nearest whole number, and halves go to the even
            // neighbour. For example, 12.5 becomes 12 and 13.5 becomes 14, so any fraction of the
            // time is lost.
            long elapsedTimeToLong = Convert.ToInt64(elapsedTime);

            NPBinding.GameServices.ReportScoreWithGlobalID(
                leaderboardID,
                elapsedTimeToLong,
                onFinishSubmitTimeAttackRecord
                );
        }

        private void onFinishSubmitScore(bool isSuccess, string errorMsg)
        {
        }

        private void onFinishSubmitTimeAttackRecord(bool isSuccess, string errorMsg)
        {
            // The id is cleared whether or not the report succeeded.
            curTimeAttackLeaderboardID = string.Empty;
        }
    }
}
