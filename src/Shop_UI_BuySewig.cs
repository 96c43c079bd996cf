/*
 * Builds a confirmation panel that sells the player the pre-requisite items a collection still
 * lacks. Change reads the collection chosen in Shop_UI_Manager.buy_set_col and fills the items
 * list with each shortfall. It then prices the shortfalls and sets up the label, the buttons and
 * up to four icons. ActionButton charges the stored _price, grants exactly those items through
 * AddItem, saves and closes the panel. Change must run before ActionButton because both use items
 * and _price.
 */
using UnityEngine;
using System.Collections.Generic;
//================================
public class Shop_UI_BuySewig : MonoBehaviour {
	public Collection _cr;
		
	public GameObject grid;
	public GameObject icon_01;
	public GameObject icon_02;
	public GameObject icon_03;
	public GameObject icon_04;
	public GameObject icon_01_label;
	public GameObject icon_02_label;
	public GameObject icon_03_label;
	public GameObject icon_04_label;

	public GameObject btn_ok;
	public GameObject btn_no;
	public GameObject btn_back;
	public GameObject label;
	public GameObject price;
	/// <summary>
	/// Total cost computed by Change and charged by ActionButton; ActionButton does not recompute
	/// it.
	/// </summary>
	private int _price;
	//===================================
	[System.Serializable]
	public class ItemPack {
		public Item		item;
		public int 		count;
	}
	public List<ItemPack> items = new List<ItemPack>();
	//===================================
	public void Change() {
		UIGrid ui_grid = grid.GetComponent<UIGrid>();
		_cr = Shop_UI_Manager.Instance.buy_set_col;
		
		// Cleared on every call, even when _cr is null, so items from a collection shown earlier
		// never carry over.
		this.items.Clear();
		
		if (_cr != null) {
			foreach (Collection.ItemPack p in _cr.pre) {
				ItemPack item = new ItemPack();
					item.item 		= DataBase.Instance.itemsDatabase.ItemID(p.itemID);
					
					// Shortfall is the required count minus the owned count, e.g. 3 required and 1
					// owned gives 2 to buy; owning 3 or more gives zero or less, and the entry is
					// dropped below.
					if (DataBase.Instance.itemsInventory.FindItem(p.itemID)) {
						item.count	= p.count-DataBase.Instance.itemsInventory.ItemID(p.itemID).itemCount;
					} else {
						item.count	= p.count;
					}
					
				if (item.count > 0) {
					this.items.Add(item);
				}
			}
			
			int count = this.items.Count;
			// Only four icon slots exist, so the visible count is capped at 4; further items are
			// still priced and bought but not shown.
			if (count > 4) count = 4;
			_price = 0;
			foreach (ItemPack item in this.items) {
				// Every missing unit costs the same pre_cost, e.g. shortfalls of 2 and 1 with a
				// pre_cost of 10 give 30.
				_price += item.count * CollectionLibrary.Instance.pre_cost;
			}
			price.GetComponent<UILabel>().text = _price.ToString()+string.Empty;
			
			// When the player can afford it, OK and No are shown with a question; otherwise only
			// Back is shown, with a message.
			if (_price <= UNI_PlayerState.Instance.petcoins) {
				btn_ok.SetActive(true);
				btn_no.SetActive(true);
				btn_back.SetActive(false);

				label.GetComponent<UILabel>().text = "Do you want to buy a ";
				
				foreach (ItemPack item in this.items) {
					label.GetComponent<UILabel>().text += item.item.itemName+", ";
				}
				// Removes the trailing ", " left by the loop, so "Do you want to buy a Thread,
				// Needle, " becomes "Do you want to buy a Thread, Needle" before the "?" is added.
				char[] charsToTrim = {',', '.', ' '};
				string text = label.GetComponent<UILabel>().text;
				label.GetComponent<UILabel>().text = text.TrimEnd(charsToTrim);
				label.GetComponent<UILabel>().text += "?";
			} else {
				btn_ok.SetActive(false);
				btn_no.SetActive(false);
				btn_back.SetActive(true);
				label.GetComponent<UILabel>().text = "You don't have enough petcoins.";
			}
			
			int count_item = 0;
			// Fills the slots in list order; a fifth or later item matches no slot.
			foreach (ItemPack item in this.items) {
				if (count_item == 0) {
					icon_01.GetComponent<UISprite>().spriteName = item.item.iconName;
					icon_01_label.GetComponent<UILabel>().text = item.count.ToString();
				}
				if (count_item == 1) {
					icon_02.GetComponent<UISprite>().spriteName = item.item.iconName;
					icon_02_label.GetComponent<UILabel>().text = item.count.ToString();
				}
				if (count_item == 2) {
					icon_03.GetComponent<UISprite>().spriteName = item.item.iconName;
					icon_03_label.GetComponent<UILabel>().text = item.count.ToString();
				}
				if (count_item == 3) {
					icon_04.GetComponent<UISprite>().spriteName = item.item.iconName;
					icon_04_label.GetComponent<UILabel>().text = item.count.ToString();
				}
				
				count_item++;
			}
			
			// Shows exactly the first count slots and hides the rest, so icons left from an
			// earlier, longer list disappear.
			switch (count) {
			case 0 : {
				icon_01.SetActive(false);
				icon_02.SetActive(false);
				icon_03.SetActive(false);
				icon_04.SetActive(false);
				break; 
			}
			case 1: {
				icon_01.SetActive(true);
				icon_02.SetActive(false);
				icon_03.SetActive(false);
				icon_04.SetActive(false);
				break; 
			}
			case 2: {
				icon_01.SetActive(true);
				icon_02.SetActive(true);
				icon_03.SetActive(false);
				icon_04.SetActive(false);
				break; 
			}
			case 3: {
				icon_01.SetActive(true);
				icon_02.SetActive(true);
				icon_03.SetActive(true);
				icon_04.SetActive(false);
				break; 
			}
			case 4: {
				icon_01.SetActive(true);
				icon_02.SetActive(true);
				icon_03.SetActive(true);
				icon_04.SetActive(true);
				break; 
			}
			default:
			break;
			}
			// Laid out again after the set of active icons changes, so the visible icons are
			// packed together.
			ui_grid.Reposition();
		}
	}
	public void ActionButton() {
		// Funds are checked again because the balance may have changed since Change ran.
		if (_price <= UNI_PlayerState.Instance.petcoins) {
			UNI_PlayerState.Instance.RemoveCoins(_price, CurrencyType.petcoins);
			
			foreach (ItemPack item in this.items) {
				AddItem(item.item, item.count);
			}
			// Collections are reinitialized after the items are granted, then items, player state
			// and collection progress are each saved before the panel closes.
			CollectionLibrary.Instance.CollectionsReIni();
			DataBase.Instance.SaveItems();
			UNI_PlayerState.Instance.Save();
			CollectionLibrary.Instance.SaveProgress();
			Shop_UI_Manager.Instance.Close_BuySewingSet();
		}
	}
	
	/// <summary>
	/// Grants count of an item. An infinity item that is already owned is skipped, and an unowned
	/// one is loaded as a new entry. A finite item is added to an existing stack or loaded as a new
	/// entry. SaveItem runs in every case.
	/// </summary>
	public void AddItem(Item item, int count) {
		bool add = true;
		
		if (DataBase.Instance.itemsInventory.FindItem(item.itemID)) {
			if (item.itemInfinity) {
				add = false;
			}
		}
		
		if (add) {
			if (item.itemInfinity) {
				DataBase.Instance.LoadItem(item.itemID, count, -1f);
			} else {
				if (!item.itemInfinity) {
					if (DataBase.Instance.itemsInventory.FindItem(item.itemID)) {
						DataBase.Instance.AddItem(item.itemID, count);
					} else {
						DataBase.Instance.LoadItem(item.itemID, count, -1f);
					}
				}
			}
		}
		
		DataBase.Instance.SaveItem(item);
	}
}
