using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items held. It holds the ItemsDatabase's own Item objects (on the same object), with their
/// counts, cooldowns and worn flags.
/// </summary>
public class ItemsInventory : MonoBehaviour {

	public List<Item> items = new List<Item>();

	public bool FindItem (int _id) {
		return ItemID(_id) != null;
	}

	public Item ItemID (int _id) {
		foreach (Item item in items) {
			if (item.itemID == _id) {
				return item;
			}
		}
		return null;
	}

	public void LoadItem (int _id, int _count, float _cd, int _active) {
		Item item = GetComponent<ItemsDatabase>().ItemID(_id);
		if (item == null) {
			return;
		}
		item.itemCount = _count;
		item._itemColdDown = _cd;
		item.itemActive = _active;
		if (!items.Contains(item)) {
			items.Add(item);
		}
	}
}
