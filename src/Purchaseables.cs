/*
 * Serializable store entries: a gun with a cash price and cash or in-app buttons, and a cash pack
 * sold only in-app.
 */
using UnityEngine.UI;

[System.Serializable]
public class Purchaseables {
	public string name;
	public string details;
	public int LocalValue;
	public string ProductID;
	public Text nameTxt;
	public Text detaiksTxt;
	public Text localPriceTxt;
	public Button buyLocalBtn;
	public Button buyInappBtn;
}

[System.Serializable]
public class CashPack {
	public string name;
	public string details;
	public string ProductID;
	public Text nameTxt;
	public Text detaiksTxt;
	public Button buyInappBtn;
}
