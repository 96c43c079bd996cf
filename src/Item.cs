using System;

[Serializable]
public class Item
{
	public int itemID;
	public string itemName;
	public string iconName;
	public ItemType itemType;
	public ItemRarety itemRarity;
	public int itemCount;
	public bool itemInfinity;
	/// <summary>1 while the pet wears it.</summary>
	public int itemActive;
	/// <summary>For a pet item, the pet's type.</summary>
	public float itemColdDown;
	/// <summary>The item's cooldown clock, in seconds: it counts up, and the time away is added on load.</summary>
	public float _itemColdDown;
}
