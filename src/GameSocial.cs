/*
 * A static wrapper over Unity's Social API, backed by Google Play Games. Authenticate configures
 * and activates PlayGamesPlatform and signs in the local user, but only when ShouldUseSocial is
 * set and the user is not yet signed in. Otherwise the callback is never invoked. RecordScore and
 * ShowLeaderboard act directly when signed in; if not, they authenticate first and act only on
 * success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GameSocial : MonoBehaviour
{
    public static GameSocial instance;

    public static bool ShouldUseSocial = true;

    public static bool isAuthenticated { get { return Social.localUser.authenticated; } }



    public static void Authenticate()
    {
        // The parameterless overload passes a callback that ignores the result.
        Authenticate(success => { });
    }

    public static void Authenticate(System.Action<bool> callback)
    {
        if (ShouldUseSocial && !isAuthenticated)
        {
            // Initialize PlayGamesPlatform
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();


            Social.localUser.Authenticate(callback);
        }
    }

    public static void RecordScore(int score)
    {
        // When ShouldUseSocial is false, Authenticate does nothing and the score is not reported.
        if (isAuthenticated == false)
            Authenticate(success => { if (success) Social.Active.ReportScore(score, "YOUR_LEADERBOARD_ID", success2 => { }); });
        else
            Social.Active.ReportScore(score, "YOUR_LEADERBOARD_ID", success => { });
    }

    public static void ShowLeaderboard()
    {
        if (isAuthenticated == false)
            Authenticate(success => { if (success) Social.ShowLeaderboardUI(); });
        else
            Social.ShowLeaderboardUI();
    }

}
