using UnityEngine;
using UnityEngine.UI;

public class PurchaseItem : MonoBehaviour 
{   
	public GameObject notEnoughMoneyPanel;
	public Text notEnoughMoneyText;

	public GameObject purchasePanel;
	public Text purchasePanelText;
	public Button yesBtn;
	public Button noBtn;

	public GameObject jewelButton;
	public GameObject coinButton;

	public GameObject equipButton;
	public GameObject unequipButton;


	void Start () 
	{
		
	}

	/// <summary>
	/// Each frame, the purchase buttons are swapped for equip and unequip once this accessory's
	/// name matches a purchased entry in allItems.
	/// </summary>
	void Update()
	{

		for(int i = 0; i < PlayerStats.instance.allItems.Length; i++)
		{
			if(GetComponentInParent<Accessory>().accessoryName == PlayerStats.instance.allItems[i].accessoryName && PlayerStats.instance.allItems[i].purchased == true)
			{
				jewelButton.SetActive(false);
				coinButton.SetActive(false);
				equipButton.SetActive(true);
				unequipButton.SetActive(true);
			}
		}
	}

	public void PurchaseItemWithCoins()
	{
		AudioManager.instance.Play("MenuButton2");
		//If you don't have enough money to buy the item
		if(GetComponentInParent<Accessory>().accessoryCostInCoins > PlayerStats.instance.GetPlayerCoins())
		{
			//Display text stating you don't have enough money.
			notEnoughMoneyPanel.SetActive(true);
			notEnoughMoneyText.text = "Not Enough Coins!";
		}
		else
		{
			//Activate the purchase panel so you can confirm your purchase
			purchasePanel.SetActive(true);
			purchasePanelText.text = "Would you like to purchase " + GetComponentInParent<Accessory>().accessoryName + " ?";

			//Clear the listeners an earlier unconfirmed click left on the shared buttons
			yesBtn.onClick.RemoveAllListeners();
			noBtn.onClick.RemoveAllListeners();

			//if the user clicks yesBtn then decrement the user coins by the cost of the item.
			yesBtn.onClick.AddListener(() =>
			{
				DecrementPlayerCoins(GetComponentInParent<Accessory>().accessoryCostInCoins);
			});

			//if the user clicks noBtn call the DeactivatePurchasePanel method.
			noBtn.onClick.AddListener(DeactivatePurchasePanel);

			
		}
	}

	public void PurchaseItemWithJewels()
	{
		AudioManager.instance.Play("MenuButton2");
		//If you don't have enough money to buy the item
		if(GetComponentInParent<Accessory>().accessoryCostInJewels > PlayerStats.instance.GetPlayerJewels())
		{
			//Display text stating you don't have enough money.
			notEnoughMoneyPanel.SetActive(true);
			notEnoughMoneyText.text = "Not Enough Jewels!";
		}
		else
		{
			//Activate the purchase panel so you can confirm your purchase
			purchasePanel.SetActive(true);
			purchasePanelText.text = "Would you like to purchase " + GetComponentInParent<Accessory>().accessoryName + " ?";

			//Clear the listeners an earlier unconfirmed click left on the shared buttons
			yesBtn.onClick.RemoveAllListeners();
			noBtn.onClick.RemoveAllListeners();

			//if the user clicks yesBtn then decrement the user jewels by the cost of the item.
			yesBtn.onClick.AddListener(() =>
			{
				DecrementPlayerJewels(GetComponentInParent<Accessory>().accessoryCostInJewels);
			});

			//if the user clicks noBtn call the DeactivatePurchasePanel method.
			noBtn.onClick.AddListener(DeactivatePurchasePanel);

			
		}
	}

	void DecrementPlayerCoins(int amountToDecrement)
	{
		AudioManager.instance.Play("PointPickup");
		//Check if user has enough money to continue with purchase
		if(PlayerStats.instance.GetPlayerCoins() < amountToDecrement)
		{
			return;
		}
		else
		{
			//Decrement amount by parameter
			PlayerStats.instance.DecrementPlayerCoins(amountToDecrement);
			//Update Player prefs to reflect the new amount
			PlayerPrefs.SetInt("PlayerCoins",PlayerStats.instance.GetPlayerCoins());
			purchasePanel.SetActive(false);
			jewelButton.SetActive(false);
			coinButton.SetActive(false);
			equipButton.SetActive(true);
			unequipButton.SetActive(true);

			// The item is matched by name. Every allItems entry with the same name is marked
			// purchased and persisted.
			for(int i = 0; i < PlayerStats.instance.allItems.Length; i++)
			{
				if(GetComponentInParent<Accessory>().accessoryName == PlayerStats.instance.allItems[i].accessoryName)
				{
					PlayerStats.instance.allItems[i].purchased = true;

					//Player Achievement checks.
					PlayerStats.instance.AllItemsAchievementCheck();
					PlayerStats.instance.SunglassesAchievementCheck();
					PlayerStats.instance.TailAchievementCheck();
					PlayerStats.instance.AngelicAchievementCheck();
					PlayerStats.instance.FirstPurchaseCheck();

					// Ownership is stored under the accessory name as 1 or 0.
					PlayerPrefs.SetInt(PlayerStats.instance.allItems[i].accessoryName, BoolToInt(PlayerStats.instance.allItems[i].purchased));
					PlayerPrefs.Save();
				}
			}

			//Remove all listeners
			yesBtn.onClick.RemoveAllListeners();
			noBtn.onClick.RemoveAllListeners();


			PlayerPrefs.Save();
		}
	}

	void DecrementPlayerJewels(int amountToDecrement)
	{
		AudioManager.instance.Play("PointPickup");
		//Check if user has enough money to continue with purchase
		if(PlayerStats.instance.GetPlayerJewels() < amountToDecrement)
		{
			return;
		}
		else
		{
			//Decrement amount by parameter
			PlayerStats.instance.DecrementPlayerJewels(amountToDecrement);
			//Update Player prefs to reflect the new amount
			PlayerPrefs.SetInt("PlayerJewels",PlayerStats.instance.GetPlayerJewels());
			purchasePanel.SetActive(false);
			jewelButton.SetActive(false);
			coinButton.SetActive(false);
			equipButton.SetActive(true);
			unequipButton.SetActive(true);
			// Only the jewel path also sets purchased on the parent Accessory itself.
			GetComponentInParent<Accessory>().purchased = true;

			for(int i = 0; i < PlayerStats.instance.allItems.Length; i++)
			{
				if(GetComponentInParent<Accessory>().accessoryName == PlayerStats.instance.allItems[i].accessoryName)
				{
					PlayerStats.instance.allItems[i].purchased = true;

					//Player Achievement checks.
					PlayerStats.instance.AllItemsAchievementCheck();
					PlayerStats.instance.SunglassesAchievementCheck();
					PlayerStats.instance.TailAchievementCheck();
					PlayerStats.instance.AngelicAchievementCheck();
					PlayerStats.instance.FirstPurchaseCheck();

					PlayerPrefs.SetInt(PlayerStats.instance.allItems[i].accessoryName, BoolToInt(PlayerStats.instance.allItems[i].purchased));
					PlayerPrefs.Save();
				}
			}

			//Remove all listeners
			yesBtn.onClick.RemoveAllListeners();
			noBtn.onClick.RemoveAllListeners();

			PlayerPrefs.Save();
		}
	}



	void DeactivatePurchasePanel()
	{
		AudioManager.instance.Play("MenuButton2");
		purchasePanel.SetActive(false);
		//Remove all listeners
		yesBtn.onClick.RemoveAllListeners();
		noBtn.onClick.RemoveAllListeners();
	}

	//Converts a boolean value of true or false
	//into 1 or 0 so it can be stored with PlayerPrefs.SetInt
	int BoolToInt(bool val)
	{
	    if (val == true)
	    {
	        return 1;
	    }
	    else
	    {
	        return 0;
	    }
	}
}
