/*
 * Displays one collection entry in the shop: its four items, up to four pre-requisite items with
 * their needed counts, its reward, and a state-dependent button or charge bar. ItemIni resolves
 * the collection whose id is _col, along with its item definitions, and sets ini only when every
 * needed item was found. Change redraws the whole entry from that data, or calls ItemIni instead
 * while ini is false. Update polls the collection each frame, redrawing when its state changes and
 * animating the bar while charging. Action forwards a press to CollectionLibrary and redraws at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;
//===============================================
public class Shop_UI_Collection : MonoBehaviour {
	/// <summary>
	/// Last state Update saw; a mismatch with col.state triggers a redraw.
	/// </summary>
	public CollectionState state;
	
	/// <summary>
	/// Collection id that ItemIni looks up.
	/// </summary>
	public int _col;
	private Collection	col;
	/// <summary>
	/// Set by ItemIni once the collection and all required items resolve; until then Change only
	/// retries ItemIni.
	/// </summary>
	public bool ini = false;
	private Item		item_01;
	private Item		item_02;
	private Item		item_03;
	private Item		item_04;
	private Item		item_reward;
	
	[System.Serializable]
	public class ItemPack {
		public Item		item;
		public int 		count;
	}
	
	private List<ItemPack> pre = new List<ItemPack>();
	// label
	public UILabel label;
	
	// icons
	public UISprite item_01_icon;
	public GameObject item_01_get;
	
	public UISprite item_02_icon;
	public GameObject item_02_get;
	
	public UISprite item_03_icon;
	public GameObject item_03_get;
	
	public UISprite item_04_icon;
	public GameObject item_04_get;
	
	// pre
	public GameObject pre_item_01;
	public UILabel pre_item_01_count;
	public UISprite pre_item_01_icon;
	public GameObject pre_item_01_get;
	public GameObject pre_item_02;
	public UILabel pre_item_02_count;
	public UISprite pre_item_02_icon;
	public GameObject pre_item_02_get;
	public GameObject pre_item_03;
	public UILabel pre_item_03_count;
	public UISprite pre_item_03_icon;
	public GameObject pre_item_03_get;
	public GameObject pre_item_04;
	public UILabel pre_item_04_count;
	public UISprite pre_item_04_icon;
	public GameObject pre_item_04_get;
	
	// reward
	public UISprite item_rewarg_icon;
	public GameObject item_rewarg_get;
	
	// buttons
	public GameObject btn_buy;
	public GameObject btn_charge;
	
	// progress bar
	public GameObject bar_charge;
	public UISlider bar_charge_label;
	public UILabel bar_charge_time;
	
	public GameObject btn_take;
	//=============================================
	void Update() {
		// col stays null until ItemIni finds the collection, so nothing updates before that.
		if (col == null) return;
		if (state != col.state) {
			state = col.state;
			Change();
		}
		
		if (col.state == CollectionState.charging) {
			// _chargeEndTime is used as the seconds remaining; the cast truncates, so 14.7 shows
			// "14 sec.", and a negative value shows 0.
			int seconds = (int)col._chargeEndTime;
				if (seconds < 0) seconds = 0;
			
			// Fraction of the charge completed, e.g. a chargeTime of 60 with 15 remaining gives
			// 0.75; it is clamped to 0..1 so running past the end keeps the slider full.
			float value = 1f - (col._chargeEndTime / col.chargeTime);
			if ( value > 1f ) value = 1f; if ( value < 0f ) value = 0f;
			
			bar_charge_label.value 	= value;
			bar_charge_time.text 	= seconds.ToString()+" sec.";
		}
	}	
	
	public void ItemIni() {
		col = CollectionLibrary.Instance.FindItem(_col);
		// A collection with an id of 0 or less is treated as absent, and the cached items are left
		// untouched.
		if (col != null)
		if (col.id > 0) {
			item_01 = DataBase.Instance.itemsDatabase.ItemID(col.item_01);
			item_02 = DataBase.Instance.itemsDatabase.ItemID(col.item_02);
			item_03 = DataBase.Instance.itemsDatabase.ItemID(col.item_03);
			item_04 = DataBase.Instance.itemsDatabase.ItemID(col.item_04);
			
			// Rebuilt from scratch on each call so repeated calls don't duplicate requirements.
			pre.Clear();
			foreach(Collection.ItemPack item in col.pre) {
				ItemPack pack = new ItemPack();
					pack.item = DataBase.Instance.itemsDatabase.ItemID(item.itemID);
					pack.count = item.count;
				pre.Add(pack);
			}
			
			if (col.rewardType == CollectionRewardType.item) {
				item_reward = DataBase.Instance.itemsDatabase.ItemID(col.reward);
			}
			
			ini = true;
		}
			
		// An unresolved item, including one still null because the collection was missing, keeps
		// ini false, so Change does not touch the four items or the reward while any of them is
		// null.
		if (item_01 == null) ini = false;
		if (item_02 == null) ini = false;
		if (item_03 == null) ini = false;
		if (item_04 == null) ini = false;
		
		// The reward only has to resolve when the collection pays out an item.
		if (item_reward == null && col != null && col.rewardType == CollectionRewardType.item) ini = false;
	}
	
	public void Change() {
		if(ini) {
			if (col.rewardType == CollectionRewardType.item) {
				label.text = "Reward: "+item_reward.itemName;
			} else {
				label.text = string.Empty;
			}
			
			// Equipment types use iconsAtlas, loot uses iconsCollectionAtlas and anything else
			// uses interfaceAtlas; only slot 1 and the reward get their atlas chosen here.
			if (item_01.itemType == ItemType.hat || item_01.itemType == ItemType.glass || item_01.itemType == ItemType.necklace || item_01.itemType == ItemType.scarf) {
				item_01_icon.atlas = Shop_UI_Manager.Instance.iconsAtlas;
			} else if (item_01.itemType == ItemType.loot) {
				item_01_icon.atlas = Shop_UI_Manager.Instance.iconsCollectionAtlas;
			} else {
				item_01_icon.atlas = Shop_UI_Manager.Instance.interfaceAtlas;
			}
			
			if (item_reward != null)
			if (item_reward.itemType == ItemType.hat || item_reward.itemType == ItemType.glass || item_reward.itemType == ItemType.necklace || item_reward.itemType == ItemType.scarf) {
				item_rewarg_icon.atlas = Shop_UI_Manager.Instance.iconsAtlas;
			} else if (item_reward.itemType == ItemType.loot) {
				item_rewarg_icon.atlas = Shop_UI_Manager.Instance.iconsCollectionAtlas;
			} else {
				item_rewarg_icon.atlas = Shop_UI_Manager.Instance.interfaceAtlas;
			}
			
			item_01_icon.spriteName = item_01.iconName;
			item_02_icon.spriteName = item_02.iconName;
			item_03_icon.spriteName = item_03.iconName;
			item_04_icon.spriteName = item_04.iconName;
			
			if (item_reward != null)
			item_rewarg_icon.spriteName = item_reward.iconName;
			
			// The tick shows only when the item is in the inventory and the database item's
			// itemCount is above zero.
			if (DataBase.Instance.itemsInventory.FindItem(item_01.itemID))
				if (item_01.itemCount > 0) {
					item_01_get.SetActive(true);
				} else {
					item_01_get.SetActive(false);
				}
			else
				item_01_get.SetActive(false);
			
			if (DataBase.Instance.itemsInventory.FindItem(item_02.itemID))
				if (item_02.itemCount > 0) {
					item_02_get.SetActive(true);
				} else {
					item_02_get.SetActive(false);
				}
			else
				item_02_get.SetActive(false);
			
			if (DataBase.Instance.itemsInventory.FindItem(item_03.itemID))
				if (item_03.itemCount > 0) {
					item_03_get.SetActive(true);
				} else {
					item_03_get.SetActive(false);
				}
			else
				item_03_get.SetActive(false);
			
			if (DataBase.Instance.itemsInventory.FindItem(item_04.itemID))
				if (item_04.itemCount > 0) {
					item_04_get.SetActive(true);
				} else {
					item_04_get.SetActive(false);
				}
			else
				item_04_get.SetActive(false);	
				
			// All four requirement slots are hidden first, then the loop shows one slot per
			// requirement in order; a fifth or later requirement matches no slot.
			pre_item_01.SetActive(false);
			pre_item_02.SetActive(false);
			pre_item_03.SetActive(false);
			pre_item_04.SetActive(false);
			
			int count = 0;
			foreach(ItemPack item in pre) {
				if (count == 0) {
					pre_item_01.SetActive(true);
					pre_item_01_count.text = item.count.ToString();
					pre_item_01_icon.spriteName = item.item.iconName;
					// A requirement counts as met when the owned count reaches the needed count,
					// e.g. 3 of 2 shows the tick and 1 of 2 does not.
					if (item.item.itemCount >= item.count) {
						pre_item_01_get.SetActive(true);
					} else {
						pre_item_01_get.SetActive(false);
					}
				}
				if (count == 1) {
					pre_item_02.SetActive(true);
					pre_item_02_count.text = item.count.ToString();
					pre_item_02_icon.spriteName = item.item.iconName;
					if (item.item.itemCount >= item.count) {
						pre_item_02_get.SetActive(true);
					} else {
						pre_item_02_get.SetActive(false);
					}
				}
				if (count == 2) {
					pre_item_03.SetActive(true);
					pre_item_03_count.text = item.count.ToString();
					pre_item_03_icon.spriteName = item.item.iconName;
					if (item.item.itemCount >= item.count) {
						pre_item_03_get.SetActive(true);
					} else {
						pre_item_03_get.SetActive(false);
					}
				}
				if (count == 3) {
					pre_item_04.SetActive(true);
					pre_item_04_count.text = item.count.ToString();
					pre_item_04_icon.spriteName = item.item.iconName;
					if (item.item.itemCount >= item.count) {
						pre_item_04_get.SetActive(true);
					} else {
						pre_item_04_get.SetActive(false);
					}
				}
				count++;
			}	
			
			// reward
			item_rewarg_get.SetActive(false);
			
			// buttons
			btn_buy.SetActive(false);
			btn_charge.SetActive(false);
			
			// progress bar
			bar_charge.SetActive(false);
			
			btn_take.SetActive(false);
			
			// Every state-dependent control was hidden above, so each state turns on at most one
			// group: pre_complete the buy button, complete the charge button, charging the bar,
			// finish the reward tick and take button; ini shows none.
			switch(col.state) {
				case CollectionState.ini : {
					break;
				}
				case CollectionState.pre_complete : {
					btn_buy.SetActive(true);
					break;
				}
				case CollectionState.complete : {
					btn_charge.SetActive(true);
					break;
				}
				case CollectionState.charging : {
					bar_charge.SetActive(true);
					break;
				}
				case CollectionState.finish : {
					item_rewarg_get.SetActive(true);
					btn_take.SetActive(true);
					break;
				}
				default : {
					break;
				}
			}
		} else {
			// When not initialized, this call only runs ItemIni, and the entry is drawn on a later
			// Change.
			ItemIni();
		}
	}
	
	/// <summary>
	/// The press reaches CollectionLibrary only when a collection is loaded; Change runs either
	/// way, so the entry shows any new state at once instead of waiting for Update.
	/// </summary>
	public void Action() {
		if (col != null)
		if (CollectionLibrary.Instance != null) {
			CollectionLibrary.Instance.Action(col);
		}
		
		Change();
	}

}
