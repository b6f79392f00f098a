/*
 * Grants a once-a-day random reward for watching an ad to the end. Start sets up the ads SDK for
 * the running mobile platform and records today's date. StartAd shows an ad. Its completion
 * callback stamps that date into the LastDate pref, destroys the daily reward box and pays coins
 * or jewels through PlayerStats. Update hides the box while the stored date matches the recorded
 * one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using UnityEngine.UI;

public class AdReward : MonoBehaviour
{
    public GameObject dailyRewardBox;
    public GameObject adRewardPopupbox;
    public Text randomBoxText;
    /// <summary>
    /// Set once in Start, so the daily check and the stored stamp both use the short date of that
    /// moment, not the live clock.
    /// </summary>
    private DateTime today;

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Advertisement.Initialize("YOUR_ANDROID_GAME_ID", true);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Advertisement.Initialize("YOUR_IOS_GAME_ID", true);
        }
        today = System.DateTime.Now;
    }

    private void Update()
    {
        // After the callback destroys the box, Unity's null check reads false and this stops
        // running.
        if (dailyRewardBox != null && today.ToString("d") == PlayerPrefs.GetString("LastDate"))
        {
            dailyRewardBox.SetActive(false);
        }
    }

    public void StartAd(string zone)
    {
        // An empty zone becomes null, so IsReady and Show fall back to the default placement.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // When the ad is not ready nothing shows and the callback never runs, so no reward is
        // given.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                PlayerPrefs.SetString("LastDate", today.ToString("d"));

                Destroy(dailyRewardBox);
                adRewardPopupbox.SetActive(true);
                // Integer Range excludes its upper bound, so this gives 0 (coins, 20 to 199) or 1
                // (jewels, 1 or 2).
                int RandomRewardOption = UnityEngine.Random.Range(0, 2);
                if (RandomRewardOption == 0)
                {
                    int RandomCoinReward = UnityEngine.Random.Range(20, 200);
                    randomBoxText.text = "You Earned " + RandomCoinReward + " Coins!";
                    PlayerStats.instance.IncrementPlayerCoins(RandomCoinReward);
                    PlayerPrefs.SetInt("PlayerCoins", PlayerStats.instance.GetPlayerCoins());
                    PlayerPrefs.Save();
                }
                if (RandomRewardOption == 1)
                {
                    int RandomJewelReward = UnityEngine.Random.Range(1, 3);
                    randomBoxText.text = "You Earned " + RandomJewelReward + " Jewels";
                    PlayerStats.instance.IncrementPlayerJewels(RandomJewelReward);
                    PlayerPrefs.SetInt("PlayerJewels", PlayerStats.instance.GetPlayerJewels());
                    PlayerPrefs.Save();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped.");
                break;
            case ShowResult.Failed:
                Debug.Log("Failed");
                break;
        }
    }

    private IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
        // Waits one frame before polling isShowing so the ad has started; the saved timeScale is
        // then put back.
        yield return null;
        while (Advertisement.isShowing)
        {
            yield return null;
        }
        Time.timeScale = currentTimeScale;
    }

    private IEnumerator ShowAdWhenReady()
    {
        while (!Advertisement.IsReady())
        {
            yield return null;
        }
        // Show gets no options here, so no reward callback follows.
        Advertisement.Show();
    }
}
