// Stand-in for Google Play Games (GooglePlayGames): activating it does nothing here; the sign-in and
// leaderboard it would serve are the plain stand-in in UnityEngine.Social.
namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void Activate() { }
    }
}
