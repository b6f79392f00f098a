/*
 * Shows the jewel purchase panel and adds fixed amounts of jewels to PlayerStats. Each purchase
 * stores the new total under PlayerJewels and saves PlayerPrefs at once.
 */
using UnityEngine;

public class PurchaseJewels : MonoBehaviour
{
    public GameObject buyJewelPanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DisplayBuyJewelsPanel()
    {
        buyJewelPanel.SetActive(true);
    }

    public void Purchase20Jewels()
    {
        PlayerStats.instance.IncrementPlayerJewels(20);
        // The total is read back from PlayerStats after the increment, so a player holding 30
        // jewels has 50 stored.
        PlayerPrefs.SetInt("PlayerJewels", PlayerStats.instance.GetPlayerJewels());
        PlayerPrefs.Save();
    }

    public void Purchase50Jewels()
    {
        PlayerStats.instance.IncrementPlayerJewels(50);
        PlayerPrefs.SetInt("PlayerJewels", PlayerStats.instance.GetPlayerJewels());
        PlayerPrefs.Save();
    }
}
