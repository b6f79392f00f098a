/*
 * Equips and unequips accessories in six slots: head, tail, eye, wing, back and cape. Each button
 * handler plays a click sound, then scans that slot's item array in PlayerStats for entries whose
 * accessory number matches the Accessory on this object or a parent. On a match it opens the
 * confirmation panel with this item's name. It then sets or clears the slot's equipped reference
 * in PlayerStats and writes or deletes the slot's number in PlayerPrefs. The six equip and unequip
 * pairs differ only in array, field and key.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipItem : MonoBehaviour
{
    public GameObject equipItemPanel;
    public Text equipItemText;

    void Awake()
    {
        // Hidden on load, so it appears only after a handler finds a match.
        equipItemPanel.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Example: if this item's number is 3 and headItems[2] carries number 3, the head slot becomes
    /// headItems[2] and HeadAccessoryNumber is set to 3. If no entry matches, only the sound plays.
    /// </summary>
    public void ButtonEquipHeadItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.headItems.Length; i++)
        {
            // Every array entry, and this object or a parent, must have an Accessory component or
            // the lookup throws. The loop does not stop at a match, so with duplicate numbers each
            // match runs and the last one stays equipped.
            if (PlayerStats.instance.headItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                // Stores the array's own GameObject rather than this button's, so PlayerStats
                // refers to the listed item.
                PlayerStats.instance.equippedHeadAccessory = PlayerStats.instance.headItems[i];
                // The number, not the GameObject, is what PlayerPrefs keeps for this slot.
                PlayerPrefs.SetInt("HeadAccessoryNumber", PlayerStats.instance.headItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Clears the head slot whenever this item's number appears in headItems, whether or not this
    /// item is the one equipped.
    /// </summary>
    public void ButtonUnequipHeadItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.headItems.Length; i++)
        {
            if (PlayerStats.instance.headItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedHeadAccessory = null;
                // After deletion, a later GetInt on this key returns its default value.
                PlayerPrefs.DeleteKey("HeadAccessoryNumber");
            }
        }
    }

    /// <summary>
    /// Same flow as the head handler, run against tailItems and TailAccessoryNumber.
    /// </summary>
    public void ButtonEquipTailItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.tailItems.Length; i++)
        {
            if (PlayerStats.instance.tailItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedTailAccessory = PlayerStats.instance.tailItems[i];
                PlayerPrefs.SetInt("TailAccessoryNumber", PlayerStats.instance.tailItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Tail version of the head unequip. It also clears the slot no matter which tail item is
    /// equipped.
    /// </summary>
    public void ButtonUnequipTailItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.tailItems.Length; i++)
        {
            if (PlayerStats.instance.tailItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedTailAccessory = null;
                PlayerPrefs.DeleteKey("TailAccessoryNumber");
            }
        }
    }

    /// <summary>
    /// Eye slot equip: matches against eyeItems, sets equippedEyeAccessory and stores
    /// EyeAccessoryNumber.
    /// </summary>
    public void ButtonEquipEyeItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.eyeItems.Length; i++)
        {
            if (PlayerStats.instance.eyeItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedEyeAccessory = PlayerStats.instance.eyeItems[i];
                PlayerPrefs.SetInt("EyeAccessoryNumber", PlayerStats.instance.eyeItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Clears equippedEyeAccessory and deletes EyeAccessoryNumber once a matching eyeItems entry is
    /// found. With no match, the slot stays as it was.
    /// </summary>
    public void ButtonUnequipEyeItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.eyeItems.Length; i++)
        {
            if (PlayerStats.instance.eyeItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedEyeAccessory = null;
                PlayerPrefs.DeleteKey("EyeAccessoryNumber");
            }
        }
    }

    /// <summary>
    /// Wing slot equip, using wingItems and WingAccessoryNumber.
    /// </summary>
    public void ButtonEquipWingItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.wingItems.Length; i++)
        {
            if (PlayerStats.instance.wingItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedWingAccessory = PlayerStats.instance.wingItems[i];
                PlayerPrefs.SetInt("WingAccessoryNumber", PlayerStats.instance.wingItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Wing slot unequip: same match rule, then clears equippedWingAccessory and removes its key.
    /// </summary>
    public void ButtonUnequipWingItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.wingItems.Length; i++)
        {
            if (PlayerStats.instance.wingItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedWingAccessory = null;
                PlayerPrefs.DeleteKey("WingAccessoryNumber");
            }
        }
    }

    /// <summary>
    /// Back slot equip over backItems, storing BackAccessoryNumber.
    /// </summary>
    public void ButtonEquipBackItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.backItems.Length; i++)
        {
            if (PlayerStats.instance.backItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedBackAccessory = PlayerStats.instance.backItems[i];
                PlayerPrefs.SetInt("BackAccessoryNumber", PlayerStats.instance.backItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Back slot unequip, clearing equippedBackAccessory and BackAccessoryNumber.
    /// </summary>
    public void ButtonUnequipBackItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.backItems.Length; i++)
        {
            if (PlayerStats.instance.backItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedBackAccessory = null;
                PlayerPrefs.DeleteKey("BackAccessoryNumber");
            }
        }
    }


    /// <summary>
    /// Cape slot equip over capeItems, storing CapeAccessoryNumber. The panel text takes the name
    /// from this object's Accessory, not from the array entry.
    /// </summary>
    public void ButtonEquipCapeItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.capeItems.Length; i++)
        {
            if (PlayerStats.instance.capeItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have equipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedCapeAccessory = PlayerStats.instance.capeItems[i];
                PlayerPrefs.SetInt("CapeAccessoryNumber", PlayerStats.instance.capeItems[i].GetComponent<Accessory>().accessoryNumber);
            }
        }
    }
    /// <summary>
    /// Cape slot unequip. With duplicate matches the panel text is just set again to the same
    /// words.
    /// </summary>
    public void ButtonUnequipCapeItem()
    {
        AudioManager.instance.Play("MenuButton2");
        for (int i = 0; i < PlayerStats.instance.capeItems.Length; i++)
        {
            if (PlayerStats.instance.capeItems[i].GetComponent<Accessory>().accessoryNumber == GetComponentInParent<Accessory>().accessoryNumber)
            {
                equipItemPanel.SetActive(true);
                equipItemText.text = "You have unequipped " + GetComponentInParent<Accessory>().accessoryName + " !";
                PlayerStats.instance.equippedCapeAccessory = null;
                PlayerPrefs.DeleteKey("CapeAccessoryNumber");
            }
        }
    }
}
