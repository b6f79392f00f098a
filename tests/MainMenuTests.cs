/*
 * Boots the menu through the host on a chosen platform and checks the opening screen, the daily ad
 * reward and the empty game-services lists. The "ad" command sets how the next ad ends before
 * Watch Ad is clicked. Restart quits and boots again on the same prefs file to show what was kept.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>MainMenu's jobs, through the example host.</summary>
public class MainMenuTests : Play
{
    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    [InlineData(RuntimePlatform.WindowsPlayer, false)]
    public void OpeningShowsTheMenuSignedInWithTheSavedBalance(RuntimePlatform platform, bool signedIn)
    {
        File.WriteAllText(prefs, "PlayerCoins\ti\t42\nPlayerJewels\ti\t3\n");
        Boot(platform);
        // "show" prints each object with its position and its text or kind. Google Play Games is
        // active only on Android, while iPhone is signed in too.
        Run("show");
        string screen = Said();
        Assert.Contains("sound: Menu Music", screen);
        Assert.Contains("Play (0, 0) button", screen);
        Assert.Contains("Coins (0, 0) \"42\"", screen);
        Assert.Contains("Jewels (0, 0) \"3\"", screen);
        Assert.Equal(signedIn, Social.localUser.authenticated);
        Assert.Equal(platform == RuntimePlatform.Android, Social.Active is GooglePlayGames.PlayGamesPlatform);
    }

    [Fact]
    public void AFinishedAdGivesOneRewardOnceADay()
    {
        Boot();
        Run("ad finished", "click Watch Ad");
        // The reward is either 20 to 199 coins or 1 to 2 jewels. The regex captures the amount and
        // which currency was paid.
        Match reward = Regex.Match(TextOf("Reward Text"), @"^You Earned (\d+) (Coins!|Jewels)$");
        Assert.True(reward.Success, TextOf("Reward Text"));
        int amount = int.Parse(reward.Groups[1].Value);
        bool coins = reward.Groups[2].Value == "Coins!";
        Assert.InRange(amount, coins ? 20 : 1, coins ? 199 : 2);
        Assert.Equal(amount, coins ? PlayerStats.instance.GetPlayerCoins() : PlayerStats.instance.GetPlayerJewels());
        Assert.Contains((coins ? "PlayerCoins" : "PlayerJewels") + "\ti\t" + amount, Saved);
        // Once the reward is given, the Daily Reward object is gone. After the restart it exists
        // but is inactive, so the same day gives no second reward.
        Assert.Null(Find("Daily Reward"));
        Run("click Close Reward");
        Assert.False(Find("Reward Popup").activeSelf);

        Restart();
        Assert.False(Find("Daily Reward").activeSelf);
        Assert.Equal(amount.ToString(), TextOf(coins ? "Coins" : "Jewels"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "skipped")]
    [InlineData(RuntimePlatform.Android, "failed")]
    [InlineData(RuntimePlatform.WindowsPlayer, "finished")]
    public void NoRewardUnlessTheAdIsWatchedToTheEnd(RuntimePlatform platform, string ending)
    {
        Boot(platform);
        Run("ad " + ending, "click Watch Ad");
        // Only Android shows the rewarded ad. A skipped or failed ad gives nothing and stores no
        // LastDate.
        Assert.Equal(platform == RuntimePlatform.Android, Said().Contains("ad: rewardedVideo"));
        Assert.False(Find("Reward Popup").activeSelf);
        Assert.True(Find("Daily Reward").activeSelf);
        Assert.Equal(0, PlayerStats.instance.GetPlayerCoins() + PlayerStats.instance.GetPlayerJewels());
        Assert.Equal("", PlayerPrefs.GetString("LastDate"));
    }

    [Fact]
    public void LeaderboardAndAchievementsStartEmpty()
    {
        Boot();
        Said();
        Run("click Leaderboard", "click Achievements");
        Assert.Equal("Leaderboards: none\nAchievements: none\n", Said().Replace("\r", ""));
    }
}
