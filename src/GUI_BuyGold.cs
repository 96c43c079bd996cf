using UnityEngine;

/// <summary>
/// The popup that buys a lot for real money: its name and its price in money.
/// </summary>
public class GUI_BuyGold : MonoBehaviour {
	public Forest_UI_ShopButton parent;
	public GUI_NewPetButton parent_np;
	public ShopLot lot;
	public UILabel label;
	public UILabel price;

	public void Change () {
		lot = parent != null ? parent.lot : parent_np.lot;
		label.text = "You want to buy a " + lot.lotName + "?";
		price.text = "$" + lot.lotprice;
	}
}
