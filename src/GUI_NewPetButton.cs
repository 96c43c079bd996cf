/*
 * Acts as one entry in the new-pet picker. A pet entry selects itself in GlobalClass.new_pet,
 * while a purchasable lot opens the coin or real-money buy dialog with this button set as its
 * parent_np. LabelChange fills the price, discount badge and currency icon from the ShopLot.
 */
using UnityEngine;

public class GUI_NewPetButton : MonoBehaviour {

	private UIPlaySound sound;

	public GUIButtonType type;
	public ShopLot lot;
	public Item item;
	public GameObject label;
	public GameObject offersprite;
	public GameObject offerlabel;
	public UISprite currency_icon;
	public GameObject select_border;

	GlobalClass gv;
	
	void Awake()
	{
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) 
		{
		}
	}
	
	void Start () {
		if (gameObject.GetComponent<UISprite>() == null)
		{
			Debug.LogWarning("GUI_NewPetButton " + name + " : no have UISprite");
		}
		if (gameObject.GetComponent<UIButton>() == null)
		{
			Debug.LogWarning("GUI_NewPetButton " + name + " : no have UIButton");
		}
		if (gameObject.GetComponent<UIPlaySound>() == null)
		{
			Debug.LogWarning("GUI_NewPetButton " + name + " : no have UIPlaySound");
		}
		else
		{
			sound = gameObject.GetComponent<UIPlaySound>();
		}
		// Item 500 selects itself at start, and petID is also set directly here because Select
		// only updates petID for a button found in pets_button, which is filled only when the
		// picker runs Change.
		if (item.itemID == 500)
		{
			gv.new_pet.Select(this);
			gv.new_pet.petID = (int)item.itemColdDown;
		}
		else
		{
			select_border.SetActive(false);
		}
	}

	public void ActionButton() {
		if (type == GUIButtonType.pet)
		{
			gv.new_pet.Select(this);
		}
		else if (type == GUIButtonType.lot_pet)
		{
			if (lot.currency == LotCurrency.petcoins)
			{
				gv.gui.Button_NP_BuyItem();
				gv.gui.cr_SM_BuyItem.GetComponent<GUI_BuyItem>().parent = null;
				gv.gui.cr_SM_BuyItem.GetComponent<GUI_BuyItem>().parent_np = this;
				gv.gui.cr_SM_BuyItem.GetComponent<GUI_BuyItem>().Change();
			}
			else if (lot.currency == LotCurrency.real)
			{
				gv.gui.Button_NP_BuyGold();
				gv.gui.cr_SM_BuyGold.GetComponent<GUI_BuyGold>().parent = null;
				gv.gui.cr_SM_BuyGold.GetComponent<GUI_BuyGold>().parent_np = this;
				gv.gui.cr_SM_BuyGold.GetComponent<GUI_BuyGold>().Change();
			}
			else if (lot.currency == LotCurrency.none)
			{
				Debug.LogWarning("Lot " + lot.lotID + " no have currency type");
			}
		}
		// Centring runs for every button type, including after a buy dialog has been opened.
		gv.new_pet.gridUICenterOnChield.CenterOn(transform);
		// The else pairs with the inner if, so nothing changes when there is no UIPlaySound;
		// otherwise the sound component follows the global gv.sound setting.
		if (sound != null)
		if (gv.sound)
		{
			sound.enabled = true;
		}
		else
		{
			sound.enabled = false;
		}
	}

	void Update () {
	
	}

	public void LabelChange() {
		if (lot.lotdiscount <= 0)
		{
			offersprite.SetActive(false);
		}
		else
		{
			offersprite.SetActive(true);
			offerlabel.GetComponent<UILabel>().text = lot.lotdiscount.ToString()+"%";
		}
		// This check runs after the discount badge is set, so a free or gift lot hides the badge
		// even when it has a discount. For example, lotdiscount 20 with lotprice 0 shows the badge
		// and then hides it.
		if ((lot.lotprice <= 0) || (lot.lotType == LotType.gift))
		{
			label.SetActive (false);
			offersprite.SetActive (false);
		}
		else
		{
			label.SetActive (true);
			label.GetComponent<UILabel>().text = lot.lotprice.ToString();
		}
		if (lot.currency == LotCurrency.petcoins)
		{
			currency_icon.spriteName = "coin_icon";
		}
		else if (lot.currency == LotCurrency.real)
		{
			currency_icon.spriteName = "Icon_dollar";
		}
		else if (lot.currency == LotCurrency.none)
		{
			Debug.LogWarning("Lot " + lot.lotID + " no have currency type");
		}
	}
	
	public void LabelOff()
	{
		label.SetActive (false);
		offersprite.SetActive (false);
	}
}
