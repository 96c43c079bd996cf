using UnityEngine;

/// <summary>
/// The glade's menus: the bottom menu's animator, the health menu's bars and the buy popups.
/// </summary>
public class GUI_Manager : MonoBehaviour {
	public Animator cr_BottomMenu_controller;
	public bool ad_show;
	public GameObject cr_SM_BuyItem;
	public GameObject cr_SM_BuyGold;

	public UNI_GUI_ProgressBar healt_bar;
	public UNI_GUI_ProgressBar hunger_bar;
	public UNI_GUI_ProgressBar happy_bar;
	public UNI_GUI_ProgressBar beaty_bar;

	static readonly string[] menus = { "Open_SM_BuyItem", "Open_SM_BuyGold", "Open_SM_BuySetGold", "Open_Instagram", "Open_ActionUmbrella", "Open_Action", "Open_NewPetMenu" };

	GlobalClass gv;

	void Awake () {
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.gui = this;
		}
	}

	public void HealtMenuUpdate () {
		healt_bar.value = gv.pet.petHealt;
		hunger_bar.value = gv.pet.petHunger;
		happy_bar.value = gv.pet.petHappy;
		beaty_bar.value = gv.pet.petBeaty;
	}

	public void Button_NP_BuyItem () {
		cr_BottomMenu_controller.SetBool("Open_SM_BuyItem", true);
	}

	public void Button_NP_BuyGold () {
		cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", true);
	}

	/// <summary>
	/// An item bought for money goes into the inventory, one more if held already, and is saved.
	/// </summary>
	public void ItemBuyReal (int _id) {
		Item item = gv.itemsInventory.ItemID(_id);
		if (item != null) {
			item.itemCount++;
		} else {
			gv.itemsInventory.LoadItem(_id, 1, 0f, 0);
			item = gv.itemsInventory.ItemID(_id);
		}
		if (item != null) {
			gv.manager.SaveItem(item);
		}
	}

	public void CloseAllMenu () {
		foreach (string menu in menus) {
			cr_BottomMenu_controller.SetBool(menu, false);
		}
	}
}
