using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items the pet wears (worn flag 1 in the inventory), shown from their scene prefabs on the
/// pet's anchors, and sent back home.
/// </summary>
public class SceneItems_Manager : MonoBehaviour {
	public ItemSpriteCollections isc;
	public Transform home;
	public List<GameObject> items = new List<GameObject>();

	GlobalClass gv;
	bool placed;

	void Awake () {
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.scene_items = this;
		}
	}

	/// <summary>
	/// After a start, the items worn in the save go onto the pet once it first shows: the pet
	/// itself places them only when it switches between two stages.
	/// </summary>
	void LateUpdate () {
		if (!placed && gv.pet != null && gv.pet._current != null) {
			placed = true;
			GoToParent ();
			gv.pet.PetCrop ();
		}
	}

	/// <summary>
	/// Worn items move onto the anchors of the pet's current stage: hats on its hat, necklaces on
	/// its necklace, the rest on its glass.
	/// </summary>
	public void GoToParent () {
		if (gv.pet._current == null) return;
		PetSpritesClass anchors = gv.pet._current.GetComponent<PetSpritesClass>();
		if (anchors == null) return;
		foreach (SceneItem si in isc.items_collection) {
			Item item = gv.itemsInventory.ItemID(si.itemID);
			if (item == null || item.itemActive != 1) continue;
			GameObject anchor = anchors.glass;
			if (item.itemType == ItemType.hat) anchor = anchors.hat;
			if (item.itemType == ItemType.necklace) anchor = anchors.necklace;
			GameObject obj = Worn(si, item);
			obj.transform.parent = anchor.transform;
			obj.transform.localPosition = Vector3.zero;
		}
	}

	GameObject Worn (SceneItem si, Item item) {
		foreach (GameObject obj in items) {
			if (obj.GetComponent<SceneItemClass>().sceneitem == si) return obj;
		}
		GameObject created = Instantiate(si.obj);
		created.name = si.obj.name;
		SceneItemClass sic = created.GetComponent<SceneItemClass>();
		if (sic == null) sic = created.AddComponent<SceneItemClass>();
		sic.item = item;
		sic.sceneitem = si;
		items.Add(created);
		return created;
	}

	/// <summary>
	/// The crop of the worn hat, or none.
	/// </summary>
	public SceneItemType HatCrop () {
		foreach (SceneItem si in isc.items_collection) {
			Item item = gv.itemsInventory.ItemID(si.itemID);
			if (item != null && item.itemActive == 1 && item.itemType == ItemType.hat) return si.type;
		}
		return SceneItemType.none;
	}

	public void ReturnToHome () {
		foreach (Item item in gv.itemsInventory.items) {
			item.itemActive = 0;
		}
		foreach (GameObject obj in items) {
			obj.transform.parent = home;
		}
	}
}
