// Stand-in for Google Play Games (GooglePlayGames): activating it only marks it active; the sign-in and
// leaderboard it would serve are the plain stand-in in UnityEngine.Social.
namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static bool activated;
        public static void Activate() => activated = true;
    }
}
