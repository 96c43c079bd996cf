using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The orders waiting: each asks for a count of an item.
/// </summary>
public class OrderManager : MonoBehaviour {
	public static OrderManager Instance;
	public List<ItemPack> items = new List<ItemPack>();

	void Awake () {
		Instance = this;
	}
}
