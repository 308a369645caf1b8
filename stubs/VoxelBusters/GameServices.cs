// Stand-in for VoxelBusters GameServices (leaderboards, achievements): no player is signed in, so every request
// answers through its callback with an error.
namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME,
    }

    public abstract class Achievement
    {
        public abstract string Identifier { get; }
    }

    public class GameServices
    {
        public delegate void GameServiceViewClosed(string _error);
        public delegate void ReportProgressCompletion(bool _success, string _error);
        public delegate void ReportScoreCompletion(bool _success, string _error);

        private const string NotAuthenticated = "Game services are not available: local player is not authenticated.";

        public void ShowAchievementsUI(GameServiceViewClosed _onCompletion)
        {
            _onCompletion?.Invoke(NotAuthenticated);
        }

        public void ShowLeaderboardUIWithID(string _leaderboardID, eLeaderboardTimeScope _timeScope, GameServiceViewClosed _onCompletion)
        {
            _onCompletion?.Invoke(NotAuthenticated);
        }

        public void ReportProgressWithID(string _achievementID, double _progress, ReportProgressCompletion _onCompletion)
        {
            _onCompletion?.Invoke(false, NotAuthenticated);
        }

        public void ReportScoreWithGlobalID(string _leaderboardGID, long _score, ReportScoreCompletion _onCompletion)
        {
            _onCompletion?.Invoke(false, NotAuthenticated);
        }
    }
}
