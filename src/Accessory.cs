using UnityEngine;

/// <summary>
/// Holds shop data for one accessory. Start and Update do nothing, so every field comes from the
/// Inspector or from other scripts.
/// </summary>
public class Accessory : MonoBehaviour
{
    public enum accessoryType
    {
        HeadAccessory,
        BackAccessory,
        TailAccessory,
        WingAccessory,
        EyeAccessory,
        CapeAccessory
    }

    public int accessoryNumber;
    public accessoryType Accessories;

    public string accessoryName;
    public int accessoryCostInCoins;
    public int accessoryCostInJewels;
    public bool purchased;

    public float staminaStatIncrease;
    public float flyingSpeedIncrease;
    public float swimingSpeedIncrease;
    public float walkingSpeedIncrease;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
