using UnityEngine;

/// <summary>
/// The shop's menus and atlases, and the collection whose sewing set is offered.
/// </summary>
public class Shop_UI_Manager : MonoBehaviour {
	public static Shop_UI_Manager Instance;

	public UIAtlas iconsAtlas;
	public UIAtlas iconsCollectionAtlas;
	public UIAtlas interfaceAtlas;
	public GameObject cr_BuySewingSet;
	public Collection buy_set_col;

	void Awake () {
		Instance = this;
	}

	void Start () {
		foreach (Shop_UI_Collection card in GetComponentsInChildren<Shop_UI_Collection>()) {
			// A card's first Change only resolves its items: resolve them first, so it draws now.
			card.ItemIni();
			card.Change();
		}
	}

	public void Close_BuySewingSet () {
		cr_BuySewingSet.SetActive(false);
	}
}
