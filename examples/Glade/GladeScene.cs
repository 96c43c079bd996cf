// The glade (home) scene, built as the engine would load it: its objects, their components and
// the references the scene sets. Blank placeholders stand in for the art.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds what the driver and Describe need once Build returns: the hub's GlobalClass, the two buy
/// popups, the garbage camera, the garbage pieces, the picker entries and the two markers.
/// </summary>
public class GladeScene
{
    /// <summary>
    /// GlobalClass.Start fills gv.player from the UNI_PlayerState added to this same hub object,
    /// and Describe reads gv.player.
    /// </summary>
    public GlobalClass gv;
    public GUI_BuyItem buyItem;
    public GUI_BuyGold buyGold;
    public Camera camera;
    /// <summary>
    /// The ten garbage objects in creation order, garbage_01 to garbage_10; Describe lists those
    /// that are still active.
    /// </summary>
    public readonly List<GameObject> pieces = new List<GameObject>();
    /// <summary>
    /// The four picker entries in grid order; their names run entry_0 to entry_3.
    /// </summary>
    public readonly List<GUI_NewPetButton> entries = new List<GUI_NewPetButton>();
    public GUI_Pipka foodMarker;
    public GUI_Pipka careMarker;

    /// <summary>
    /// Builds the hub first, with its data, menus, sound, bubbles and scene items, then the Pet,
    /// Garbage and NewPet roots and the markers. GlobalClass goes on first because GUI_Manager and
    /// Comics_Manager look the hub up by the name "GlobalClass" in Awake and register with its
    /// GlobalClass.
    /// </summary>
    public static GladeScene Build()
    {
        GladeScene s = new GladeScene();
        // The name must stay "GlobalClass", because GameObject.Find in the managers' Awake looks
        // it up by that name.
        GameObject hub = new GameObject("GlobalClass");
        GlobalClass gv = s.gv = hub.AddComponent<GlobalClass>();
        // One tint for each TimesofDay value, plus pet tints for all of them except day.
        gv.color_morning = new Color(1f, 0.9f, 0.8f);
        gv.color_day = new Color(1f, 1f, 1f);
        gv.color_evening = new Color(1f, 0.8f, 0.6f);
        gv.color_night = new Color(0.4f, 0.4f, 0.7f);
        gv.color_rain = new Color(0.6f, 0.6f, 0.7f);
        gv.color_morning_pet = new Color(1f, 0.95f, 0.85f);
        gv.color_evening_pet = new Color(1f, 0.85f, 0.7f);
        gv.color_night_pet = new Color(0.5f, 0.5f, 0.8f);
        gv.color_rain_pet = new Color(0.7f, 0.7f, 0.8f);
        // GlobalClass.Start and DataBase fetch the database and inventory with GetComponent, so
        // both must sit on this object.
        ItemsDatabase db = hub.AddComponent<ItemsDatabase>();
        hub.AddComponent<ItemsInventory>();
        hub.AddComponent<UNI_PlayerState>();

        Game_Manager manager = hub.AddComponent<Game_Manager>();
        // The lists are paired by index with kinds, so both arrays must keep the same order. For
        // example, at i = 1 notif_hunger_message gets "notif_hunger_1" and "notif_hunger_2".
        List<string>[] lists = { manager.notif_sweet_message, manager.notif_hunger_message, manager.notif_happy_message, manager.notif_clean_message, manager.notif_wash_message };
        string[] kinds = { "sweet", "hunger", "happy", "clean", "wash" };
        for (int i = 0; i < kinds.Length; i++)
        {
            lists[i].Add("notif_" + kinds[i] + "_1");
            lists[i].Add("notif_" + kinds[i] + "_2");
        }
        // Each day-count list gets a single key.
        manager.notif_1day_message.Add("notif_1day_1");
        manager.notif_2day_message.Add("notif_2day_1");
        manager.notif_3day_message.Add("notif_3day_1");
        manager.notif_7day_message.Add("notif_7day_1");
        manager.notif_14day_message.Add("notif_14day_1");
        manager.notif_21day_message.Add("notif_21day_1");
        manager.notif_30day_message.Add("notif_30day_1");

        GUI_Manager gui = hub.AddComponent<GUI_Manager>();
        // The bottom menu starts in Base.Idle; GUI_Manager opens and closes the menus through this
        // animator's Open_* bools.
        gui.cr_BottomMenu_controller = Host.Child(hub, "BottomMenu").AddComponent<Animator>();
        gui.cr_BottomMenu_controller.currentState = "Base.Idle";
        // The variable popup is reused for the second popup. GUI_BuyItem.Change needs label, price
        // and btn_ok, while GUI_BuyGold.Change uses only label and price, so it gets no button.
        GameObject popup = Host.Child(hub, "SM_BuyItem");
        s.buyItem = popup.AddComponent<GUI_BuyItem>();
        s.buyItem.label = Host.Child(popup, "label").AddComponent<UILabel>();
        s.buyItem.price = Host.Child(popup, "price").AddComponent<UILabel>();
        s.buyItem.btn_ok = Host.Child(popup, "btn_ok");
        gui.cr_SM_BuyItem = popup;
        popup = Host.Child(hub, "SM_BuyGold");
        s.buyGold = popup.AddComponent<GUI_BuyGold>();
        s.buyGold.label = Host.Child(popup, "label").AddComponent<UILabel>();
        s.buyGold.price = Host.Child(popup, "price").AddComponent<UILabel>();
        gui.cr_SM_BuyGold = popup;
        // HealtMenuUpdate writes the pet's health, hunger, happiness and beauty into these bars.
        gui.healt_bar = Bar(hub, "healt_bar");
        gui.hunger_bar = Bar(hub, "hunger_bar");
        gui.happy_bar = Bar(hub, "happy_bar");
        gui.beaty_bar = Bar(hub, "beaty_bar");

        Sound_Manager sound = hub.AddComponent<Sound_Manager>();
        sound.pet_source = hub.AddComponent<AudioSource>();
        // The clips are added in PetSound declaration order, so a clip's index equals the value of
        // its PetSound.
        foreach (string name in Enum.GetNames(typeof(PetSound)))
            sound.pet_clips.Add(new AudioClip { name = name });

        Comics_Manager comics = hub.AddComponent<Comics_Manager>();
        // Each bubble is named after its ComicsType, because ComicsCreateEmo finds it by comparing
        // bubble.name with _type.ToString(). All bubbles start hidden.
        foreach (string name in Enum.GetNames(typeof(ComicsType)))
        {
            GameObject bubble = Host.Child(hub, name);
            bubble.SetActive(false);
            comics.bubbles.Add(bubble);
        }

        SceneItems_Manager sceneItems = hub.AddComponent<SceneItems_Manager>();
        sceneItems.isc = hub.AddComponent<ItemSpriteCollections>();
        sceneItems.home = Host.Child(hub, "ItemsHome").transform;
        // Each database item that is not loot gets a basic scene item backed by its own blank
        // object, named "item_<id>".
        foreach (Item item in db.items)
            if (item.itemType != ItemType.loot)
                sceneItems.isc.items_collection.Add(new SceneItem { itemID = item.itemID, obj = Blank("item_" + item.itemID), type = SceneItemType.basic });

        GameObject petObject = new GameObject("Pet");
        PetClass pet = petObject.AddComponent<PetClass>();
        // Before any pet is chosen the scene's pet is a fox with no age: nothing shows.
        pet.petType = (int)PetType.fox;
        // PetType runs from nom (1) to piggy (7), so this adds seven collections and skips none.
        // Each collection holds a fresh egg and six fresh stage objects.
        for (int type = (int)PetType.nom; type <= (int)PetType.piggy; type++)
        {
            pet.collections.Add(new PetSpriteCollection
            {
                type = (PetType)type,
                egg = Egg(),
                small = Stage("small"),
                teen = Stage("teen"),
                big = Stage("big"),
                small_sleep = Stage("small_sleep"),
                teen_sleep = Stage("teen_sleep"),
                big_sleep = Stage("big_sleep"),
            });
        }
        pet.petDead_obj = Blank("grave");
        // There are shared names plus pools for fox, kitten, rabbit, lemur, doggy and piggy; nom
        // and husky get no pool of their own.
        pet.petNames.AddRange(new[] { "Lucky", "Sunny" });
        pet.foxNames.AddRange(new[] { "Foxy", "Rusty" });
        pet.kittenNames.Add("Kitty");
        pet.rabbitNames.Add("Bunny");
        pet.lemurNames.Add("Lemmy");
        pet.doggyNames.Add("Rex");
        pet.piggyNames.Add("Oink");

        GameObject garbageObject = new GameObject("Garbage");
        GarbageClass garbage = garbageObject.AddComponent<GarbageClass>();
        // The same camera serves GarbageClass and ScreenPoint. It sits at local z -10, in front of
        // the pieces at z 0.
        s.camera = garbage.tk2d_camera = Host.Child(garbageObject, "Camera").AddComponent<Camera>();
        s.camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        // x = i - 5.5 places the pieces one unit apart in a row at y -2: i = 1 gives x -4.5 and i
        // = 10 gives x 4.5.
        for (int i = 1; i <= 10; i++)
        {
            GameObject piece = Host.Child(garbageObject, "garbage_" + i.ToString("00"));
            piece.transform.localPosition = new Vector3(i - 5.5f, -2f, 0f);
            piece.tag = "scene_element";
            piece.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.2f);
            piece.AddComponent<SceneElementClass>();
            piece.AddComponent<tk2dSprite>();
            // The field is found by reflection. If no public field has this name, GetField returns
            // null and the SetValue call throws.
            typeof(GarbageClass).GetField(piece.name).SetValue(garbage, piece);
            s.pieces.Add(piece);
        }

        GameObject pickerObject = new GameObject("NewPet");
        GUI_NewPet picker = pickerObject.AddComponent<GUI_NewPet>();
        picker.btn_ok = Host.Child(pickerObject, "btn_ok");
        picker.btn_no = Host.Child(pickerObject, "btn_no");
        picker.btn_bigok = Host.Child(pickerObject, "btn_bigok");
        GameObject grid = Host.Child(pickerObject, "Grid");
        grid.AddComponent<UICenterOnChild>();
        grid.AddComponent<UIWrapContent>();
        // Lot 1 costs 100 petcoins, so GUI_BuyItem shows its OK button only when petcoins >= 100.
        // Lot 2 costs 2 in real currency, which GUI_BuyGold shows as "$2".
        s.entries.Add(Entry(grid, db.ItemID(500), GUIButtonType.pet, null, 0f));
        s.entries.Add(Entry(grid, db.ItemID(504), GUIButtonType.pet, null, 200f));
        s.entries.Add(Entry(grid, db.ItemID(504), GUIButtonType.lot_pet, new ShopLot { lotID = 1, lotName = "Husky", iconName = "icon_504", lotprice = 100, currency = LotCurrency.petcoins }, 400f));
        s.entries.Add(Entry(grid, db.ItemID(504), GUIButtonType.lot_pet, new ShopLot { lotID = 2, lotName = "Husky", iconName = "icon_504", lotprice = 2, currency = LotCurrency.real }, 600f));

        // The markers are standalone roots, each fading through a 0.5 second TweenAlpha.
        s.foodMarker = Marker("pipka_food", GUIButtonType.food);
        s.careMarker = Marker("pipka_care", GUIButtonType.care);
        return s;
    }

    /// <summary>The picker's OK, as the scene wires it.</summary>
    public void PressOk()
    {
        // Build assigns neither gv.pet nor gv.new_pet, so both must be set before this runs.
        gv.pet.CreateNewPet(gv.new_pet.petID);
    }

    /// <summary>The screen point where a world point shows through the garbage camera.</summary>
    public Vector3 ScreenPoint(Vector3 world)
    {
        // An orthographic view is 2 * orthographicSize world units tall, so unit is the world size
        // of one pixel. For example, size 5 and a pixelHeight of 600 give unit = 10 / 600 = 1 /
        // 60.
        float unit = 2f * camera.orthographicSize / camera.pixelHeight;
        Vector3 p = world - camera.transform.position;
        // Continuing the example, an offset of (1, 0) on an 800-wide view maps to (60 + 400, 0 +
        // 300) = (460, 300). The depth offset is dropped, so z is always 0.
        return new Vector3(p.x / unit + camera.pixelWidth / 2f, p.y / unit + camera.pixelHeight / 2f, 0f);
    }

    /// <summary>
    /// Returns five lines joined by "\n", with no trailing newline. The pet's stats use invariant
    /// formatting, so a health of 0.5 prints as "0.500". petType is cast to PetType, so the value 2
    /// prints "fox". The garbage line reads "none" when no piece is active.
    /// </summary>
    public string Describe()
    {
        PetClass p = gv.pet;
        CultureInfo c = CultureInfo.InvariantCulture;
        List<string> shown = new List<string>();
        foreach (GameObject piece in pieces)
            if (piece.activeSelf) shown.Add(piece.name);
        return string.Format(c, "pet: name={0} type={1} age={2} health={3:0.000} hunger={4:0.000} happy={5:0.000} beauty={6:0.000} weight={7:0.00} emotion={8} dead={9}\n",
                   p.petName, (PetType)p.petType, p.petAge, p.petHealt, p.petHunger, p.petHappy, p.petBeaty, p.weight, p.emo, p.dead)
             + "time of day: " + gv.currentToD + "\n"
             + "garbage: " + (shown.Count == 0 ? "none" : string.Join(" ", shown)) + "\n"
             + "coins: petcoins=" + gv.player.petcoins + " acorns=" + gv.player.acorns + " crystals=" + gv.player.crystals + "\n"
             + "settings: sound=" + gv.sound + " notification=" + gv.notification;
    }

    /// <summary>
    /// Gives the bar a child named "foreground"; UNI_GUI_ProgressBar keeps that child's transform.
    /// </summary>
    static UNI_GUI_ProgressBar Bar(GameObject parent, string name)
    {
        GameObject bar = Host.Child(parent, name);
        UNI_GUI_ProgressBar b = bar.AddComponent<UNI_GUI_ProgressBar>();
        b.foreground = Host.Child(bar, "foreground").transform;
        return b;
    }

    /// <summary>
    /// Every call makes a new object, so no two stages or eggs share one.
    /// </summary>
    static GameObject Blank(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<tk2dSprite>();
        return prefab;
    }

    /// <summary>
    /// Sets the part's depth. With the camera at z -10, a lower z sits nearer the camera.
    /// </summary>
    static GameObject Part(GameObject parent, string name, float z)
    {
        GameObject part = Host.Child(parent, name);
        part.transform.localPosition = new Vector3(0f, 0f, z);
        part.AddComponent<tk2dSprite>();
        return part;
    }

    /// <summary>A pet's body: its parts and the anchors worn items hang on.</summary>
    static PetSpritesClass Body(GameObject stage)
    {
        // From back to front: shadow at 1, head at -1, head_crop at -1.1, the ears at -1.2 and
        // head_ache at -1.3. The hat, glass and necklace children get no sprite; they serve as
        // anchors for worn items.
        PetSpritesClass ps = stage.AddComponent<PetSpritesClass>();
        ps.shadow = Part(stage, "shadow", 1f);
        ps.head_sprite = Part(stage, "head", -1f);
        ps.head_crop_sprite = Part(stage, "head_crop", -1.1f);
        ps.l_ear = Part(stage, "l_ear", -1.2f);
        ps.r_ear = Part(stage, "r_ear", -1.2f);
        ps.head_ache_sprite = Part(stage, "head_ache", -1.3f);
        ps.hat = Host.Child(stage, "hat");
        ps.glass = Host.Child(stage, "glass");
        ps.necklace = Host.Child(stage, "necklace");
        return ps;
    }

    /// <summary>A stage of a pet: its body, emotions, dirt and animations.</summary>
    public static GameObject Stage(string name)
    {
        // Adds one child for each PetEmotions value, named "emo_" plus the value's name, at -1.4
        // in front of the body. It adds one child for each PetDirty value at -0.5. The head
        // animator goes on the existing head part, and the tail is a new part at 0.5.
        GameObject stage = Blank(name);
        PetSpritesClass ps = Body(stage);
        foreach (PetEmotions emotion in Enum.GetValues(typeof(PetEmotions)))
            Part(stage, "emo_" + emotion, -1.4f).AddComponent<PetEmotionsCollections>().type = emotion;
        foreach (PetDirty dirt in Enum.GetValues(typeof(PetDirty)))
            Part(stage, dirt.ToString(), -0.5f).AddComponent<PetDirtyCollections>().type = dirt;
        Pet_PetAnimationsController anim = stage.AddComponent<Pet_PetAnimationsController>();
        anim.head = ps.head_sprite.AddComponent<Animator>();
        anim.tail = Part(stage, "tail", 0.5f).AddComponent<Animator>();
        anim._head = true;
        anim._tail = true;
        return stage;
    }

    /// <summary>An egg: a body with its three stages.</summary>
    public static GameObject Egg()
    {
        // An egg has a body but no emotions, dirt or tail. Its three stage parts lie at z 0, and
        // its animator sits on the egg object itself.
        GameObject egg = Blank("egg");
        Body(egg);
        Pet_EggController controller = egg.AddComponent<Pet_EggController>();
        controller.stage_1 = Part(egg, "stage_1", 0f);
        controller.stage_2 = Part(egg, "stage_2", 0f);
        controller.stage_3 = Part(egg, "stage_3", 0f);
        controller.egg_anim_controller = egg.AddComponent<Animator>();
        return egg;
    }

    /// <summary>
    /// The name is built before the new child exists, so the grid's childCount gives 0 for the
    /// first entry and 3 for the fourth.
    /// </summary>
    static GUI_NewPetButton Entry(GameObject grid, Item item, GUIButtonType type, ShopLot lot, float x)
    {
        GameObject entry = Host.Child(grid, "entry_" + grid.transform.childCount);
        entry.transform.localPosition = new Vector3(x, 0f, 0f);
        entry.AddComponent<UISprite>();
        entry.AddComponent<UIButton>();
        entry.AddComponent<UIPlaySound>();
        GUI_NewPetButton b = entry.AddComponent<GUI_NewPetButton>();
        b.type = type;
        b.item = item;
        b.lot = lot;
        b.label = Host.Child(entry, "label");
        b.label.AddComponent<UILabel>();
        b.offersprite = Host.Child(entry, "offer");
        b.offerlabel = Host.Child(b.offersprite, "offer_label");
        b.offerlabel.AddComponent<UILabel>();
        b.currency_icon = Host.Child(entry, "currency").AddComponent<UISprite>();
        b.select_border = Host.Child(entry, "border");
        return b;
    }

    /// <summary>
    /// The GUIButtonType given here, food or care, marks which marker this is.
    /// </summary>
    static GUI_Pipka Marker(string name, GUIButtonType type)
    {
        GameObject marker = new GameObject(name);
        marker.AddComponent<TweenAlpha>().duration = 0.5f;
        GUI_Pipka pipka = marker.AddComponent<GUI_Pipka>();
        pipka.type = type;
        return pipka;
    }
}
