/*
 * Dresses and shows a display-only pet built in Start: GenerateDefaultPup fills items with
 * randomly drawn accessory IDs, then CreateSprites spawns a pet prefab, spawns a scene object for
 * each matching accessory and attaches the accessory containers to the pet's anchors. Start then
 * fixes child depths, optionally mirrors and scales the whole object, and tints every collected
 * tk2dSprite with the color for the current time of day. Update keeps that tint in step with the
 * Location_Time singleton by calling SpritePaint whenever its time of day changes. LoadPet must
 * run before CreateSprites, because spawning only matches database items against the IDs already
 * in items.
 */
using UnityEngine;
using System.Collections.Generic;

public class NomDummyClass : MonoBehaviour
{
	public enum GenerationTypePup
	{
		none,
		fullrandom,
		shop,
	};

	/// <summary>
	/// Selects the ID pool used by GenerateDefaultPup; none adds no accessories at all.
	/// </summary>
	public GenerationTypePup	generation = GenerationTypePup.fullrandom;
	public bool 				mirror;

	public string				petName;
	public ItemSpriteCollections isc;
	public ItemsDatabase		itemsDatabase;

	public List<Item>			items = new List<Item> ();

	public List<GameObject> 	hat_list = new List<GameObject>();
	public List<GameObject> 	glasse_list = new List<GameObject>();
	public List<GameObject> 	necklace_list = new List<GameObject>();
	public List<GameObject> 	scarf_list = new List<GameObject>();

	public GameObject			hats;
	public GameObject			glasses;
	public GameObject			necklace;
	public GameObject			scarfs;

	public GameObject			pet;

	public bool shadow = true;

	public bool 				scale;
	public float 				_scale = 1.0f;

	public bool					loc_time;
	public Color				color_morning;
	public Color				color_day;
	public Color				color_evening;
	public Color				color_night;
	public Color				color_rain;
	/// <summary>
	/// Tint currently applied to every entry in sprites; it keeps its previous value when
	/// currentToD matches none of the five colored cases.
	/// </summary>
	public Color				_color;

	public List<PetSpriteCollection> collections = new List<PetSpriteCollection>();

	public TimesofDay    currentToD = TimesofDay.day;

	/// <summary>
	/// Filled at the end of CreateSprites from the spawned pet's hierarchy; SpritePaint recolors
	/// only these.
	/// </summary>
	public List<tk2dSprite> sprites = new List<tk2dSprite> ();
	/// <summary>
	/// After Start this holds only descendants whose local z was nonzero before mirroring.
	/// </summary>
	public List<Transform> all_child = new List<Transform> ();

	public Transform mTrans;

	// Use this for initialization
	void Start ()
	{
		mTrans = transform;

		// Sets each accessory container's local position to the negated world position of this
		// object; CreateSprites later zeroes these positions again when the pet has a
		// PetSpritesClass.
		Vector3 _back_loc = -1 * mTrans.position;
		hats.transform.localPosition = _back_loc;
		glasses.transform.localPosition = _back_loc;
		necklace.transform.localPosition = _back_loc;
		scarfs.transform.localPosition = _back_loc;
	
		LoadPet ();
		CreateSprites ();
	
		// Collected after CreateSprites so the spawned pet and accessories are included;
		// GetComponentsInChildren also returns this object's own transform.
		all_child.AddRange( GetComponentsInChildren<Transform>() );
		// Filtering works on a copy because removing from a list while enumerating it with foreach
		// throws.
		List<Transform> sub_all_child = new List<Transform> ();
		sub_all_child.AddRange (all_child);
		foreach (Transform item in all_child) {
			if(item.transform.localPosition.z == 0)
			{
				sub_all_child.Remove(item);
			}
		}
		all_child.Clear();
		all_child.AddRange (sub_all_child);
	
		// Mirroring negates each kept child's depth and turns the root 180 degrees around Y, so
		// the layer order still reads front to back from the camera side.
		if(mirror)
		{
			foreach (Transform item in all_child) {
			    Vector3 pos = item.transform.localPosition;
			    pos.z = -1 * pos.z;
			    item.transform.localPosition = pos;
			}
		
			Quaternion new_rot = Quaternion.identity;
			new_rot.eulerAngles = new Vector3 (0, -180, 0);
			mTrans.localRotation = new_rot;
		}
	
		// Without a Location_Time instance the serialized currentToD is kept and only a warning is
		// logged.
		if(loc_time)
		{
			if(Location_Time.Instance != null)
			{
				currentToD = Location_Time.Instance.currentToD;
			}
			else
			{
				Debug.LogWarning("DummyPet not found a local time manager");
			}
}

		if(currentToD == TimesofDay.morning)
		{
			_color = color_morning;
		}
		if(currentToD == TimesofDay.day)
		{
			_color = color_day;
		}
		if(currentToD == TimesofDay.evening)
		{
			_color = color_evening;
		}
		if(currentToD == TimesofDay.night)
		{
			_color = color_night;
		}
		if(currentToD == TimesofDay.rain)
		{
			_color = color_rain;
		}
		foreach (tk2dSprite item in sprites) {
			if(item.color != _color)
			{
				item.color = _color;
			}
		}

		// The else binds to the inner if, so the shadow is toggled only when the pet has a
		// PetSpritesClass.
		if(pet.GetComponent<PetSpritesClass>() != null)
		if(shadow)
		{
			pet.GetComponent<PetSpritesClass>().shadow.SetActive (true);
		}
		else
		{
			pet.GetComponent<PetSpritesClass>().shadow.SetActive (false);
		}

		if(scale)
		{
			// Only x and y take the factor; z stays 1 so depth spacing is unchanged.
			mTrans.localScale = new Vector3(_scale,_scale,1);
		}

		// Compresses every kept depth to a tenth, e.g. a local z of 5 becomes 0.5, or -0.5 after
		// mirroring; the name check skips the root's own transform.
		foreach (Transform item in all_child) {
			if(item.name != mTrans.name)
			{
				Vector3 oldpos = item.transform.localPosition;
				oldpos.z = 0.1f * oldpos.z;
				item.transform.localPosition = oldpos;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// A none value is resolved from the singleton on the first frame one exists; until then
		// the warning is logged every frame.
		if (currentToD == TimesofDay.none)
		{
			if (Location_Time.Instance != null)
			{
				currentToD = Location_Time.Instance.currentToD;
				SpritePaint ();
			}
			else
			{
				Debug.LogWarning ("DummyPet not found a local time manager");
			}

		}

		// Repaints only on change, so sprites are not touched each frame while the time of day
		// holds steady.
		if (Location_Time.Instance != null)
		{
			if (currentToD != Location_Time.Instance.currentToD)
			{
				currentToD = Location_Time.Instance.currentToD;
				SpritePaint ();
			}
		}

	}

	/// <summary>
	/// Same color mapping as in Start; if currentToD is none the last tint is reapplied.
	/// </summary>
	void SpritePaint ()
	{
		if(currentToD == TimesofDay.morning)
		{
			_color = color_morning;
		}
		if(currentToD == TimesofDay.day)
		{
			_color = color_day;
		}
		if(currentToD == TimesofDay.evening)
		{
			_color = color_evening;
		}
		if(currentToD == TimesofDay.night)
		{
			_color = color_night;
		}
		if(currentToD == TimesofDay.rain)
		{
			_color = color_rain;
		}
		foreach (tk2dSprite item in sprites) {
			if(item.color != _color)
			{
				item.color = _color;
			}
		}
	}

	void LoadPet ()
	{
		GenerateDefaultPup ();
	}

	/// <summary>
	/// Appends to items without clearing it, so each call adds another set of accessories.
	/// </summary>
	void GenerateDefaultPup ()
	{
		if(generation == GenerationTypePup.fullrandom)
		{
			List<int> _hats = new List<int> ();
			List<int> _glasses = new List<int> ();
			List<int> _scarfs = new List<int> ();

			_hats.Add (1111);
			_hats.Add (1005); 
			_hats.Add (1001); 
			_hats.Add (1012);
			_hats.Add (1061);
			_hats.Add (1091);
			_hats.Add (1029);
			_hats.Add (1057);
			_hats.Add (1138);
			_hats.Add (1139);
			_hats.Add (1140);
			_hats.Add (1141);
			_hats.Add (1142);
			_hats.Add (1146);
			_hats.Add (1148);
			_hats.Add (1149);
			_hats.Add (1150);
			_hats.Add (1151);
			_hats.Add (1152);
			_hats.Add (1153);
			_hats.Add (1155);
			_hats.Add (1156);
			_hats.Add (1157);
			_hats.Add (1158);
			_hats.Add (1161);
			_hats.Add (1145);
			_hats.Add (1058);
			_hats.Add (1018);
			_hats.Add (1166);
			_hats.Add (1154);
			_hats.Add (1162);

			_glasses.Add (1010);
			_glasses.Add (1013);
			_glasses.Add (1100);
			_glasses.Add (1060);
			_glasses.Add (1040);
			_glasses.Add (1020);
			_glasses.Add (1007);
			_glasses.Add (1045);
			_glasses.Add (1048);
			_glasses.Add (1135);
			_glasses.Add (1136);
			_glasses.Add (1137);
			_glasses.Add (1049);

			_scarfs.Add (1032);
			_scarfs.Add (1022);
			_scarfs.Add (1042);
			_scarfs.Add (1102);
			_scarfs.Add (1038);
			_scarfs.Add (1056);
			_scarfs.Add (1059);
			_scarfs.Add (1165);

			// Random.Range with int arguments excludes the upper bound, so with 31 hat IDs the
			// index runs from 0 to 30 and each ID has a 1 in 31 chance.
			Item item_hat = itemsDatabase.ItemID (_hats [UnityEngine.Random.Range (0, _hats.Count)]);
			Item item_glass = itemsDatabase.ItemID (_glasses [UnityEngine.Random.Range (0, _glasses.Count)]);
			Item item_scarf = itemsDatabase.ItemID (_scarfs [UnityEngine.Random.Range (0, _scarfs.Count)]);

			// Full random always adds exactly three entries: one hat, one glasses and one scarf.
			items.Add (item_hat);
			items.Add (item_glass);
			items.Add (item_scarf);
		}

		if (generation == GenerationTypePup.shop)
		{
			List<int> _hats = new List<int> ();
			List<int> _glasses = new List<int> ();
	
			// Repeated IDs raise their odds: 1001 appears twice among 14 entries, so it is drawn
			// with a 2 in 14 chance.
			_hats.Add (1001);
			_hats.Add (1002); 
			_hats.Add (1003); 
			_hats.Add (1001);
			_hats.Add (1002);
			_hats.Add (1003);
			_hats.Add (1011);
			_hats.Add (1021);
			_hats.Add (1031);
			_hats.Add (1051);
			_hats.Add (1147);
			_hats.Add (-1);
			_hats.Add (-1);
			_hats.Add (-1);

			_glasses.Add (1000);
			_glasses.Add (1010);
			_glasses.Add (1014);
			_glasses.Add (1015);
			_glasses.Add (-1);
			_glasses.Add (-1);

			Item item_hat = itemsDatabase.ItemID (_hats [UnityEngine.Random.Range (0, _hats.Count)]);
			Item item_glass = itemsDatabase.ItemID (_glasses [UnityEngine.Random.Range (0, _glasses.Count)]);

			// Only non-null lookups are kept, so a shop pup can have no hat, no glasses, or
			// neither.
			if(item_hat != null)
			{
				items.Add (item_hat);
			}
			if(item_glass != null)
			{
				items.Add (item_glass);
			}
		}
	}

	void CreateSprites ()
	{
		GameObject pet_prefab = null;

		// Picks one of seven prefab slots, 0 to 6, once for the whole loop.
		int control_collection = UnityEngine.Random.Range (0, 7);

		// Each pass overwrites pet_prefab, so the chosen slot of the last collection is used; an
		// empty list leaves it null and triggers the warning below.
		foreach (PetSpriteCollection item in collections) {
			pet_prefab = item.small;

			switch (control_collection) {
				case 0:
					pet_prefab = item.egg; 
					break;
				case 1:
					pet_prefab = item.small; 
					break;
				case 2:
					pet_prefab = item.teen; 
					break;
				case 3:
					pet_prefab = item.big; 
					break;
				case 4:
					pet_prefab = item.small_sleep; 
					break;
				case 5:
					pet_prefab = item.teen_sleep; 
					break;
				case 6:
					pet_prefab = item.big_sleep; 
					break;
			}
		}

		if (pet_prefab != null)
		{
			// Spawned at this object's position and rotation, then parented here and named "pet".
			pet = Instantiate (pet_prefab, mTrans.position, mTrans.rotation);
			pet.transform.parent = mTrans;
			pet.transform.name = "pet";
		}
		else
		{
			Debug.LogWarning ("Don't find pet prefabs"); 
		}

		// Matches every scene item against every pet item by ID, so a scene item spawns once per
		// matching entry in items; each spawned object goes to the container and list for its item
		// type.
		foreach (SceneItem item in isc.items_collection) {
			Item _item;

			_item = itemsDatabase.ItemID(item.itemID);

			if(_item != null)
			{
				foreach (Item pet_item in items) {
					if(_item.itemID == pet_item.itemID)
					{
						if(_item.itemType == ItemType.hat)
						{
							GameObject obj = Instantiate(item.obj);
							obj.transform.parent = hats.transform;
							obj.transform.name = item.obj.name;
							hat_list.Add(obj);

							// Each spawned accessory ends up with a SceneItemClass holding its
							// item and scene entry; HatCrop reads the scene entry's type from it.
							if(obj.GetComponent<SceneItemClass>() == null)
							{
							obj.AddComponent<SceneItemClass>();
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}
							else
							{
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}


						}
						if(_item.itemType == ItemType.glass)
						{
							GameObject obj = Instantiate(item.obj);
							obj.transform.parent = glasses.transform;
							obj.transform.name = item.obj.name;
							glasse_list.Add(obj);

							if(obj.GetComponent<SceneItemClass>() == null)
							{
								obj.AddComponent<SceneItemClass>();
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}
							else
							{
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}

						}
						if(_item.itemType == ItemType.necklace)
						{
							GameObject obj = Instantiate(item.obj);
							obj.transform.parent = necklace.transform;
							obj.transform.name = item.obj.name;
							necklace_list.Add(obj);

							if(obj.GetComponent<SceneItemClass>() == null)
							{
								obj.AddComponent<SceneItemClass>();
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}
							else
							{
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}

						}
						if(_item.itemType == ItemType.scarf)
						{
							GameObject obj = Instantiate(item.obj);
							obj.transform.parent = scarfs.transform;
							obj.transform.name = item.obj.name;
							scarf_list.Add(obj);

							if(obj.GetComponent<SceneItemClass>() == null)
							{
								obj.AddComponent<SceneItemClass>();
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}
							else
							{
								obj.GetComponent<SceneItemClass>().item = _item;
								obj.GetComponent<SceneItemClass>().sceneitem = item;
							}

						}
					}
				}
			}
		}

		PetSpritesClass pet_sprite_class = pet.GetComponent<PetSpritesClass> ();
		if(pet_sprite_class != null)
		{
			hats.SetActive(true);
			glasses.SetActive(true);
			necklace.SetActive(true);
			scarfs.SetActive(true);

			// Reparents the containers under the pet's anchor objects, then resets their local
			// position and scale so accessories sit exactly on those anchors.
			hats.transform.parent = pet_sprite_class.hat.transform;
			glasses.transform.parent = pet_sprite_class.glass.transform;
			necklace.transform.parent = pet_sprite_class.necklace.transform;
			scarfs.transform.parent = pet_sprite_class.glass.transform;

			hats.transform.localPosition = Vector3.zero;
			glasses.transform.localPosition = Vector3.zero;
			necklace.transform.localPosition = Vector3.zero;
			scarfs.transform.localPosition = Vector3.zero;

			hats.transform.localScale = Vector3.one;
			glasses.transform.localScale = Vector3.one;
			necklace.transform.localScale = Vector3.one;
			scarfs.transform.localScale = Vector3.one;

		}
		else
		{
			hats.SetActive(false);
			glasses.SetActive(false);
			necklace.SetActive(false);
			scarfs.SetActive(false);
		}

		List<GameObject> all_items = new List<GameObject> ();
		all_items.AddRange (hat_list);
		all_items.AddRange (glasse_list);
		all_items.AddRange (necklace_list);
		all_items.AddRange (scarf_list);
		// Runs for every spawned accessory, whether or not the pet has a PetSpritesClass.
		foreach (GameObject item in all_items) {
			SIC_Check(item);
		}

		// HatCrop reads PetSpritesClass parts, so it runs only when that component is present.
		if(pet_sprite_class != null)
		HatCrop ();

		// Gathered last so the list covers the pet's tk2dSprite components at their final place in
		// the hierarchy.
		sprites.AddRange (pet.GetComponentsInChildren<tk2dSprite>());
	}

	/// <summary>
	/// Shows or hides the pet's head and ear sprites to suit the hat's scene type; with no hat the
	/// type stays none and the full head is shown.
	/// </summary>
	void HatCrop ()
	{
		SceneItemType _sceneitem_type = SceneItemType.none;

		// Only the type of the last hat in hat_list takes effect.
		foreach (GameObject item in hat_list) {
			_sceneitem_type = item.GetComponent<SceneItemClass>().sceneitem.type;
		}

		//None
		if(_sceneitem_type == SceneItemType.none)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);
		}

		//Basic
		if(_sceneitem_type == SceneItemType.basic)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);
		}

		//No head
		if(_sceneitem_type == SceneItemType.no_head)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(false);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(false);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
		}

		//Head Crop
		if(_sceneitem_type == SceneItemType.head_croop)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(false);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
		}

		//L ear
		if(_sceneitem_type == SceneItemType.l_ear)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
		}

		//r ear
		if(_sceneitem_type == SceneItemType.r_ear)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);
		}

		//no ear
		if(_sceneitem_type == SceneItemType.no_ear)
		{
			pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
			pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
			pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
		}
	}

	/// <summary>
	/// Toggles optional sleep and nose child objects on an accessory; both flags are fixed to
	/// false, so the nosleep and nonose variants are always the ones shown.
	/// </summary>
	void SIC_Check (GameObject _item)
	{
		if(_item.GetComponent<SIC_sleep>() != null)
		{
			bool isSleep = false;
			if(isSleep)
			{
				_item.GetComponent<SIC_sleep>().sleep.SetActive(true);
				_item.GetComponent<SIC_sleep>().nosleep.SetActive(false);
			}
			else
			{
				_item.GetComponent<SIC_sleep>().sleep.SetActive(false);
				_item.GetComponent<SIC_sleep>().nosleep.SetActive(true);
			}
		}

		if(_item.GetComponent<SIC_nose>() != null)
		{
			bool isNose = false;
			if(isNose)
			{
				_item.GetComponent<SIC_nose>().nose.SetActive(true);
				_item.GetComponent<SIC_nose>().nonose.SetActive(false);
			}
			else
			{
				_item.GetComponent<SIC_nose>().nose.SetActive(false);
				_item.GetComponent<SIC_nose>().nonose.SetActive(true);
			}
		}
	}
}
