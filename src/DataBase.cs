using UnityEngine;

/// <summary>
/// The shop's hold on the items: the database and the inventory on this object, loaded from and
/// saved under the keys Game_Manager.LoadItems reads.
/// </summary>
public class DataBase : MonoBehaviour {
	public static DataBase Instance;
	public ItemsDatabase itemsDatabase;
	public ItemsInventory itemsInventory;

	void Awake () {
		Instance = this;
		if (itemsDatabase == null) itemsDatabase = GetComponent<ItemsDatabase>();
		if (itemsInventory == null) itemsInventory = GetComponent<ItemsInventory>();
		for (int i = 0; i <= 3000; i++) {
			if (PlayerPrefs.GetInt("itemID_" + i) > 0) {
				itemsInventory.LoadItem(i, PlayerPrefs.GetInt("itemID_" + i), PlayerPrefs.GetFloat("cd_itemID_" + i), PlayerPrefs.GetInt("active_itemID_" + i));
			}
		}
	}

	public void AddItem (int _id, int _count) {
		itemsInventory.ItemID(_id).itemCount += _count;
	}

	public void LoadItem (int _id, int _count, float _cd) {
		itemsInventory.LoadItem(_id, _count, _cd, 0);
	}

	public void SaveItem (Item save_item) {
		PlayerPrefs.SetInt("itemID_" + save_item.itemID, save_item.itemCount);
		PlayerPrefs.SetFloat("cd_itemID_" + save_item.itemID, save_item._itemColdDown);
		PlayerPrefs.SetInt("active_itemID_" + save_item.itemID, save_item.itemActive);
	}

	public void SaveItems () {
		foreach (Item item in itemsInventory.items) {
			SaveItem(item);
		}
	}
}
