/*
 * Runs the new-pet picker. It registers itself on GlobalClass as new_pet so each GUI_NewPetButton
 * can call back into it, collects those buttons from its children, and tracks the chosen button
 * and its petID. Change shows the confirm buttons that fit the pet's age and recentres the scroll
 * grid on the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_NewPet : MonoBehaviour {

	public List<GUI_NewPetButton> pets_button = new List<GUI_NewPetButton>();

	public GameObject btn_ok;
	public GameObject btn_no;
	public GameObject btn_bigok;

	public int default_pet_itemID = 500;

	public int petID;
	public GUI_NewPetButton pet_button;

	public UICenterOnChild gridUICenterOnChield;
	public UIWrapContent gridUIWrapContent;

	GlobalClass gv;
	
	void Awake()
	{
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) 
		{
			gv.new_pet = this;
		}
	}
	
	public void Change () {
		// The list is rebuilt from active children on every call, so buttons added since the last
		// call are picked up.
		pets_button = new List<GUI_NewPetButton>(); 
		pets_button.AddRange(transform.GetComponentsInChildren<GUI_NewPetButton>());
		btn_ok.SetActive(false);
		btn_no.SetActive(false);
		btn_bigok.SetActive(false);
		if (gv.pet.petAge == 0)
		{
			btn_ok.SetActive(false);
			btn_no.SetActive(false);
			btn_bigok.SetActive(true);
			// For a pet of age 0, the button whose item has default_pet_itemID (500 by default)
			// becomes the selection.
			FindSelect(default_pet_itemID);
		}
		else
		{
			btn_ok.SetActive(true);
			btn_no.SetActive(true);
			btn_bigok.SetActive(false);
		}
		if (pet_button != null)
		{
			Select(pet_button);
			gridUICenterOnChield.CenterOn(pet_button.transform);
			gridUIWrapContent.SortBasedOnScrollMovement();
		}
	}

	void Start () {
		gridUICenterOnChield = transform.GetComponentInChildren<UICenterOnChild>();
		gridUIWrapContent = transform.GetComponentInChildren<UIWrapContent>();
		Change();
	}
	
	void Update () {
	
	}

	public void Select(GUI_NewPetButton _btn) {
		pet_button = _btn;
		foreach (GUI_NewPetButton btn in pets_button) 
		{
			if (btn != pet_button) 
			{
				btn.select_border.SetActive (false);
			}
			else
			{
				// petID is the item's itemColdDown value cast to int, so any fraction is dropped.
				petID = (int)btn.item.itemColdDown;
				btn.select_border.SetActive (true);
			}
		}
	}

	public void FindSelect(int _petID) {
		foreach (GUI_NewPetButton btn in pets_button) 
		{
			// There is no break, so if no button matches, pet_button is left as it was, and if
			// several match, the last one wins.
			if (btn.item.itemID == _petID) 
			{
				pet_button = btn;
			}
		}
	}
}
