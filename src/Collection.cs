using System;
using System.Collections.Generic;

/// <summary>
/// A collection: four items to hold, pre-requisite items in counts, and a reward after charging.
/// </summary>
[Serializable]
public class Collection {
	[Serializable]
	public class ItemPack {
		public int itemID;
		public int count;
	}

	public int id;
	public int item_01;
	public int item_02;
	public int item_03;
	public int item_04;
	public List<ItemPack> pre = new List<ItemPack>();
	public CollectionRewardType rewardType;
	public int reward;
	public CollectionState state;
	public float chargeTime;
	/// <summary>Seconds of charging left.</summary>
	public float _chargeEndTime;
}
