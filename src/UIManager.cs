/*
 * Runs the in-game HUD and game-over screen from one scene-wide instance. Each frame Update reads
 * distance and fruit counts from the Sloth-tagged object's SlothController, writes them to the
 * texts, recomputes the coin total, checks achievements and updates the stored best distance.
 * IfGameOver shows the game-over elements that Awake hid, posts the distance to the platform
 * leaderboard, disables the pause and fly buttons and saves the earned coins. Leaderboard and
 * achievement calls go through Social, only on Android or iOS.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
/// <summary>
/// Holds the Android leaderboard ID used by PostRecord.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_furthest_distance_travelled = "LEADERBOARD_ID_PLACEHOLDER"; 
}

public class UIManager : MonoBehaviour {

    /// <summary>
    /// Set by the first UIManager to wake, and a later copy destroys its object.
    /// </summary>
    public static UIManager instance = null;

    public Text DistanceTravelledText;
    public Text GameOverDistanceTravelled;
    public Text PointsEarnedText;
    public Text HighestDistanceTravelledText;
    public Text BananasCollectedText;
    public Text StrawberriesCollectedText;
    public Text GrapesCollectedText;
    public Text pauseText;
    public bool paused = false;
    public GameObject pausePanel;
    public Button pauseButton;
    public Button flyButton;
    public GameObject newRecordBox;

    /// <summary>
    /// Update recomputes this every frame and IfGameOver reads it, so the coins paid are those from
    /// the latest Update.
    /// </summary>
    public float pointsEarned;
    int slothDistanceTravelled;
    int bananasCollected;
    int strawberriesCollected;
    int grapesCollected;
    

    public GameObject[] GameOverElements;

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // The game-over elements start hidden until IfGameOver shows them.
        for (int i = 0; i < GameOverElements.Length; i++)
        {
            GameOverElements[i].SetActive(false);
        }
    }
    

    // Use this for initialization
    void Start () {

    }

     //Update is called once per frame
    void Update () {
        // An object tagged Sloth with a SlothController must exist on every frame this runs.
        slothDistanceTravelled = (int)GameObject.FindGameObjectWithTag("Sloth").GetComponent<SlothController>().distanceTravelled;
        bananasCollected = GameObject.FindGameObjectWithTag("Sloth").GetComponent<SlothController>().bananasCollected;
        grapesCollected = GameObject.FindGameObjectWithTag("Sloth").GetComponent<SlothController>().grapesCollected;
        strawberriesCollected = GameObject.FindGameObjectWithTag("Sloth").GetComponent<SlothController>().strawberriesCollected;


        DistanceTravelledText.text = slothDistanceTravelled.ToString("F0") + " FT";
        BananasCollectedText.text = "X " + bananasCollected.ToString();
        StrawberriesCollectedText.text = "X " + strawberriesCollected.ToString();
        GrapesCollectedText.text = "X " + grapesCollected.ToString();



        // Integer division drops the remainder, so 157 ft, 3 bananas, 2 strawberries and 1 grape
        // give 15 + 3 + 4 + 5 = 27 coins.
        pointsEarned = (slothDistanceTravelled / 10) + bananasCollected*1 + strawberriesCollected*2 + grapesCollected*5;
        PointsEarnedText.text = "You've Earned " + pointsEarned.ToString() + " Coins";
        GameOverDistanceTravelled.text = "Distance Travelled " + slothDistanceTravelled.ToString("F0") + " FT";
        
        FruitCollectedAchievementCheck();
        PointsAchievementCheck();
        //Record Check!
        if (slothDistanceTravelled >= PlayerStats.instance.GetPlayerHighestDistance())
        {
            // Matching the best distance also counts as a record and shows the record box, and on
            // each such frame the best is written to PlayerPrefs.
            PlayerStats.instance.SetPlayerHighestDistance(slothDistanceTravelled);
            PlayerPrefs.SetFloat("PlayerHighestDistance", PlayerStats.instance.GetPlayerHighestDistance());
            newRecordBox.SetActive(true);
            HighestDistanceTravelledText.text = "Record! : " + PlayerPrefs.GetFloat("PlayerHighestDistance").ToString("F0") + " FT!";
        } 
        else
        {
            // Below the best, the box is hidden and the text shows the stored best.
            newRecordBox.SetActive(false);
            HighestDistanceTravelledText.text = "Record: " + PlayerPrefs.GetFloat("PlayerHighestDistance").ToString("F0") + " FT!";
        }
    }

    public void IfGameOver()
    {
        for (int i = 0; i < GameOverElements.Length; i++)
        {
            GameOverElements[i].SetActive(true);
        }
        // Posts the distance from the most recent Update.
        PostRecord(slothDistanceTravelled);
        pauseButton.interactable = false;
        flyButton.interactable = false;
        //Sloth earns some coins!
        PlayerStats.instance.IncrementPlayerCoins((int)pointsEarned);
        PlayerPrefs.SetInt("PlayerCoins", PlayerStats.instance.GetPlayerCoins());
        PlayerPrefs.Save();
    }

   public void PauseGame()
    {
        pauseText.text = "Pause";
        // Freezes time-scaled motion, and ChangeScene resets timeScale to 1.
        Time.timeScale = 0f;
        pausePanel.SetActive(true);
        paused = !paused;
    }
   public void PostRecord(int record)
    {
        //if it's android then do "Android Highscores"
       if(Application.platform == RuntimePlatform.Android)
        {
            // A failure is only logged, and a success does nothing.
            Social.ReportScore(record, GPGSIds.leaderboard_furthest_distance_travelled, (bool reportScoreSuccess) => {

                if (reportScoreSuccess)
                {
                }
                else
                {
                    Debug.Log("Score reporting failure");
                }
            });
        }
        //if its ios then do iOS Highscores
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Sends the same report on iOS, using the Game Center leaderboard ID.
            Social.ReportScore(record, "grp.furthestdistancetravelled", (bool reportScoreSuccess) => {
                // handle success or failure
                if (reportScoreSuccess)
                {
                }
                else
                {
                    Debug.Log("Score reporting failure");
                }
            });
        }

    }
    public  void FruitCollectedAchievementCheck()
    {
        
        // The total must be more than 500 fruit, so exactly 500 does not count, and progress 100
        // marks the achievement complete.
        if(strawberriesCollected + bananasCollected + grapesCollected > 500)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", 100.0, (bool success) => {
                    
                });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.hungrySloth", 100.0, (bool success) => {
                });
            }
        }
    }
    public void PointsAchievementCheck()
    {

        // Uses the current frame's coin total, and once it is above 500 this reports full progress
        // on the platform's achievement.
        if (pointsEarned > 500) 
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", 100.0, (bool success) => {

                });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.slothKing", 100.0, (bool success) => {
                });
            }
        }
    }

}
