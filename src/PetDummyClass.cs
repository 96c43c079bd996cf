/*
 * Builds and runs a display-only pet in the scene. On Start it fills the pet's stats and equipped
 * item list, either from PlayerPrefs or from a random generator. It then instantiates the body
 * prefab that matches type, age and sleep state, dresses it with accessory prefabs under four
 * anchor objects, and mirrors, tints, scales and flattens the child hierarchy. Update keeps the
 * tint in step with the location's time of day, runs the short eating timer started by PetFeed,
 * and refreshes the emotion and dirt overlays every frame. Start's order matters: LoadPet must
 * fill the stats and items before CreateSprites reads them, and the mirror and depth passes run
 * after CreateSprites so they also move the new body and accessories.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Preconditions: hats, glasses, necklace, scarfs, isc, itemsDatabase and collections must be
/// assigned in the inspector, and a scene object named GlobalClass must exist, because Start and
/// CreateSprites use them without null checks.
/// </summary>
public class PetDummyClass : MonoBehaviour
{
    /// <summary>
    /// Read only when load_from_save is off: picks GenerateDefaultPet, which only sets the name,
    /// instead of the random generator.
    /// </summary>
    public bool default_animal;
    /// <summary>
    /// When set, Start negates the local z of every child whose z is nonzero and turns the whole
    /// pet 180 degrees around Y.
    /// </summary>
    public bool mirror;
    public string petName;
    /// <summary>
    /// Compared with the integer value of each PetSpriteCollection.type to choose the body set; the
    /// random generator only produces values 2 to 7.
    /// </summary>
    public int petType;
    /// <summary>
    /// Selects the body stage in CreateSprites: 1 egg, 2 small, 3 teen, 4 or more big. Age 0
    /// matches no body, and PetAcheCheck ignores ages 0 and 1.
    /// </summary>
    public int petAge;
    /// <summary>
    /// Cleanliness level read by PetDirtyCheck. Above 0.9 shows no dirt overlay, and each lower
    /// band adds one more overlay cumulatively, up to all five at 0.3 or less.
    /// </summary>
    public float petBeaty;
    /// <summary>
    /// At 0.3 or less, Start sets ache, which turns on the head ache sprite for pets aged 2 and up.
    /// </summary>
    public float petHealt_ache;
    /// <summary>
    /// Selects the prize tier in GenerateRNDPet. Values 0 to 6 have item tables; -1, which is set
    /// when offline, and any other value add no items.
    /// </summary>
    public int petRarity;

    /// <summary>
    /// Source of the accessory prefab entries that CreateSprites matches against items by itemID.
    /// </summary>
    public ItemSpriteCollections isc;
    /// <summary>
    /// Anchor objects for the four accessory kinds. CreateSprites parents instances under them,
    /// then re-parents the anchors themselves onto the body's anchor points.
    /// </summary>
    public GameObject hats;
    public GameObject glasses;
    public GameObject necklace;
    public GameObject scarfs;
    /// <summary>
    /// The instantiated body, renamed pet. It stays unset until CreateSprites finds a matching
    /// prefab.
    /// </summary>
    public GameObject pet;
    /// <summary>
    /// Chooses the sleeping body prefabs, forces the sleep emotion, swaps which ear a hat hides,
    /// and picks the sleep variants of accessories.
    /// </summary>
    public bool sleep;
    public bool ache;
    /// <summary>
    /// When set, Start applies _scale to x and y and keeps z at 1.
    /// </summary>
    public bool scale;
    public PetDirty dirty;
    /// <summary>
    /// Mirrors whether _eat_time is still positive and is recomputed each Update, so writing it
    /// directly is overwritten on the next frame.
    /// </summary>
    public bool eat;
    public float _eat_time;
    /// <summary>
    /// When set, Start takes the time of day from Location_Time instead of GlobalClass.
    /// </summary>
    public bool loc_time;

    /// <summary>
    /// Tints written to every collected sprite for the matching time of day.
    /// </summary>
    public Color color_morning;
    public Color color_day;
    public Color color_evening;
    public Color color_night;
    public Color color_rain;
    /// <summary>
    /// The tint currently chosen; it keeps its previous value if currentToD matches none of the
    /// five cases.
    /// </summary>
    public Color _color;

    /// <summary>
    /// Cached transform, assigned at the top of Start. CreateSprites and the mirror pass depend on
    /// it, so calling them before Start would find it unset.
    /// </summary>
    public Transform mTrans;

    /// <summary>
    /// Chooses how GenerateRNDPet picks petType; none leaves petType at its starting value of 2.
    /// </summary>
    public enum GenerationType
    {
        none,
        fullrandom,
        fastfeed,
        beauty_contest
    }
    public ItemsDatabase itemsDatabase;
    /// <summary>
    /// On by default, so Start reads the pet from PlayerPrefs and skips both generators.
    /// </summary>
    public bool load_from_save = true;
    public GenerationType generation = GenerationType.fullrandom;
    /// <summary>
    /// When set, the generated rarity roll overwrites petRarity. When clear, petRarity keeps its
    /// inspector value, which is the only way tier 6 is reached.
    /// </summary>
    public bool rnd_rarity =true;
    /// <summary>
    /// Items to show on the pet. LoadPet or the generator appends to it, and CreateSprites reads it
    /// once.
    /// </summary>
    public List<Item> items = new List<Item>();
    /// <summary>
    /// Instances created by CreateSprites, one list per kind; HatCrop reads hat_list, and SIC_Check
    /// visits the instances in all four lists.
    /// </summary>
    public List<GameObject> hat_list = new List<GameObject>();
    public List<GameObject> glasse_list = new List<GameObject>();
    public List<GameObject> necklace_list = new List<GameObject>();
    public List<GameObject> scarf_list = new List<GameObject>();
    /// <summary>
    /// Switches the body's shadow object on or off in Start, but only when the body has
    /// PetSpritesClass.
    /// </summary>
    public bool shadow = true;
    public float _scale = 1f;
    /// <summary>
    /// Body prefab sets. CreateSprites picks the one whose type equals petType, and the last match
    /// wins if several do.
    /// </summary>
    public List<PetSpriteCollection> collections = new List<PetSpriteCollection>();
    /// <summary>
    /// Overlay objects. PetEmotionsCheck shows each one whose PetEmotionsCollections type equals
    /// emo and hides the others.
    /// </summary>
    public List<GameObject> emotions = new List<GameObject>();
    /// <summary>
    /// Dirt overlays that PetDirtyCheck switches on or off by their PetDirtyCollections type.
    /// </summary>
    public List<GameObject> dirtys = new List<GameObject>();
    /// <summary>
    /// Current emotion. Update swaps it to eat while feeding and back to happy80 afterwards, and
    /// sleep overrides it in PetEmotionsCheck.
    /// </summary>
    public PetEmotions emo = PetEmotions.happy80;
    /// <summary>
    /// Eating duration in seconds that PetFeed copies into _eat_time; with 0.5 the eat emotion
    /// lasts about 30 frames at 60 fps.
    /// </summary>
    public float eat_time = 0.5f;
    /// <summary>
    /// Time of day that picks the tint. Update resyncs it with Location_Time whenever the two
    /// differ.
    /// </summary>
    public TimesofDay currentToD = TimesofDay.day;
    /// <summary>
    /// tk2d sprites recolored on time-of-day changes, gathered from the body's hierarchy at the end
    /// of CreateSprites.
    /// </summary>
    public List<tk2dSprite> sprites = new List<tk2dSprite>();

    /// <summary>
    /// Children with a nonzero local z. Start fills it once and reuses it for the mirror pass and
    /// the depth pass.
    /// </summary>
    public List<Transform> all_child= new List<Transform>();



    /// <summary>
    /// Reference to the scene's GlobalClass component, used only to read its time of day in Start.
    /// </summary>
    GlobalClass gv;

	void Awake() {

        // Looked up in Awake so that Start can read the global time of day; the object must be
        // named exactly GlobalClass.
        gv = GameObject.Find("GlobalClass").GetComponent<GlobalClass>(); //get GlobalVariables to Script

    }
	
	
	void Start() {

        mTrans = transform;

        // Negates this object's world position and gives each accessory anchor that value as its
        // local position. CreateSprites later zeroes it when the body has PetSpritesClass.
        var _back_loc = -1 * mTrans.position;
        hats.transform.localPosition = _back_loc;
        glasses.transform.localPosition = _back_loc;
        necklace.transform.localPosition = _back_loc;
        scarfs.transform.localPosition = _back_loc;

        //Set TimeOfTheDay
        if(gv != null) {
            // The global time of day is only the starting value; loc_time can replace it later in
            // Start.
            currentToD = gv.currentToD;
        }


        // LoadPet must run first because it fills petType, petAge and items, which CreateSprites
        // reads.
        LoadPet();

        CreateSprites();

        //aching pet
        if(petHealt_ache <= 0.3f){
            // Example: the generator's 0.2 health gives ache true, and so does a missing saved
            // value, which reads as 0; 1.0 gives false.
            ache = true;
        }else{
            ache = false;
        }

        // PetAcheCheck reads the ache flag set just above. The emotion and dirt checks also repeat
        // every Update.
        PetEmotionsCheck();
        PetDirtyCheck();
        PetAcheCheck();

        //data for mirroring
        all_child.AddRange(GetComponentsInChildren<Transform>());
        // GetComponentsInChildren includes this object itself. The filtering works on a copy
        // because removing from all_child while iterating it would throw.
        var sub_all_child = new List<Transform>();
        sub_all_child.AddRange(all_child);

        
        foreach(var item in all_child) {
            // The comparison is exact: only children at z exactly 0 are dropped, so the mirror and
            // depth passes leave them alone.
            if(item.transform.localPosition.z == 0){
               sub_all_child.Remove(item);                
            }
        }
        all_child.Clear();
        all_child.AddRange(sub_all_child);

       

        
        

        //mirror
        if(mirror) {

            foreach(var item in all_child) {
                var new_pos = item.transform.localPosition;
                // Example: a child at local z 2 moves to -2, and the depth pass below later turns
                // that into -0.2.
                new_pos.z = -1 * new_pos.z;

                item.transform.localPosition = new_pos;

            }

            var new_rotation = Quaternion.identity;
            // A 180-degree turn around Y rotates the whole hierarchy and reverses its x axis on
            // screen.
            new_rotation.eulerAngles = new Vector3(0f, -180f, 0f);
            mTrans.localRotation = new_rotation;
        }

        //look to local Time/Loc_Time
        if(loc_time){
            // Without a Location_Time, the value from GlobalClass stays and a warning is logged.
            if(Location_Time.Instance != null) {
                currentToD = Location_Time.Instance.currentToD;
            } else {
                Debug.LogWarning("DummyPet not found a local time manager");

            }


        }
        //sprite painter
        if(currentToD == TimesofDay.morning) {
            // Same mapping as SpritePaint, applied once here after the time of day is settled.
            _color = color_morning;
        }

        if(currentToD == TimesofDay.day) {
            _color = color_day;
        }

        if(currentToD == TimesofDay.evening) {
            _color = color_evening;
        }

        if(currentToD == TimesofDay.night) {
            _color = color_night;

        }            

        if(currentToD == TimesofDay.rain) {
            _color = color_rain;
        }


        // Only the sprites gathered by CreateSprites are tinted; comparing first skips redundant
        // color writes.
        foreach(var item in sprites) {

            if(item.color != _color) {
               item.color = _color;
            }
        }

        // Only a body prefab that carries PetSpritesClass has a shadow to switch.
        if(pet.GetComponent<PetSpritesClass>() != null)
        if(shadow) {
            // The shadow follows the shadow flag. Without braces, the check above covers both
            // branches.
            pet.GetComponent<PetSpritesClass>().shadow.SetActive(true);
        } else {
            pet.GetComponent<PetSpritesClass>().shadow.SetActive(false);

        }

        //scale hack
        if(scale){
            // Example: a _scale of 0.5 halves width and height; z stays 1 whatever _scale is.
            mTrans.localScale = new Vector3(_scale, _scale, 1f);
        }
      

        //deep hack
        foreach(var item in all_child) {
            // Skips entries whose name equals this object's name, which excludes the root itself
            // if it passed the z filter.
            if(item.gameObject.name != mTrans.gameObject.name){
                var new_pos = item.transform.localPosition;
                
               
                // Shrinks each child's depth offset to a tenth, for example -2 to -0.2. The order
                // of the layers is kept, but they sit closer together.
                new_pos.z = 0.1f * new_pos.z;

                

                item.transform.localPosition = new_pos;
            }

                        
        }

    	
    }
	
	
	/// <summary>
	/// Each frame, resyncs the time of day and tint, advances the eating timer, and reapplies the
	/// emotion and dirt overlays.
	/// </summary>
	void Update() {

        //Update sprite colors after change time of the day
        if(currentToD == default(TimesofDay)) {
            // While currentToD still holds the enum's default value, it is refreshed from
            // Location_Time; without a Location_Time the warning repeats every frame.
            if(Location_Time.Instance != null) {
                currentToD = Location_Time.Instance.currentToD;
                SpritePaint();
            } else {
                Debug.LogWarning("DummyPet not found a local time manager");
            }
        }

        // Repaints only when the location's time of day differs from the stored one, so a steady
        // time costs one comparison per frame.
        if(Location_Time.Instance != null && currentToD != Location_Time.Instance.currentToD){

            currentToD = Location_Time.Instance.currentToD;
            SpritePaint();
        }
            
            
            
    	if(_eat_time > 0){
            // Counts down by frame time. Example: 0.5 s lasts about 30 frames at 60 fps, and the
            // final value may dip just below zero.
            _eat_time -= Time.deltaTime;
            eat = true;
        }else{
            eat = false;
        }


        if(eat){
            // While eating, the emotion is forced to eat every frame. PetEmotionsCheck below still
            // replaces it with sleep when sleep is set.
            emo = PetEmotions.eat;
        }else{
            // Restores happy80 only if the emotion is still eat, so any other emotion set from
            // outside survives the end of eating.
            if(emo == PetEmotions.eat){
                emo = PetEmotions.happy80;
            }
        }

        // Reapplied every frame, so changes to emo, sleep or petBeaty made elsewhere show without
        // an explicit call.
        PetEmotionsCheck();
        PetDirtyCheck();


    }
	
	
	/// <summary>
	/// Maps currentToD to one of the five configured colors and writes it to each collected sprite
	/// whose color differs. If no case matches, the previous tint is reused.
	/// </summary>
	void SpritePaint() {
       //sprite painter
        if(currentToD == TimesofDay.morning) {
            _color = color_morning;
        }

        if(currentToD == TimesofDay.day) {
            _color = color_day;
        }

        if(currentToD == TimesofDay.evening) {
            _color = color_evening;
        }

        if(currentToD == TimesofDay.night) {
            _color = color_night;

        }            

        if(currentToD == TimesofDay.rain) {
            _color = color_rain;
        }


        foreach(var item in sprites) {

            if(item.color != _color) {
                item.color = _color;
            }
        }
    }

    /// <summary>
    /// Fills the pet either from saved PlayerPrefs keys or by generation. It only appends to items,
    /// so calling it twice duplicates entries.
    /// </summary>
    public void LoadPet() {
        if(load_from_save) {
            // Missing keys give Unity's defaults: an empty name, type and age 0, and beauty and
            // health 0. A fresh save therefore shows all five dirt overlays, and age 0 selects no
            // body.
            petName = PlayerPrefs.GetString("petName");
            petType = PlayerPrefs.GetInt("pettype");
            petAge = PlayerPrefs.GetInt("petage");
            petBeaty = PlayerPrefs.GetFloat("petbeaty");
            petHealt_ache = PlayerPrefs.GetFloat("petHealt_ache");

            // Scans every ID from 0 to 2000 inclusive. An item is added only if its count key is
            // positive, its active flag equals 1 and the database knows the ID.
            for(var item_id = 0; item_id <= 2000; item_id++) {
                if(PlayerPrefs.HasKey("itemID_" + item_id)) {
                    var count = PlayerPrefs.GetInt("itemID_" + item_id);
                    // A missing active key reads as 0, which counts as not equipped.
                    var equipp = PlayerPrefs.GetInt("active_itemID_" + item_id);
                    var new_item = itemsDatabase.ItemID(item_id);
                    if(new_item != null && count > 0 && equipp == 1) {
                        items.Add(new_item);
                    }
                }
            }
            
        }else{
            // Default generation keeps the inspector stats; random generation rolls new ones.
            if(default_animal){
                GenerateDefaultPet();
            }else{
                GenerateRNDPet();
            }
        }





    }

    /// <summary>
    /// Instantiates the body for petType, petAge and sleep, creates accessory instances for the
    /// equipped items, attaches the anchors to the body, and collects the tk2d sprites for tinting.
    /// </summary>
    public void CreateSprites() {

        GameObject pet_body = null;

        foreach(var _collection in collections) {
            if(petType == (int)_collection.type) {
                //not sleep
                if(!sleep) {
                    // Eggs use the same prefab whether awake or asleep. An age of 0 or below
                    // matches nothing and leaves pet_body null.
                    if(petAge == 1){pet_body = _collection.egg;}
                    if(petAge == 2){pet_body = _collection.small;}
                    if(petAge == 3){pet_body = _collection.teen;}
                    if(petAge >= 4){pet_body = _collection.big;}
                }

                //sleep
                if(sleep) {
                    if(petAge == 1){pet_body = _collection.egg;}
                    if(petAge == 2){pet_body = _collection.small_sleep;}
                    if(petAge == 3){pet_body = _collection.teen_sleep;}
                    if(petAge >= 4){pet_body = _collection.big_sleep;}
                }
            }
        }

        if(pet_body != null) {
            // Spawned at this object's pose and then parented, so its local offset starts at zero.
            pet = GameObject.Instantiate(pet_body, mTrans.position, mTrans.rotation);
            pet.transform.parent = mTrans;
            pet.transform.name = "pet";

        } else {
            Debug.LogWarning("Don't find pet prefabs");
        }



        // The outer loop runs over scene entries and the inner loop over equipped items, giving
        // one instance per matching pair. An ID present twice in items gets two instances; an ID
        // without a scene entry gets none.
        foreach(var item_c in isc.items_collection) {
            //get prefab seted up
            var item_prefab = itemsDatabase.ItemID(item_c.itemID);
            // Entries whose ID is unknown to the database are skipped.
            if(item_prefab != null) {
                foreach(var pet_item in items) {
                    if(item_prefab.itemID == pet_item.itemID) {

                        //hat
                        if(item_prefab.itemType == ItemType.hat) {
                            // Instantiated without a parent and then attached; assigning
                            // transform.parent keeps the instance's world pose. The name copy
                            // drops the (Clone) suffix.
                            var hat = GameObject.Instantiate(item_c.obj);
                            hat.transform.parent = hats.transform;
                            hat.transform.name = item_c.obj.name;
                            hat_list.Add(hat);

                            // Whether or not the prefab already carries SceneItemClass, the
                            // instance ends up with one linked to both the database item and the
                            // scene entry. HatCrop later reads sceneitem.type from it.
                            if(hat.GetComponent<SceneItemClass>() == null) {
                                hat.AddComponent<SceneItemClass>();
                                hat.GetComponent<SceneItemClass>().item = item_prefab;
                                hat.GetComponent<SceneItemClass>().sceneitem = item_c;
                            } else {
                                hat.GetComponent<SceneItemClass>().item = item_prefab;
                                hat.GetComponent<SceneItemClass>().sceneitem = item_c;
                            }
                        }


                        //glass
                        if(item_prefab.itemType == ItemType.glass) {
                            var glass = GameObject.Instantiate(item_c.obj);
                            glass.transform.parent = glasses.transform;
                            glass.transform.name = item_c.obj.name;
                            glasse_list.Add(glass);

                            if(glass.GetComponent<SceneItemClass>() == null) {
                                glass.AddComponent<SceneItemClass>();
                                glass.GetComponent<SceneItemClass>().item = item_prefab;
                                glass.GetComponent<SceneItemClass>().sceneitem = item_c;
                            } else {
                                glass.GetComponent<SceneItemClass>().item = item_prefab;
                                glass.GetComponent<SceneItemClass>().sceneitem = item_c;
                            }
                        }

                        //necklace
                        if(item_prefab.itemType == ItemType.necklace) {
                            var _necklace = GameObject.Instantiate(item_c.obj);
                            _necklace.transform.parent = necklace.transform;
                            _necklace.transform.name = item_c.obj.name;
                            necklace_list.Add(_necklace);

                            if(_necklace.GetComponent<SceneItemClass>() == null) {
                                _necklace.AddComponent<SceneItemClass>();
                                _necklace.GetComponent<SceneItemClass>().item = item_prefab;
                                _necklace.GetComponent<SceneItemClass>().sceneitem = item_c;
                            } else {
                                _necklace.GetComponent<SceneItemClass>().item = item_prefab;
                                _necklace.GetComponent<SceneItemClass>().sceneitem = item_c;
                            }
                        }
                        //scarf
                        if(item_prefab.itemType == ItemType.scarf) {
                            // Scarves follow the same steps as hats, under the scarfs anchor.
                            var scarf = GameObject.Instantiate(item_c.obj);
                            scarf.transform.parent = scarfs.transform;
                            scarf.transform.name = item_c.obj.name;
                            scarf_list.Add(scarf);

                            if(scarf.GetComponent<SceneItemClass>() == null) {
                                scarf.AddComponent<SceneItemClass>();
                                scarf.GetComponent<SceneItemClass>().item = item_prefab;
                                scarf.GetComponent<SceneItemClass>().sceneitem = item_c;
                            } else {
                                scarf.GetComponent<SceneItemClass>().item = item_prefab;
                                scarf.GetComponent<SceneItemClass>().sceneitem = item_c;
                            }
                        }
                    }
                }
            }

        }


        // The body's anchor points for accessories come from PetSpritesClass; a body without it
        // shows no accessories.
        var pet_sprite_class = pet.GetComponent<PetSpritesClass>();


        //add accessories or not
        if(pet_sprite_class !=  null) {
            hats.SetActive(true);
            glasses.SetActive(true);
            necklace.SetActive(true);
            scarfs.SetActive(true);


            // Re-parenting moves the anchors onto the body's anchor points. Zeroing position and
            // resetting scale below then place them exactly on those points, whatever offset Start
            // gave them.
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
            
            

        } else {
            // The anchors and every instance under them are hidden, but the instances were still
            // created and are still checked below.
            hats.SetActive(false);
            glasses.SetActive(false);
            necklace.SetActive(false);
            scarfs.SetActive(false);

        }

        // The four kinds are combined so that SIC_Check runs once per instance.
        var sub_list = new List<GameObject>();
        sub_list.AddRange(hat_list);
        sub_list.AddRange(glasse_list);
        sub_list.AddRange(necklace_list);
        sub_list.AddRange(scarf_list);

        foreach(var item in sub_list) {
            SIC_Check(item);

        }

        // HatCrop reads PetSpritesClass parts, so it runs only when the body has them.
        if(pet_sprite_class != null)
        HatCrop();




        // Collected last, so the tint reaches every tk2dSprite under pet at this point, including
        // anything parented there above.
        sprites.AddRange(pet.GetComponentsInChildren<tk2dSprite>());

    }

    /// <summary>
    /// Sleep overrides emo first. Overlays lacking PetEmotionsCollections are left as they are, and
    /// several overlays sharing the matching type would all show.
    /// </summary>
    public void PetEmotionsCheck() {


        if(sleep) {
            emo = PetEmotions.sleep;
        }


        foreach(var emotion in emotions) {
            if(emotion.GetComponent<PetEmotionsCollections>() !=  null) {
                var emoz = emotion.GetComponent<PetEmotionsCollections>().type;
                if(emoz == emo) {
                    emotion.SetActive(true);
                } else {
                    emotion.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Decides which head and ear sprites stay visible, based on the hat's SceneItemType.
    /// </summary>
    public void HatCrop() {
        var hat_type = SceneItemType.none;
        // Only the last hat in hat_list decides; with no hats the type stays none.
        foreach(var hatz in hat_list) {
            hat_type = hatz.GetComponent<SceneItemClass>().sceneitem.type;
        }

        if(sleep) {
            // While sleeping, the sides are swapped: a hat marked l_ear uses the r_ear layout, and
            // the other way round.
            if(hat_type == SceneItemType.l_ear) {
                hat_type = SceneItemType.r_ear;
            } else if(hat_type == SceneItemType.r_ear) {
                hat_type = SceneItemType.l_ear;
            }
        }


        // none and basic keep the head, the cropped head and both ears visible. A type that
        // matches none of these cases changes nothing.
        if(hat_type == SceneItemType.none) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);

        }

        if(hat_type == SceneItemType.basic) {

            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);

        }

        // no_head hides all four parts; head_croop keeps only the cropped head.
        if(hat_type == SceneItemType.no_head) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(false);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(false);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
        }
        if(hat_type == SceneItemType.head_croop) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(false);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
        }
        // l_ear keeps the left ear and hides the right, r_ear does the opposite, and no_ear hides
        // both ears but keeps the head.
        if(hat_type == SceneItemType.l_ear) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(true);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
        }
        if(hat_type == SceneItemType.r_ear) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(true);
        }
        if(hat_type == SceneItemType.no_ear) {
            pet.GetComponent<PetSpritesClass>().head_crop_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().head_sprite.SetActive(true);
            pet.GetComponent<PetSpritesClass>().l_ear.SetActive(false);
            pet.GetComponent<PetSpritesClass>().r_ear.SetActive(false);
        }

    }

    /// <summary>
    /// Chooses variant children on one accessory instance: sleep or awake, and nose or no nose
    /// depending on petType.
    /// </summary>
    public void SIC_Check(GameObject _item) {
        if(_item.GetComponent<SIC_sleep>() != null) {
            if(sleep) {
                _item.GetComponent<SIC_sleep>().sleep.SetActive(true);
                _item.GetComponent<SIC_sleep>().nosleep.SetActive(false);
            } else {
                _item.GetComponent<SIC_sleep>().sleep.SetActive(false);
                _item.GetComponent<SIC_sleep>().nosleep.SetActive(true);
            }

        }

        if(_item.GetComponent<SIC_nose>() != null) {
            // Types 2, 5 and 6 get the nose variant; every other type gets nonose.
            if(petType == 2 || petType == 6 || petType == 5) {
                _item.GetComponent<SIC_nose>().nose.SetActive(true);
                _item.GetComponent<SIC_nose>().nonose.SetActive(false);
            } else {
                _item.GetComponent<SIC_nose>().nose.SetActive(false);
                _item.GetComponent<SIC_nose>().nonose.SetActive(true);
            }

        }

    }

    /// <summary>
    /// Turns petBeaty into five cumulative dirt flags, then applies them to the overlays by type.
    /// </summary>
    public void PetDirtyCheck() {

        var dirty_01 = false;
        var dirty_02 = false;
        var dirty_03 = false;
        var dirty_04 = false;
        var dirty_05 = false;

        // Example: 0.65 falls in the second band and sets dirty_01 and dirty_02, while 0.95 sets
        // none. Each band includes its upper bound, so exactly 0.9 sets dirty_01.
        if(petBeaty <= 0.9f && petBeaty > 0.7f) {
            dirty_01 = true;
        } else if(petBeaty <= 0.7f && petBeaty > 0.6f) {
            dirty_02 = true;
            dirty_01 = true;
        } else if(petBeaty <= 0.6f && petBeaty > 0.5f) {
            dirty_03 = true;
            dirty_02 = true;
            dirty_01 = true;
        } else if(petBeaty <= 0.5f && petBeaty > 0.3f) {
            dirty_04 = true;
            dirty_03 = true;
            dirty_02 = true;
            dirty_01 = true;
        } else if(petBeaty <= 0.3f) {
            dirty_05 = true;
            dirty_04 = true;
            dirty_03 = true;
            dirty_02 = true;
            dirty_01 = true;
        }

        // Each overlay responds to the one flag matching its type; overlays without
        // PetDirtyCollections are never touched.
        foreach(var dirtyz in dirtys) {
            if(dirtyz.GetComponent<PetDirtyCollections>() !=  null) {
                var _dirt = dirtyz.GetComponent<PetDirtyCollections>().type;

                if(dirty_01 && _dirt == PetDirty.dirty_01) {
                    dirtyz.SetActive(true);
                } else if(!dirty_01 && _dirt == PetDirty.dirty_01) {
                    dirtyz.SetActive(false);
                }

                if(dirty_02 && _dirt == PetDirty.dirty_02) {
                    dirtyz.SetActive(true);
                } else if(!dirty_02 && _dirt == PetDirty.dirty_02) {
                    dirtyz.SetActive(false);
                }

                if(dirty_03 && _dirt == PetDirty.dirty_03) {
                    dirtyz.SetActive(true);
                } else if(!dirty_03 && _dirt == PetDirty.dirty_03) {
                    dirtyz.SetActive(false);
                }

                if(dirty_04 && _dirt == PetDirty.dirty_04) {
                    dirtyz.SetActive(true);
                } else if(!dirty_04 && _dirt == PetDirty.dirty_04) {
                    dirtyz.SetActive(false);
                }

                if(dirty_05 && _dirt == PetDirty.dirty_05) {
                    dirtyz.SetActive(true);
                } else if(!dirty_05 && _dirt == PetDirty.dirty_05) {
                    dirtyz.SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Ages 0 and 1 never change the ache sprite. For older pets it follows ache, but only when the
    /// body has PetSpritesClass, because that check guards the whole if/else.
    /// </summary>
    public void PetAcheCheck() {
        if(petAge != 0 && petAge != 1) {
            if(pet.GetComponent<PetSpritesClass>() != null)
            if(ache) {
                pet.GetComponent<PetSpritesClass>().head_ache_sprite.SetActive(true);

            } else {
                pet.GetComponent<PetSpritesClass>().head_ache_sprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only sets the name; type, age, beauty, health and items keep their inspector values.
    /// </summary>
    public void GenerateDefaultPet() {
        petName = "Default";


    }
    /// <summary>
    /// Rolls type, age, beauty, health and rarity, then appends prize items for the rarity tier.
    /// </summary>
    public void GenerateRNDPet() {
        petName = "Generation";
        petType = 2;
        var rndr = 0;

        //fullrandom 
        if(generation == GenerationType.fullrandom) {
            // Random.Range with ints excludes its upper bound, so 80% of rolls pick types 2 to 5
            // and the rest type 6 or 7.
            rndr = Random.Range(0, 100);
            if(rndr < 80) {
                petType = Random.Range(2, 6);
            } else {
                petType = Random.Range(6, 8);
            }
        } else if(generation == GenerationType.fastfeed) {
            // Without a fastfeed manager the type stays 2.
            if(fastfeed_Game_Manager.Instance != null) {
                // Reads the player's saved type and gives this pet one from the opposite list:
                // from predator_list if the player's type is in vegan_list, otherwise from
                // vegan_list.
                var pet_animal = PlayerPrefs.GetInt("pettype");
                var is_vegan = false;
                foreach(var pet_type in fastfeed_Game_Manager.Instance.vegan_list) {
                    if(pet_animal == pet_type) {
                        is_vegan = true;
                    }
                }
                if(is_vegan){
                    petType = fastfeed_Game_Manager.Instance.predator_list[Random.Range(0, fastfeed_Game_Manager.Instance.predator_list.Count)];
                }else{
                    petType = fastfeed_Game_Manager.Instance.vegan_list[Random.Range(0, fastfeed_Game_Manager.Instance.vegan_list.Count)];
                }

                
            }
        } else if(generation == GenerationType.beauty_contest) {
            // Weights: type 2 gets 45%, type 3 gets 30%, types 4 and 5 get 10% each, type 6 gets
            // 3% and type 7 gets 2%.
            rndr = Random.Range(0, 100);
            if(rndr >= 0 && rndr < 45) {
                petType = 2;
            } else if(rndr >= 45 && rndr < 75) {
                petType = 3;
            } else if(rndr >= 75 && rndr < 85) {
                petType = 4;
            } else if(rndr >= 85 && rndr < 95) {
                petType = 5;
            } else if(rndr >= 95 && rndr < 98) {
                petType = 6;
            } else if(rndr >= 98 && rndr < 100) {
                petType = 7;
            }

        }



        //chance of generation age

        rndr = Random.Range(0,100);
        //Not cub
        if(rndr< 70){petAge = 2;}
        //teen
        else if(rndr<90){petAge = 3;}
        //big
        else{petAge = 4;}
      

        //to get more beaty from time
        rndr = Random.Range(0,100);      
        // The age roll above gives 70% age 2, 20% age 3 and 10% age 4, so a generated pet is never
        // an egg. Beauty here is 1 for 50%, then 10% each for 0.95, 0.9, 0.8 and 0.7, and 10% get
        // 0.5, which shows four dirt overlays.
        if(rndr < 50){petBeaty = 1f;}
        else if(rndr < 60){petBeaty = 0.95f;}
        else if(rndr < 70){petBeaty = 0.9f;}
        else if(rndr < 80){petBeaty = 0.8f;}
        else if(rndr < 90){petBeaty = 0.7f;}
        else{petBeaty = 0.5f;}
        //chance to generate healthy pet with rare items

        rndr = Random.Range(0,100);
        // 90% are healthy at 1. The other 10% get 0.2, which is at or below 0.3, so Start marks
        // the pet as aching.
        if(rndr < 90){petHealt_ache = 1f;}
        else{petHealt_ache = 0.2f;}
        
        var boxopen = 0;

        rndr = Random.Range(0,100);
        // Rarity roll: 50% tier 0, 10% each for tiers 1 to 4, and 10% tier 5.
        if(rndr < 50){boxopen = 0;}
        else if(rndr < 60){boxopen = 1;}
        else if(rndr < 70){boxopen = 2;}
        else if(rndr < 80){boxopen = 3;}
        else if(rndr < 90){boxopen = 4;}
        else{boxopen = 5;}

        // Offline, the pet is made clean and healthy and boxopen becomes -1. That tier adds no
        // prize items unless the beauty contest rules below raise it.
        if(!UNI_Utility.CheckForInternetConnection()) {
            petBeaty = 1f;
            petHealt_ache = 1f;
            boxopen = -1;
        }



        if(rnd_rarity){
            // With rnd_rarity off, boxopen is discarded.
            petRarity = boxopen;
        }
        
        

        //beauty contest
        if(generation == GenerationType.beauty_contest) {
            //unusual
            if(petType == 6 && petRarity < 4) {
                // Type 6 is raised to at least tier 4; this also raises the -1 from the offline
                // case.
                petRarity = 4;
            }
            //epick

            if(petType == 7) {
                if(petRarity < 4) {
                    petRarity = 4;
                }
                // Type 7 gets at least tier 4 and always full beauty and health.
                petBeaty = 1f;
                petHealt_ache = 1f;
            }

            //healty and beauty for top bets
            if(petRarity >= 3) {
                // Tiers 3 and up get an 80% chance of full beauty and health, in addition to the
                // type 7 rule.
                rndr = Random.Range(0, 100);
                if(rndr < 80) {
                    petBeaty = 1f;
                    petHealt_ache = 1f;

                }
            }
        }



        // GENERATING PRIZEs!!!!
        
        if(petRarity == 0)
        {
        	rndr = Random.Range(0, 100);
            // Tier 0: 70% of pets get the two listed IDs, and the rest get no items.
            if(rndr < 70) {
                var eye_list = new List<int>();
                eye_list.Add(1000); //empty eyes
                var eye_list2 = new List<int>();
                eye_list2.Add(1001); //empty head


                //receive items from list
                var empty_head = itemsDatabase.ItemID(eye_list2[Random.Range(0,eye_list2.Count)]);
                var empy_eye = itemsDatabase.ItemID(eye_list[Random.Range(0,eye_list.Count)]);



                items.Add(empty_head);
                items.Add(empy_eye);
            }
        }

        //friendfeed rarity race
        if(petRarity == 1) {

            // Tier 1: one head pick and one eye pick, each uniform over its list.
            var friend_head = new List<int>();
            var friend_eye = new List<int>();
            friend_eye.Add(1000);//empty
            friend_eye.Add(1010);//glasses white
            friend_eye.Add(1014);//glasses 1
            friend_eye.Add(1137);//glasses 10
            
            
            friend_head.Add(1001);//empty
            friend_head.Add(1002);//bow 3
            friend_head.Add(1003);//bow 4
            friend_head.Add(1011);//pilot cap white

			friend_head.Add(1016);//necktie onice
			friend_head.Add(1028);//necktie black
			
			friend_head.Add(1143);//cap selenium
			friend_head.Add(1144);//cap cyan
			friend_head.Add(1147);
			friend_head.Add(1151);
            

            //receive items from list
            //hats
            var _hat = itemsDatabase.ItemID(friend_head[Random.Range(0,friend_head.Count)]);
            var _glasses = itemsDatabase.ItemID(friend_eye[Random.Range(0,friend_eye.Count)]);



            items.Add(_hat);
            items.Add(_glasses);








        }

        //beautyfeed rarity rare
        if(petRarity == 2) {

            // Tier 2: uniform picks from larger lists. An ID that appears twice in a list would
            // double its chance.
            var rare_head = new List<int>();
            var rare_eye = new List<int>();

            rare_eye.Add(1010);//glasses leaf white
            rare_eye.Add(1013); //miner 
            rare_eye.Add(1014); // glasses 1
            rare_eye.Add(1015); //cat glasses 4
            rare_eye.Add(1007);//gym mask grafity
            rare_eye.Add(1020);//pink glasses
            rare_eye.Add(1040);//white grafity glasses
            rare_eye.Add(1135);//night sun glasses
            rare_eye.Add(1136);//night force glasses
            rare_eye.Add(1137);//glasses 10

            rare_head.Add(1003); //bow 4
            rare_head.Add(1004); //panda
            rare_head.Add(1005);//mask
            rare_head.Add(1008);//navy baret
            rare_head.Add(1021);//gray and pink baret
            
            rare_head.Add(1041);//blue sky baret
            rare_head.Add(1016);//necktie onice
            rare_head.Add(1017);//necktie opal
            rare_head.Add(1019);//necktie granite
           
            rare_head.Add(1028);; //necktie  black
            

            rare_head.Add(1142);;//cap petro
            rare_head.Add(1144);//cap cyan
            rare_head.Add(1146);;//cap green
            rare_head.Add(1148);;//cap threaty navy
            rare_head.Add(1149);;//cap threaty yellow
            rare_head.Add(1155);; //hunter green
            rare_head.Add(1156);;//cap school
            rare_head.Add(1157);;//cap threaty 2
            rare_head.Add(1158);;//cap skull
            rare_head.Add(1159);//cap beer
            
            
            rare_head.Add(1161);//cap threaty 52 orange

            rare_head.Add(1164);//cap squishi


            //random receive items from list

            var _head_rare = itemsDatabase.ItemID(rare_head[Random.Range(0,rare_head.Count)]); 
            var _eye_rare = itemsDatabase.ItemID(rare_eye[Random.Range(0,rare_eye.Count)]);




            items.Add(_head_rare);
            items.Add(_eye_rare);

			

        }

        //rare to vipfeed/gameday
        if(petRarity == 3) {

            // Tier 3 adds a third pick from rare_head_cap, so the pet gets three items.
            var rare_head = new List<int>();
            var rare_head_cap = new List<int>();
            var rare_eye = new List<int>();

            rare_eye.Add(1010);//glasses leaf white
            rare_eye.Add(1013); //miner 
            rare_eye.Add(1014); // glasses 1
            rare_eye.Add(1015); //cat glasses 4
            rare_eye.Add(1007);//gym mask grafity
            rare_eye.Add(1020);//pink glasses
            rare_eye.Add(1040);//white grafity glasses
            rare_eye.Add(1135);//night sun glasses
            rare_eye.Add(1136);//night force glasses
            rare_eye.Add(1137);//glasses 10

            rare_head.Add(1003); //bow 4
            rare_head.Add(1004); //panda
            rare_head.Add(1005);//mask
            rare_head.Add(1008);//navy baret
            rare_head.Add(1021);//gray and pink baret
            rare_head.Add(1041);//blue sky baret
            rare_head.Add(1016);//necktie onice
            rare_head.Add(1017);//necktie opal
            rare_head.Add(1019);//necktie granite
            rare_head.Add(1028);

           rare_head.Add(1142);; //cap petro
            rare_head.Add(1146);;//cap green
            rare_head.Add(1148);;//cap threaty navy
            rare_head.Add(1149);;//cap threaty yellow
            rare_head.Add(1150);;
            rare_head.Add(1151);//cap threaty fox
            rare_head.Add(1152);
            rare_head.Add(1153);//cap threaty 21
            rare_head.Add(1155);; //hunter green
            rare_head.Add(1156);; //cap school
            rare_head.Add(1157);; //cap threaty 2
            
            rare_head.Add(1158);;//cap skull
            rare_head.Add(1161);//cap threaty 52 orange
            
            rare_head.Add(1026);
            rare_head.Add(1027);
            
            
            rare_head_cap.Add(1032);
			rare_head_cap.Add(1022);
			rare_head_cap.Add(1042);
			rare_head_cap.Add(1165);//cap cowboy
			
			
			
			
            //random receive items from list

            var _head_rare = itemsDatabase.ItemID(rare_head[Random.Range(0,rare_head.Count)]); 
            var _eye_rare = itemsDatabase.ItemID(rare_eye[Random.Range(0,rare_eye.Count)]);
            var _head_cap_rare = itemsDatabase.ItemID(rare_head_cap[Random.Range(0,rare_head_cap.Count)]);

			
			
            items.Add(_head_rare);
            items.Add(_eye_rare);
            items.Add(_head_cap_rare);

        }

        //unusual
        if(petRarity == 4) {
            // Tier 4: three picks, one each from new_head, new_eye and new_cap.
            var new_head = new List<int>();
            new_head.Add(1111);

            new_head.Add(1005);//mask
            
            new_head.Add(1001);
            new_head.Add(1012);
            new_head.Add(1061);
            new_head.Add(1091);
            new_head.Add(1029);
            new_head.Add(1057);
            new_head.Add(1138);
            new_head.Add(1139);
            new_head.Add(1140);
            new_head.Add(1141);
            new_head.Add(1142);
            new_head.Add(1146);
            new_head.Add(1148);
            new_head.Add(1149);
            new_head.Add(1150);
            new_head.Add(1151);
            new_head.Add(1152);
            new_head.Add(1153);
            new_head.Add(1155);
            new_head.Add(1156);
            new_head.Add(1157);
            new_head.Add(1158);
            new_head.Add(1161);
            new_head.Add(1145);
            new_head.Add(1058);
            new_head.Add(1018);

            new_head.Add(1166);



            var new_eye = new List<int>();
            new_eye.Add(1010);//glasses leaf white
            new_eye.Add(1013); //miner 
            new_eye.Add(1100);//cyber eye
            new_eye.Add(1060);//gota yellow
            new_eye.Add(1040);//white grafity glasses
            new_eye.Add(1020);//pink glasses
            new_eye.Add(1007);//gym mask grafity

            new_eye.Add(1045);
            new_eye.Add(1048);

            new_eye.Add(1135);//night sun glasses
            new_eye.Add(1136);//night force glasses
            new_eye.Add(1137);//glasses 10
            new_eye.Add(1049);

            //caps
            var new_cap = new List<int>();
            new_cap.Add(1032);
            new_cap.Add(1022);
            new_cap.Add(1042);
            new_cap.Add(1102);
            new_cap.Add(1038);
            new_cap.Add(1056);
            new_cap.Add(1059);
            new_cap.Add(1165);




            var n1 = itemsDatabase.ItemID(new_head[Random.Range(0, new_head.Count)]);
            var n2 = itemsDatabase.ItemID(new_eye[Random.Range(0, new_eye.Count)]);
            var n3 = itemsDatabase.ItemID(new_cap[Random.Range(0, new_cap.Count)]);








            items.Add(n1);
            items.Add(n2);
            items.Add(n3);

        }

        //epick
        if(petRarity == 5) {
            // Tier 5: one of 18 fixed sets, indices 0 to 17, each with equal chance.
            rndr = Random.Range(0,18);
            var dd = 0;
            if(rndr == 0) {
                var forest_bag = itemsDatabase.ItemID(1021);
                var forest_eye = itemsDatabase.ItemID(1020);
                var forest_nec = itemsDatabase.ItemID(1022);

                // Sets 0, 4, 5, 7 and 17 add three fixed IDs with no extra roll.
                items.Add(forest_bag);
                items.Add(forest_eye);
                items.Add(forest_nec);


            }


            if(rndr == 1) {
                // Sets 1 to 3, 6, 8 to 13, 15 and 16 add two fixed IDs and, depending on a dd
                // roll, one extra pick from an additive list.
                var forest_head = itemsDatabase.ItemID(1031);
                var forest_head2 = itemsDatabase.ItemID(1032);



                items.Add(forest_head);
                items.Add(forest_head2);

                dd = Random.Range(0, 100);
                // dd runs from 0 to 99, so dd > 50 adds the extra item in 49 of 100 cases.
                if(dd > 50) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1137);
                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }



            }

            if(rndr == 2) {
                var forest_head = itemsDatabase.ItemID(1041);
                var forest_head2 = itemsDatabase.ItemID(1042);
                items.Add(forest_head);
                items.Add(forest_head2);

                dd = Random.Range(0, 100);
                // dd > 0 holds in 99 of 100 cases.
                if(dd > 0) {
                    var additive = new List<int>();
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1136);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);

                    items.Add(_add);
                }



            }

            if(rndr == 3) {

                var city_head = itemsDatabase.ItemID(1051);
                var city_head2 = itemsDatabase.ItemID(1052);


                items.Add(city_head);
                items.Add(city_head2);


                dd = Random.Range(0, 100);
                // Holds in 79 of 100 cases. 1013 appears twice in this additive list, so it is
                // drawn with a chance of 2 in 8.
                if(dd > 20) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1050);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1013);
                    additive.Add(1135);
                    additive.Add(1136);
                    additive.Add(1137);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }

            if(rndr == 4) {

                var kind_glasses = itemsDatabase.ItemID(1061);
                var kind_hat = itemsDatabase.ItemID(1060);
                var kind_back = itemsDatabase.ItemID(1062);

                items.Add(kind_glasses);
                items.Add(kind_hat);
                items.Add(kind_back);



            }
            if(rndr == 5) {
                var rx_glasses = itemsDatabase.ItemID(1071);
                var rx_hat = itemsDatabase.ItemID(1070);
                var rx_back = itemsDatabase.ItemID(1072);


                items.Add(rx_glasses);
                items.Add(rx_hat);
                items.Add(rx_back);



            }
            if(rndr == 6) {
                var f_glasses = itemsDatabase.ItemID(1081);
                var f_hat = itemsDatabase.ItemID(1080);

                items.Add(f_glasses);
                items.Add(f_hat);

                dd = Random.Range(0, 100);
                // dd > 20 holds in 79 of 100 cases.
                if(dd > 20) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1135);
                    additive.Add(1136);
                    additive.Add(1137);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }
            }

            if(rndr == 7) {
                var b_glasses = itemsDatabase.ItemID(1101);
                var b_hat = itemsDatabase.ItemID(1100);
                var b_back = itemsDatabase.ItemID(1102);

                items.Add(b_glasses);
                items.Add(b_hat);
                items.Add(b_back);



            }

            if(rndr == 8) {
                var d_hat = itemsDatabase.ItemID(1111);
                var d_neck = itemsDatabase.ItemID(1112);
                items.Add(d_hat);
                items.Add(d_neck);

                dd = Random.Range(0, 100);
                // dd > 40 holds in 59 of 100 cases; sets 9, 10 and 11 use the same threshold.
                if(dd > 40) {
                    var additive = new List<int>();
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1010);
                    additive.Add(1045);
                    additive.Add(1048);
                    additive.Add(1135);
                    additive.Add(1136);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }
            }
            if(rndr == 9) {
                var ru_glasses = itemsDatabase.ItemID(1121);
                var ru_hat = itemsDatabase.ItemID(1120);

                items.Add(ru_glasses);
                items.Add(ru_hat);

                dd = Random.Range(0, 100);
                if(dd > 40) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }

            if(rndr == 10) {

                var watch_glasses = itemsDatabase.ItemID(1131);
                var watch_hat = itemsDatabase.ItemID(1132);

                items.Add(watch_glasses);
                items.Add(watch_hat);
                dd = Random.Range(0, 100);
                if(dd > 40) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1135);
                    additive.Add(1136);
                    additive.Add(1137);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }

            if(rndr == 11) {

                var pop_glasses = itemsDatabase.ItemID(1036);
                var pop_hat = itemsDatabase.ItemID(1038);

                items.Add(pop_glasses);
                items.Add(pop_hat);
                dd = Random.Range(0, 100);
                if(dd > 40) {
                    var additive = new List<int>();
                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1135);
                    additive.Add(1136);
                    additive.Add(1137);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }
            if(rndr == 12) {

                var x_hat = itemsDatabase.ItemID(1046);
                var x_glasses = itemsDatabase.ItemID(1047);


                items.Add(x_hat);
                items.Add(x_glasses);

                dd = Random.Range(0, 100);
                // dd < 95 holds in 95 of 100 cases, as in set 13.
                if(dd < 95) {
                    var additive = new List<int>();

                    additive.Add(1045);
                    additive.Add(1048);
                    additive.Add(1020);
                    additive.Add(1040);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }
            if(rndr == 13) {

                var yelow_hat = itemsDatabase.ItemID(1158);
                var yelow_glasses = itemsDatabase.ItemID(1056);



                items.Add(yelow_hat);
                items.Add(yelow_glasses);

                dd = Random.Range(0, 100);
                if(dd < 95) {
                    var additive = new List<int>();

                    additive.Add(1045);
                    additive.Add(1048);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1007);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }

            }

            if(rndr == 14) {

                // Set 14 draws from three lists instead of using fixed IDs.
                var redi1 = new List<int>();
                redi1.Add(1138);
                redi1.Add(1139);
                redi1.Add(1140);
                redi1.Add(1141);

                var redi2 = new List<int>();
                redi2.Add(1010);
                redi2.Add(1013);
                redi2.Add(1014);
                redi2.Add(1015);
                redi2.Add(1007);
                redi2.Add(1020);
                redi2.Add(1040);
                redi2.Add(1135);
                redi2.Add(1136);
                redi2.Add(1137);


                var redi3 = new List<int>();

                redi3.Add(1032);
                redi3.Add(1022);
                redi3.Add(1042);
                redi3.Add(1165);








                var ri1 = itemsDatabase.ItemID(redi1[Random.Range(0, redi1.Count)]);
                var ri2 = itemsDatabase.ItemID(redi2[Random.Range(0, redi2.Count)]);
                var ri3 = itemsDatabase.ItemID(redi3[Random.Range(0, redi3.Count)]);





                items.Add(ri1);
                items.Add(ri2);
                items.Add(ri3);

            }

            if(rndr == 15) {

                var imba1 = itemsDatabase.ItemID(1148);
                var imba2 = itemsDatabase.ItemID(1038);
                items.Add(imba1);
                items.Add(imba2);

                dd = Random.Range(0, 100);
                // dd > 1 holds in 98 of 100 cases, as in set 16.
                if(dd > 1) {
                    var additive = new List<int>();

                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);
                    additive.Add(1135);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }


            }


            if(rndr == 16) {

                var imba1 = itemsDatabase.ItemID(1142);
                var imba2 = itemsDatabase.ItemID(1038);
                items.Add(imba1);
                items.Add(imba2);;

                dd = Random.Range(0, 100);
                if(dd > 1) {
                    var additive = new List<int>();

                    additive.Add(1013);
                    additive.Add(1020);
                    additive.Add(1040);

                    var _add = itemsDatabase.ItemID(additive[Random.Range(0,additive.Count)]);
                    items.Add(_add);
                }
            }

            if(rndr == 17)
            {
            	
            	var sp1 = itemsDatabase.ItemID(1166);
                var sp2 = itemsDatabase.ItemID(1167);
            	var sp3 = itemsDatabase.ItemID(1168);
            	
            	items.Add(sp1);
                items.Add(sp2);
                items.Add(sp3);
            	
            }





        }
        //mythic
        if(petRarity == 6 ) {




            // Tier 6: boxopen never exceeds 5, so this tier runs only when rnd_rarity is off and
            // petRarity is already 6.
            var par_head = new List<int>();
            var par_glasses = new List<int>();
            var par_neck = new List<int>();
            // Collects the ID of every database item whose rarity ranks above epick in
            // ItemRarety's order, sorted into lists by type; scarves share the neck list.
            foreach(Item item in itemsDatabase.items)
            {
            	if(item.itemRarity >ItemRarety.epick) //ifitem is epic +
            	{
            		
            		if(item.itemType ==ItemType.glass) par_glasses.Add(item.itemID);
            		if(item.itemType ==ItemType.hat) par_head.Add(item.itemID);
            		if(item.itemType ==ItemType.necklace) par_neck.Add(item.itemID);
            		if(item.itemType ==ItemType.scarf) par_neck.Add(item.itemID);
            		
            		
            	}
            }

			 // These fixed IDs are appended, so no list is empty and each Random.Range below has
			 // at least one entry.
			 par_glasses.Add(1013);
			par_glasses.Add(1007);
			par_glasses.Add(1020);
			par_glasses.Add(1137);
			par_glasses.Add(1060);
			par_glasses.Add(1070);
			par_glasses.Add(1040);
			
			par_glasses.Add(1100);
			par_glasses.Add(1045);
			
			par_glasses.Add(1048);
			
			
			
			
			 par_head.Add(1140);
			 
			par_neck.Add(1056);
			par_neck.Add(1059);
			par_neck.Add(1022);
            par_neck.Add(1102);
            par_neck.Add(1132);
            par_neck.Add(1032);
            
          
          
            



            // One pick per list always gives three items. An ID both collected above and appended
            // here has a doubled chance.
            var bm1 = itemsDatabase.ItemID(par_head[Random.Range(0, par_head.Count)]);
            var bm2 = itemsDatabase.ItemID(par_glasses[Random.Range(0, par_glasses.Count)]);
            var bm3 = itemsDatabase.ItemID(par_neck[Random.Range(0, par_neck.Count)]);

            items.Add(bm1);
            items.Add(bm2);
            items.Add(bm3);

        }

    }

    /// <summary>
    /// Starts or restarts eating; Update shows the eat emotion until _eat_time runs out.
    /// </summary>
    public void PetFeed() {
        _eat_time = eat_time;
    }

    /// <summary>
    /// Ends eating at once and sets happy80 directly, whatever emotion was active.
    /// </summary>
    public void PetResetFeed() {
        _eat_time = 0f;
        eat = false;
        emo = PetEmotions.happy80;
    }



}
