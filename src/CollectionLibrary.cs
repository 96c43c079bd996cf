using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's collections: their states from the inventory, the charge that counts down to
/// finish, the reward, and their progress saved across restarts.
/// </summary>
public class CollectionLibrary : MonoBehaviour {
	public static CollectionLibrary Instance;
	/// <summary>The petcoins each missing pre-requisite unit costs.</summary>
	public int pre_cost = 10;
	public List<Collection> collections = new List<Collection>();

	void Awake () {
		Instance = this;
	}

	void Start () {
		foreach (Collection col in collections) {
			if (PlayerPrefs.HasKey("collection_state_" + col.id)) {
				col.state = (CollectionState)PlayerPrefs.GetInt("collection_state_" + col.id);
				col._chargeEndTime = PlayerPrefs.GetFloat("collection_time_" + col.id);
			}
		}
		CollectionsReIni();
	}

	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			SaveProgress();
		}
	}

	void OnApplicationQuit () {
		SaveProgress();
	}

	void Update () {
		foreach (Collection col in collections) {
			if (col.state == CollectionState.charging) {
				col._chargeEndTime -= Time.deltaTime;
				if (col._chargeEndTime <= 0f) {
					col._chargeEndTime = 0f;
					col.state = CollectionState.finish;
				}
			}
		}
	}

	public Collection FindItem (int _id) {
		foreach (Collection col in collections) {
			if (col.id == _id) {
				return col;
			}
		}
		return null;
	}

	/// <summary>
	/// A collection is ini until its four items are held, then pre_complete until its
	/// pre-requisites are held in their counts, then complete. Charging and finish stay.
	/// </summary>
	public void CollectionsReIni () {
		foreach (Collection col in collections) {
			if (col.state == CollectionState.charging || col.state == CollectionState.finish) {
				continue;
			}
			if (!Held(col.item_01, 1) || !Held(col.item_02, 1) || !Held(col.item_03, 1) || !Held(col.item_04, 1)) {
				col.state = CollectionState.ini;
				continue;
			}
			col.state = CollectionState.complete;
			foreach (Collection.ItemPack p in col.pre) {
				if (!Held(p.itemID, p.count)) {
					col.state = CollectionState.pre_complete;
				}
			}
		}
	}

	bool Held (int _id, int _count) {
		Item item = DataBase.Instance.itemsInventory.ItemID(_id);
		return item != null && item.itemCount >= _count;
	}

	/// <summary>
	/// pre_complete offers the sewing set, complete starts charging, finish grants the reward and
	/// starts again.
	/// </summary>
	public void Action (Collection col) {
		if (col.state == CollectionState.pre_complete) {
			Shop_UI_Manager.Instance.buy_set_col = col;
			Shop_UI_Manager.Instance.cr_BuySewingSet.SetActive(true);
			Shop_UI_Manager.Instance.cr_BuySewingSet.GetComponent<Shop_UI_BuySewig>().Change();
		} else if (col.state == CollectionState.complete) {
			col.state = CollectionState.charging;
			col._chargeEndTime = col.chargeTime;
		} else if (col.state == CollectionState.finish) {
			if (DataBase.Instance.itemsInventory.FindItem(col.reward)) {
				DataBase.Instance.AddItem(col.reward, 1);
			} else {
				DataBase.Instance.LoadItem(col.reward, 1, -1f);
			}
			DataBase.Instance.SaveItem(DataBase.Instance.itemsDatabase.ItemID(col.reward));
			col.state = CollectionState.ini;
			CollectionsReIni();
		}
		SaveProgress();
	}

	public void SaveProgress () {
		foreach (Collection col in collections) {
			PlayerPrefs.SetInt("collection_state_" + col.id, (int)col.state);
			PlayerPrefs.SetFloat("collection_time_" + col.id, col._chargeEndTime);
		}
	}
}
