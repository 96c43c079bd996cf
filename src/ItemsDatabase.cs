using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every item of the game, read from the shipped Resources/items table (one item a line:
/// id;type;rarity;infinity;colddown;icon;name).
/// </summary>
public class ItemsDatabase : MonoBehaviour {

	public List<Item> items = new List<Item>();

	void Awake () {
		TextAsset data = Resources.Load<TextAsset>("items");
		if (data == null) {
			Debug.LogError("items table not found");
			return;
		}
		foreach (string line in data.text.Split('\n')) {
			string[] f = line.Trim().Split(';');
			if (f.Length < 7 || f[0].StartsWith("#")) {
				continue;
			}
			Item item = new Item();
			item.itemID = int.Parse(f[0]);
			item.itemType = (ItemType)Enum.Parse(typeof(ItemType), f[1]);
			item.itemRarity = (ItemRarety)Enum.Parse(typeof(ItemRarety), f[2]);
			item.itemInfinity = f[3] == "1";
			item.itemColdDown = float.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture);
			item.iconName = f[5];
			item.itemName = f[6];
			items.Add(item);
		}
	}

	public Item ItemID (int _id) {
		foreach (Item item in items) {
			if (item.itemID == _id) {
				return item;
			}
		}
		return null;
	}
}
