using UnityEngine;

/// <summary>
/// The popup that buys a lot for petcoins: its name and price, and OK only when the coins cover it.
/// </summary>
public class GUI_BuyItem : MonoBehaviour {
	public Forest_UI_ShopButton parent;
	public GUI_NewPetButton parent_np;
	public ShopLot lot;
	public UILabel label;
	public UILabel price;
	public GameObject btn_ok;

	public void Change () {
		lot = parent != null ? parent.lot : parent_np.lot;
		label.text = "You want to buy a " + lot.lotName + "?";
		price.text = lot.lotprice.ToString();
		btn_ok.SetActive(UNI_PlayerState.Instance.petcoins >= lot.lotprice);
	}
}
