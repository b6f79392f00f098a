/*
 * Each frame, copies the player's jewel and coin totals from PlayerStats into the two UI texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Currency : MonoBehaviour
{
    public Text jewelAmount;
    public Text coinAmount;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        jewelAmount.text = PlayerStats.instance.GetPlayerJewels().ToString();
        coinAmount.text = PlayerStats.instance.GetPlayerCoins().ToString();
    }
}
