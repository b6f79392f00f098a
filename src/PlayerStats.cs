/*
 * Keeps the player's distance record, coins, jewels, audio mute flags and chosen accessories in
 * one persistent object, loading them from PlayerPrefs when it wakes. Awake loads the saved values
 * through Init and keeps the first instance across scene loads, removing later ones. Start then
 * turns each saved slot number into an equipped accessory by searching the inspector-filled
 * arrays, so it relies on Init having run first. Update checks the distance record against fixed
 * thresholds every frame. The other achievement checks are never called by this class; they read
 * the purchased flags that Init restored, and every report goes through Unity's Social API on
 * Android or iPhone only.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

//Component that holds all player stats. Jewels, Coins, Distance, and can access equipped items.
public class PlayerStats: MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake, and other scripts reach the shared stats through it.
    /// </summary>
    public static PlayerStats instance = null;
    //Used to store data between scenes
    [SerializeField]
    private float playerHighestDistance;
    /// <summary>
    /// These serialized values can be set in the inspector, but Init replaces them with PlayerPrefs
    /// values in Awake, and a missing key yields 0.
    /// </summary>
    [SerializeField]
    private int playerCoins;
    [SerializeField]
    private int playerJewels;

    /// <summary>
    /// Set in Start from the saved slot numbers; if no entry in the matching array has that number,
    /// the inspector value stays.
    /// </summary>
    public Accessory equippedHeadAccessory;
    public Accessory equippedBackAccessory;
    public Accessory equippedTailAccessory;
    public Accessory equippedWingAccessory;
    public Accessory equippedEyeAccessory;
    public Accessory equippedCapeAccessory;
    //lists for the accessories, in the editor. we drag in all the equipable items
    public Accessory[] headItems;
    public Accessory[] backItems;
    public Accessory[] tailItems;
    public Accessory[] wingItems;
    public Accessory[] eyeItems;
    public Accessory[] capeItems;
    public Accessory[] allItems;
    //variables for the accessories after loading from the player prefs
    private int headItemNumber;
    private int backItemNumber;
    private int tailItemNumber;
    private int wingItemNumber;
    private int eyeItemNumber;
    private int capeItemNumber;

    //additional data to store
    public int sceneNumber;

    //audio
    public int soundEffectMute;
    /// <summary>
    /// Loaded as ints from PlayerPrefs; nothing in this class reads them again, so other scripts
    /// decide what the values mean.
    /// </summary>
    public int musicMute;

    // Getter and Setters for all data

    public float GetPlayerHighestDistance()
    {
        return playerHighestDistance;
    }
    public void SetPlayerHighestDistance(float distance)
    {
        // Stores the value as given, without comparing it to the current record, so the caller
        // decides whether it is a new best.
        playerHighestDistance = distance;
    }
    public int GetPlayerCoins()
    {
        return playerCoins;
    }
    public void IncrementPlayerCoins(int amountToIncrement)
    {
        // Adds the amount with no upper bound or sign check.
        playerCoins += amountToIncrement;
    }
    public void DecrementPlayerCoins(int amountToDecrement)
    {
        // A request larger than the balance is ignored as a whole rather than clamped, so with 30
        // coins a cost of 50 leaves 30, and the caller gets no signal.
        if (amountToDecrement > playerCoins)
        {
            return;
        }
        playerCoins -= amountToDecrement;
    }
    public void SetPlayerCoins(int amountToSetTo)
    {
        // Direct assignment with no check, unlike DecrementPlayerCoins.
        this.playerCoins = amountToSetTo;
    }
    public int GetPlayerJewels()
    {
        return playerJewels;
    }
    public void IncrementPlayerJewels(int amountToIncrement)
    {
        playerJewels += amountToIncrement;
    }
    public void DecrementPlayerJewels(int amountToDecrement)
    {
        // Same rule as coins: with 5 jewels, removing 8 does nothing, while removing 5 leaves 0.
        if (amountToDecrement > playerJewels)
        {
            return;
        }
        playerJewels -= amountToDecrement;
    }

    private void Awake()
    {
        // Init runs before the singleton test, so a duplicate instance also reads PlayerPrefs and
        // marks allItems entries before it is destroyed.
        Init();
        //Singleton pattern
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            //if there is another singleton of the player in the scene, it will destroy the new one
            Destroy(gameObject);
        }
        // The duplicate reaches this line too, but Destroy removes it at the end of the frame, so
        // only the first instance survives scene changes.
        DontDestroyOnLoad(gameObject);
    }
    
    void Start()
    {
        //we initialize the equipped accessories. 
        for (int i = 0; i < headItems.Length; i++)
        {
            // The loop keeps going after a match, so if two entries share a number, the later one
            // wins.
            if (headItemNumber == headItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedHeadAccessory = headItems[i].GetComponent<Accessory>();
            }
        }

        for (int i = 0; i < backItems.Length; i++)
        {
            if (backItemNumber == backItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedBackAccessory = backItems[i].GetComponent<Accessory>();
            }
        }

        for (int i = 0; i < tailItems.Length; i++)
        {
            if (tailItemNumber == tailItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedTailAccessory = tailItems[i].GetComponent<Accessory>();
            }
        }

        for (int i = 0; i < wingItems.Length; i++)
        {
            if (wingItemNumber == wingItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedWingAccessory = wingItems[i].GetComponent<Accessory>();
            }
        }

        for (int i = 0; i < eyeItems.Length; i++)
        {
            if (eyeItemNumber == eyeItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedEyeAccessory = eyeItems[i].GetComponent<Accessory>();
            }
        }

        for (int i = 0; i < capeItems.Length; i++)
        {
            if (capeItemNumber == capeItems[i].GetComponent<Accessory>().accessoryNumber)
            {
                equippedCapeAccessory = capeItems[i].GetComponent<Accessory>();
            }
        }
    }

    void Update()
    {
        // Runs every frame, so each threshold already passed is reported again on every frame
        // while the record stays above it.
        DistanceAchievementCheck();
    }

    void Init()
    {
        //Load data from Player Prefs
        //headAccessories in Game
        headItemNumber = PlayerPrefs.GetInt("HeadAccessoryNumber");
        //backAccessories in Game
        backItemNumber = PlayerPrefs.GetInt("BackAccessoryNumber");
        //tailAccessories in Game
        tailItemNumber = PlayerPrefs.GetInt("TailAccessoryNumber");
        //wingAccessories in Game
        wingItemNumber = PlayerPrefs.GetInt("WingAccessoryNumber");
        //eyeAccessories in Game
        eyeItemNumber = PlayerPrefs.GetInt("EyeAccessoryNumber");
        //capeAccessories in Game
        capeItemNumber = PlayerPrefs.GetInt("CapeAccessoryNumber");
        //non-accessory data -----
        //playerstats in Playerstats script
        playerHighestDistance = PlayerPrefs.GetFloat("PlayerHighestDistance");
        // Coins and jewels come back as saved; with no saved keys, both start at 0.
        playerCoins = PlayerPrefs.GetInt("PlayerCoins");
        playerJewels = PlayerPrefs.GetInt("PlayerJewels");
        //musicMute in PlayerStats script
        musicMute = PlayerPrefs.GetInt("MusicMute");
        //sfx mute in PlayerStats script
        soundEffectMute = PlayerPrefs.GetInt("SoundEffectMute");

        //make sure we know which items have been purchased
        for (int i = 0; i < allItems.Length; i++)
        {
            // Each item's purchase is keyed by its accessoryName, and only a stored value of
            // exactly 1 counts. Init only ever sets the flag to true, so an item not saved as
            // purchased keeps whatever purchased value it already had.
            if (PlayerPrefs.GetInt(allItems[i].accessoryName) == 1)
            {
                allItems[i].purchased = true;
            }
        }
    }
    
    public void DistanceAchievementCheck()
    {
        // The thresholds are strict and independent, not else-if: a record of 750 reports the 100,
        // 500 and 700 achievements, and a record of exactly 100 reports none.
        if (playerHighestDistance > 100)
        {
            // Android and iPhone use different identifiers for the same achievement, and on any
            // other platform nothing is reported. Progress 100 marks the achievement complete, and
            // the empty callback ignores the result.
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_BABY_STEPS", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.babySteps", 100, (bool success) => { });
            }
        }
        if (playerHighestDistance > 500)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_YOURE_GETTING_THERE", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.youreGettingThere", 100, (bool success) => { });
            }
        }
        if (playerHighestDistance > 700)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_YOURE_ALMOST_THERE", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.youreAlmostThere", 100, (bool success) => { });
            }
        }
        if (playerHighestDistance > 1000)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_HOW_FAR_AM_I_GOING", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.howFarAmIGoing", 100, (bool success) => { });
            }
        }
        if (playerHighestDistance > 2000)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ARE_WE_THERE_YET", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.areWeThereYet", 100, (bool success) => { });
            }
        }
        if (playerHighestDistance > 5000)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SUPER_SLOTH", 100, (bool success) => { });
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ReportProgress("grp.superSloth", 100, (bool success) => { });
            }
        }

    }

    /// <summary>
    /// Each purchased Halo entry starts a scan for a purchased Angel Wings entry, so with one of
    /// each the achievement is reported once, and duplicates of either multiply the reports.
    /// </summary>
    public void AngelicAchievementCheck()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            if (allItems[i].purchased == true && allItems[i].accessoryName == "Halo")
            {
                for (int j = 0; j < allItems.Length; j++)
                {
                    if (allItems[j].purchased == true && allItems[j].accessoryName == "Angel Wings")
                    {
                        Debug.Log("Achievement Sucess");
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ANGELIC", 100, (bool success) => { });
                        }
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            Social.ReportProgress("grp.angelic", 100, (bool success) => { });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports once for every purchased item found, so three purchases send three identical
    /// reports, and with none purchased nothing is sent.
    /// </summary>
    public void FirstPurchaseCheck()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            if (allItems[i].purchased == true)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_PURCHASE", 100, (bool success) => { });
                }
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Social.ReportProgress("grp.firstPurchase", 100, (bool success) => { });
                }
                
            }
        }
    }

    public void TailAchievementCheck()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            // Either tail counts, so owning both reports the achievement twice.
            if ((allItems[i].accessoryName == "Dog Tail" && allItems[i].purchased == true) || (allItems[i].accessoryName == "Cat Tail" && allItems[i].purchased == true))
            {
                Debug.Log("Achievement Sucess");
                if (Application.platform == RuntimePlatform.Android)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_AM_I_STILL_A_SLOTH", 100, (bool success) => { });
                }
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Social.ReportProgress("grp.amIStillASloth", 100, (bool success) => { });
                }
            }
        }
    }

    public void SunglassesAchievementCheck()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            // The name comparison is exact and case-sensitive, so accessoryName must be
            // "Sunglasses" as written.
            if (allItems[i].purchased == true && allItems[i].accessoryName == "Sunglasses")
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TOO_COOL_FOR_SCHOOL", 100, (bool success) => { });
                }
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Social.ReportProgress("grp.tooCoolForSchoolAchievement", 100, (bool success) => { });
                }

            }
        }
    }

    public void AllItemsAchievementCheck()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            // Returns on the first unpurchased item, while an empty allItems array passes straight
            // through and reports the achievement.
            if (allItems[i].purchased == false)
            {
                return;
            }
        }

        Debug.Log("Achievement Sucess");
        if (Application.platform == RuntimePlatform.Android)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_GOLD_DIGGER", 100, (bool success) => { });
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Social.ReportProgress("grp.goldDigger", 100, (bool success) => { });
        }
    }
}
