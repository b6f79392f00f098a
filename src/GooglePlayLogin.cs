using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Controls native Google Play Login.
/// </summary>
public class GooglePlayLogin : MonoBehaviour
{
    private static System.Action<bool> m_OnLoginSuccess;
    private static System.Action<bool> m_OnLoginFailed;

    /// <summary>
    /// On Android, Activate must run before Authenticate so that Social routes to Google Play
    /// Games. On iOS, Social already targets Game Center. The login result is ignored on both.
    /// </summary>
    private void Start()
    {
        // Android
        if (Application.platform == RuntimePlatform.Android)
        {
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();

            // Authenticate user with Google Play Games
            Social.localUser.Authenticate((bool success) =>
            {

            });
        }

        // iOS
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Authenticate user with Game Center
            Social.localUser.Authenticate((bool success) =>
            {

            });
        }
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Shows the native Leaderboard UI.
    /// </summary>
    public void ShowLeaderboardUIButton()
    {
        // Goes through whichever Social platform is active: Google Play Games on Android once
        // Start has run, Game Center on iOS.
        Social.ShowLeaderboardUI(); // New API.

        // Reference for more Leaderboard API functions: https://docs.unity3d.com/Manual/Leaderboard.html
    }

    /// <summary>
    /// Shows the native Achievements UI.
    /// </summary>
    public void ShowAchievementsUIButton()
    {
        Social.ShowAchievementsUI(); // New API.

        // Reference for more Achievement API functions: https://docs.unity3d.com/Manual/Achievements.html
    }
}
