/*
 * Runs an in-game store. It fades in one CanvasGroup submenu at a time, shows the cash balance
 * kept in PlayerPrefs under "TotalCash", and binds each product's buttons to either a cash
 * purchase or an in-app purchase. Start seeds default PlayerPrefs keys, hides tagged objects for
 * items whose key is 1, opens "Categories" and then binds the buttons through UpdateUISettings.
 * Cash purchases deduct the price and set the item's key. In-app purchases go through
 * Billing.Purchase, whose callback OnPurchasedInapp sets a key or adds cash according to the
 * product id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class StoreUIManager : MonoBehaviour {

	/// <summary>
	/// Matched by GameObject name in OpenSubmenu; every non-matching group is hidden.
	/// </summary>
	public CanvasGroup[] Submenues;
	public GameObject ImageCOin;
	public string currentSubmenu = "Categories";

	/// <summary>
	/// CurrentMenuCG and canShowMenu pass the chosen group from OpenSubmenu to Update, which fades
	/// it in.
	/// </summary>
	CanvasGroup CurrentMenuCG;
	bool canShowMenu;
	public Text TotalPlayerCashTxt;

	public Purchaseables[] totalPurchaseables;
	public CashPack[] totalCashPacks;

	/// <summary>
	/// Non-matching groups are hidden at once, but the match is only flagged here so Update can
	/// fade it in. If no name matches, every group is hidden and the fade state is left unchanged.
	/// If two groups share a name, the last one wins.
	/// </summary>
	public void OpenSubmenu(string Name) 
	{
		foreach (CanvasGroup cg in Submenues) 
		{
			if (cg.gameObject.name == Name) 
			{
				this.currentSubmenu = Name;
				this.CurrentMenuCG = cg;
				this.canShowMenu = true;
			}
			else 
			{
				cg.alpha = 0;
				cg.interactable = false;
				cg.blocksRaycasts = false;
			}
		}
	}

	void Update()
	{
		// The balance is refreshed every frame, so PlayerPrefs changes show up even without
		// calling UpdateCash.
		TotalPlayerCashTxt.text = (PlayerPrefs.GetInt ("TotalCash").ToString ());
		if (this.canShowMenu) {
			// At 5 per second, alpha goes from 0 to 1 in 0.2 s. MoveTowards lands exactly on 1, so
			// the != check ends, and clicks stay blocked until the group is fully shown.
			if (this.CurrentMenuCG.alpha != 1) {
				this.CurrentMenuCG.alpha = Mathf.MoveTowards (this.CurrentMenuCG.alpha, 1f, Time.deltaTime * 5f);
			} else {
				this.CurrentMenuCG.interactable = true;
				this.CurrentMenuCG.blocksRaycasts = true;
				canShowMenu = false;
			}
		}		
	}

	void Start() 
	{
		// Runs before the checks below, so the five weapon keys it sets are already 1 when they
		// are read.
		selectAllGuns ();

		// Each item key maps to a tag: MP5 gun1, AK47 gun2, Shotgun gun3, M4Rifle gun4,
		// SniperRifle gun5, Grenades gun6, UnlockAllGuns gun7.
		if (PlayerPrefs.GetInt("MP5") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun1");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("AK47") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun2");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("Shotgun") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun3");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("M4Rifle") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun4");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("SniperRifle") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun5");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("Grenades") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun6");
			obj.SetActive (false);
		}

		if (PlayerPrefs.GetInt("UnlockAllGuns") == 1)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun7");
			obj.SetActive (false);
		}
			
		// New players start with 15 cash; an existing balance is never overwritten.
		if(!PlayerPrefs.HasKey("TotalCash"))
		{
			//15 Cash given for download
			PlayerPrefs.SetInt("TotalCash",15);
		}

		TotalPlayerCashTxt.text = (PlayerPrefs.GetInt ("TotalCash").ToString ());

		// Defaults are written only when a key is missing; UnlockAllGuns defaults to 0, the others
		// to 1.
		if (!PlayerPrefs.HasKey("MP5"))
		{
			PlayerPrefs.SetInt("MP5",1);
		}
		if (!PlayerPrefs.HasKey("Shotgun"))
		{
			PlayerPrefs.SetInt("Shotgun",1);
		}
		if (!PlayerPrefs.HasKey("M4Rifle"))
		{
			PlayerPrefs.SetInt("M4Rifle",1);
		}
		if (!PlayerPrefs.HasKey("AK47"))
		{
			PlayerPrefs.SetInt("AK47",1);
		}
		if (!PlayerPrefs.HasKey("SniperRifle"))
		{
			PlayerPrefs.SetInt("SniperRifle",1);
		}
		if (!PlayerPrefs.HasKey("Grenades"))
		{
			PlayerPrefs.SetInt("Grenades",1);
		}
		if (!PlayerPrefs.HasKey("UnlockAllGuns"))
		{
			PlayerPrefs.SetInt("UnlockAllGuns",0);
		}

		// The menu opens before the buttons are bound, but the fade only happens in later Update
		// calls.
		OpenSubmenu ("Categories");

		UpdateUISettings ();

	}

	public void selectAllGuns()
	{
		PlayerPrefs.SetInt ("MP5", 1);
		PlayerPrefs.SetInt ("AK47", 1);
		PlayerPrefs.SetInt ("Shotgun", 1);
		PlayerPrefs.SetInt ("M4Rifle", 1);
		PlayerPrefs.SetInt ("SniperRifle", 1);
	}

	/// <summary>
	/// Fills each product's texts and rebinds its buttons. RemoveAllListeners runs first, so
	/// repeated calls replace the code-added handlers instead of stacking them.
	/// </summary>
	void UpdateUISettings()
	{
		for (int i = 0; i < totalPurchaseables.Length; i++) 
		{
			// SetText for Product Info
			totalPurchaseables [i].nameTxt.text = totalPurchaseables [i].name;
			totalPurchaseables [i].detaiksTxt.text = totalPurchaseables [i].details;
			totalPurchaseables [i].localPriceTxt.text = totalPurchaseables [i].LocalValue.ToString();

			// Save local data as temporary objects to pass to the event trigger
			int localPrice = totalPurchaseables [i].LocalValue;
			string nameOfItem = totalPurchaseables [i].ProductID;
			// Adding and Setting for Local Purchase

			totalPurchaseables [i].buyLocalBtn.onClick.RemoveAllListeners ();
			totalPurchaseables [i].buyLocalBtn.onClick.AddListener (
				() => {
					// when the button is clicked, then only the product should trigger
					buyFromLocal(localPrice, nameOfItem); 
				}
			);

			// Save other data for InApp Purchase
			string sku = totalPurchaseables[i].ProductID;
			totalPurchaseables [i].buyInappBtn.onClick.RemoveAllListeners ();
			totalPurchaseables [i].buyInappBtn.onClick.AddListener (
				() => {
					// when the button is clicked, then only the product should trigger
					buyFromInapp (sku); 
				}
			);		
		}//	For Loop Pirchaseable Close

		// Cash packs have no local price, so only the in-app button is bound.
		for (int i = 0; i < totalCashPacks.Length; i++) 
		{
			// SetText for Product Info
			totalCashPacks [i].nameTxt.text = totalCashPacks [i].name;
			totalCashPacks [i].detaiksTxt.text = totalCashPacks [i].details;

			// Save other data for InApp Purchase
			string sku = totalCashPacks[i].ProductID;
			totalCashPacks [i].buyInappBtn.onClick.RemoveAllListeners ();
			totalCashPacks [i].buyInappBtn.onClick.AddListener (
				() => {
					// when the button is clicked, then only the product should trigger
					buyFromInapp (sku); 
				}
			);		
		}//	For Loop Cash pack  

	}

	/// <summary>
	/// Updates the cash.
	/// updatecash() updates the existing totalcash
	/// updatecash(int) adds value to existing totalcash
	/// </summary>

	void UpdateCash()
	{
		TotalPlayerCashTxt.text = (PlayerPrefs.GetInt ("TotalCash").ToString ());
	}

	/// <summary>
	/// Adds value to the stored balance (a negative value subtracts) and shows the result at once.
	/// </summary>
	public void UpdateCash(int value)
	{
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + value);
		TotalPlayerCashTxt.text = (PlayerPrefs.GetInt ("TotalCash").ToString ());
	}

	/// <summary>
	/// If the balance covers value, scans totalPurchaseables for an entry whose ProductID equals
	/// nameOfItem and is one of the known ids, sets that item's key and deducts value. Example:
	/// balance 100, value 40, "ak47" gives AK47 = 1 and balance 60. Otherwise the coin image shows
	/// for 2 seconds.
	/// </summary>
	public void buyFromLocal(int value, string nameOfItem)
	{
		print ("Purchasing by " + value);
		string purchaseMessage = string.Empty;
		if (PlayerPrefs.GetInt ("TotalCash") >= value) 
		{
			for (int i = 0; i < totalPurchaseables.Length; i++) 
			{
				if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("mp5")) {
					PlayerPrefs.SetInt ("MP5", 1);
					// The default 15 applies only when "TotalCash" is missing, and Start writes
					// that key.
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You got HK MP5 unlocked with unlimmited bullets";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("ak47")) {
					PlayerPrefs.SetInt ("AK47", 1);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You got AK 47 unlocked with unlimmited bullets";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("shotgun")) {
					PlayerPrefs.SetInt ("Shotgun", 1);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You got Shotgun unlocked with unlimmited bullets";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("m4rifle")) {
					PlayerPrefs.SetInt ("M4Rifle", 1);
					// The m4rifle, sniperrifle, grenades and unlock_guns branches also deactivate
					// their tagged object; the mp5, ak47 and shotgun branches do not.
					GameObject obj = GameObject.FindGameObjectWithTag("gun4");
					obj.SetActive (false);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You got M4 Rifle unlocked with unlimmited bullets";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("sniperrifle")) {
					PlayerPrefs.SetInt ("SniperRifle", 1);
					GameObject obj = GameObject.FindGameObjectWithTag("gun5");
					obj.SetActive (false);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You got Sniper Rifle unlocked with unlimmited bullets";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("grenades")) {
					PlayerPrefs.SetInt ("Grenades", 1);
					GameObject obj = GameObject.FindGameObjectWithTag("gun6");
					obj.SetActive (false);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You have unlocked unlimited Grenades";
				} else if (nameOfItem.Equals (totalPurchaseables [i].ProductID) && nameOfItem.Equals ("unlock_guns")) {
					PlayerPrefs.SetInt ("UnlockAllGuns", 1);
					GameObject obj = GameObject.FindGameObjectWithTag("gun7");
					obj.SetActive (false);
					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash", 15) - value);
					purchaseMessage = "Amazing! You have unlocked all guns and grenades with unlimmited ammoes";
				}
			}
			UpdateCash ();
		} 
		else 
		{
			purchaseMessage = "You dont have enough cash! play game or watch video to earn cash!";
			ImageCOin.SetActive (true);
			// Invoke looks startAgain up by its name string, so renaming that method stops the
			// coin image from being hidden.
			Invoke ("startAgain", 2);
			print (purchaseMessage);
		}
	}

	void startAgain()
	{
		
		// Ends the 2-second notice started in buyFromLocal.
		ImageCOin.SetActive (false);
	}

	/// <summary>
	/// Passes the product id to Billing.Purchase with OnPurchasedInapp as the callback.
	/// </summary>
	public void buyFromInapp(string id)
	{
		print ("Inapp by " + id);
		Billing.Purchase (id, OnPurchasedInapp);
	}

	/// <summary>
	/// On success, maps pId to a key or a cash amount; an id not listed changes nothing. On failure
	/// only the message is set.
	/// </summary>
	public  void OnPurchasedInapp(bool _result, string pId)
	{
		string purchaseMessage = string.Empty;

		if (_result) 
		{
			if (pId.Equals ("mp5")) 
			{
				PlayerPrefs.SetInt ("MP5", 1);
				purchaseMessage = "Amazing! You got HK MP5 unlocked with unlimmited bullets";
			} 
			else if (pId.Equals ("ak47")) 
			{
				PlayerPrefs.SetInt ("AK47", 1);
				purchaseMessage = "Amazing! You got AK 47 unlocked with unlimmited bullets";
			} 
			else if (pId.Equals ("shotgun")) 
			{
				PlayerPrefs.SetInt ("Shotgun", 1);
				purchaseMessage = "Amazing! You got Shotgun unlocked with unlimmited bullets";
			} 
			else if (pId.Equals ("m4rifle")) 
			{
				PlayerPrefs.SetInt ("M4Rifle", 1);
				purchaseMessage = "Amazing! You got M4 Rifle unlocked with unlimmited bullets";
			} 
			else if (pId.Equals ("sniperrifle")) 
			{
				PlayerPrefs.SetInt ("SniperRifle", 1);
				purchaseMessage = "Amazing! You got Sniper Rifle unlocked with unlimmited bullets";
			} 
			else if (pId.Equals ("grenades")) 
			{
				PlayerPrefs.SetInt ("Grenades", 1);
				purchaseMessage = "Amazing! You have unlocked unlimited Grenades";
			} 
			else if (pId.Equals ("unlock_guns")) 
			{
				PlayerPrefs.SetInt ("UnlockAllGuns", 1);
				purchaseMessage = "Amazing! You have unlocked all guns and grenades with unlimmited ammoes";
			}
			else if (pId.Equals ("cp_1")) 
			{
				// cp_1, cp_2 and cp_3 add 1000, 5000 and 10000. Example: a balance of 15 plus cp_2
				// gives 5015. UpdateCash shows it before the next Update.
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 1000);
				purchaseMessage = "You have basic bundle of 1000 Cash";
				UpdateCash ();
			}
			else if (pId.Equals ("cp_2")) 
			{
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 5000);
				purchaseMessage = "You have exclusive bundle of 5000 Cash";
				UpdateCash ();
			}
			else if (pId.Equals ("cp_3")) 
			{
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 10000);
				purchaseMessage = "You have Premium bundle of 10000 Cash";
				UpdateCash ();
			}
			else if (pId.Equals ("remove_ads")) 
			{
				purchaseMessage = "You have successfully removed all annoying ads";
				// Stores 0 under "ShowAds" for whatever code reads that key.
				PlayerPrefs.SetInt ("ShowAds", 0);
			}

		} 
		else 
		{
			purchaseMessage = "Error! You have lost the item!";
		}

	}
}
