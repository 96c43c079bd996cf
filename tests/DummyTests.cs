/*
 * Builds a minimal scene for PetDummyClass and NomDummyClass and checks the pets they assemble,
 * either from saved PlayerPrefs or by random generation. Hub creates the shared objects: an
 * ItemsDatabase, a blank prefab with a tk2dSprite for every non-loot item, a
 * fastfeed_Game_Manager, and one stage collection per PetType from nom to piggy. NewDummy and
 * NewNom wire a component to those objects and to four accessory anchors. SaveFox writes the prefs
 * for a saved fox. Tests then run Frames so the pet is built before asserting on its tag, worn
 * item lists, named child parts, emotion, dirt layers and sprite colours. Random.InitState pins
 * generation where runs are checked per seed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Gen = PetDummyClass.GenerationType;

/// <summary>The display pets on a scene of blank placeholders: item data, scene items, stage prefabs.</summary>
public class DummyTests : SceneTest
{
    /// <summary>
    /// The dummy's night colour. The night test expects every sprite tinted exactly this.
    /// </summary>
    static readonly Color Night = new Color(0.4f, 0.4f, 0.7f);
    ItemsDatabase db;
    ItemSpriteCollections isc;
    /// <summary>
    /// One collection per pet type, filled by Hub and shared by reference with every dummy NewDummy
    /// makes.
    /// </summary>
    readonly List<PetSpriteCollection> stages = new List<PetSpriteCollection>();

    void Hub()
    {
        new GameObject("GlobalClass");
        db = new GameObject("Items").AddComponent<ItemsDatabase>();
        isc = new GameObject("ISC").AddComponent<ItemSpriteCollections>();
        // Loot items get no scene prefab. Every other item gets one, registered as a basic scene
        // item under its id.
        foreach (Item item in db.items.Where(i => i.itemType != ItemType.loot))
        {
            GameObject prefab = Host.Prefab("item_" + item.itemID);
            prefab.AddComponent<tk2dSprite>();
            isc.items_collection.Add(new SceneItem { itemID = item.itemID, obj = prefab, type = SceneItemType.basic });
        }
        new GameObject("FastFeed").AddComponent<fastfeed_Game_Manager>();
        // Walks every enum value numerically from nom to piggy. Each type gets the shared egg and
        // six stage prefabs.
        for (PetType t = PetType.nom; t <= PetType.piggy; t++)
            stages.Add(Stages(t, GladeScene.Egg()));
    }

    static GameObject Stage(PetType type, string name)
    {
        GameObject stage = GladeScene.Stage(name);
        // Tests read which stage prefab a dummy chose from this tag, e.g. fox_teen.
        stage.tag = type + "_" + name;
        return stage;
    }

    static PetSpriteCollection Stages(PetType t, GameObject egg)
    {
        return new PetSpriteCollection { type = t, egg = egg, small = Stage(t, "small"), teen = Stage(t, "teen"), big = Stage(t, "big"),
            small_sleep = Stage(t, "small_sleep"), teen_sleep = Stage(t, "teen_sleep"), big_sleep = Stage(t, "big_sleep") };
    }

    static void Anchors(GameObject go, out GameObject hats, out GameObject glasses, out GameObject necklace, out GameObject scarfs)
    {
        hats = Host.Child(go, "hats");
        glasses = Host.Child(go, "glasses");
        necklace = Host.Child(go, "necklace");
        scarfs = Host.Child(go, "scarfs");
    }

    PetDummyClass Dummy()
    {
        Hub();
        return NewDummy();
    }

    PetDummyClass NewDummy()
    {
        GameObject go = new GameObject("Dummy");
        go.transform.localPosition = new Vector3(2f, 1f, 0f);
        PetDummyClass d = go.AddComponent<PetDummyClass>();
        d.itemsDatabase = db;
        d.isc = isc;
        Anchors(go, out d.hats, out d.glasses, out d.necklace, out d.scarfs);
        // Assigned, not copied, so every dummy sees the same list.
        d.collections = stages;
        d.color_day = Color.white;
        d.color_night = Night;
        return d;
    }

    NomDummyClass NewNom()
    {
        GameObject go = new GameObject("Nom");
        NomDummyClass n = go.AddComponent<NomDummyClass>();
        n.itemsDatabase = db;
        n.isc = isc;
        Anchors(go, out n.hats, out n.glasses, out n.necklace, out n.scarfs);
        return n;
    }

    static void SaveFox(int age, float beauty, float ache, params int[] worn)
    {
        PlayerPrefs.SetString("petName", "Foxy");
        PlayerPrefs.SetInt("pettype", (int)PetType.fox);
        PlayerPrefs.SetInt("petage", age);
        PlayerPrefs.SetFloat("petbeaty", beauty);
        PlayerPrefs.SetFloat("petHealt_ache", ache);
        foreach (int id in worn)
        {
            PlayerPrefs.SetInt("itemID_" + id, 1);
            PlayerPrefs.SetInt("active_itemID_" + id, 1);
        }
    }

    static bool Shown(GameObject pet, string part)
    {
        // The parameterless GetComponentsInChildren skips inactive objects, so a hidden part
        // counts as not shown.
        return pet.GetComponentsInChildren<Transform>().Any(t => t.name == part);
    }

    /// <summary>Every prize is an object on one of the holders, and the holders sit on the pet's anchors.</summary>
    static void AllWorn(List<Item> items, GameObject pet, params List<GameObject>[] lists)
    {
        Assert.All(items, Assert.NotNull);
        List<GameObject> worn = lists.SelectMany(l => l).ToList();
        // Every item must give exactly one worn object across the four holder lists.
        Assert.Equal(items.Count, worn.Count);
        PetSpritesClass ps = pet.GetComponent<PetSpritesClass>();
        Transform[] anchors = { ps.hat.transform, ps.glass.transform, ps.necklace.transform };
        Assert.All(worn, w => Assert.Contains(w.transform.parent.parent, anchors));
    }

    [Fact]
    public void SavedFoxShowsAsTeenWearingOnlyItsWornItem()
    {
        SaveFox(3, 1f, 1f, 1010);
        // 1144 is owned but not active, so only 1010 is worn.
        PlayerPrefs.SetInt("itemID_1144", 1);
        PlayerPrefs.SetInt("active_itemID_1144", 0);
        PetDummyClass d = Dummy();
        GameObject noseOf1010 = isc.items_collection.First(s => s.itemID == 1010).obj;
        // The nose variants are added to 1010's prefab before the first frame. The worn glasses
        // then show nose and hide nonose.
        SIC_nose nose = noseOf1010.AddComponent<SIC_nose>();
        nose.nose = Host.Child(noseOf1010, "nose");
        nose.nonose = Host.Child(noseOf1010, "nonose");
        Frames(2);

        Assert.Equal("Foxy", d.petName);
        // Age 3 selects the teen stage.
        Assert.Equal("fox_teen", d.pet.tag);
        Assert.Equal(new[] { 1010 }, d.items.Select(i => i.itemID));
        Assert.Empty(d.hat_list);
        GameObject glass = Assert.Single(d.glasse_list);
        // The glasses hang under the dummy's glasses holder, and that holder is moved under the
        // pet's glass anchor.
        Assert.Same(d.glasses.transform, glass.transform.parent);
        Assert.Same(d.pet.GetComponent<PetSpritesClass>().glass.transform, d.glasses.transform.parent);
        Assert.True(Shown(glass, "nose"));
        Assert.False(Shown(glass, "nonose"));
        // Beauty and ache at 1 give no ache and the happy80 emotion.
        Assert.False(Shown(d.pet, "head_ache"));
        Assert.True(Shown(d.pet, "emo_happy80"));
        Assert.False(Shown(d.pet, "emo_eat"));
    }

    [Theory]
    [InlineData(Gen.none)]
    [InlineData(Gen.fullrandom)]
    [InlineData(Gen.fastfeed)]
    [InlineData(Gen.beauty_contest)]
    public void GeneratedPetsOfEveryRarityWearTheirPrizes(Gen generation)
    {
        Hub();
        // 7 rarities times 25 seeds for each mode. Each dummy is destroyed after its check, before
        // the next one is built.
        for (int rarity = 0; rarity <= 6; rarity++)
            for (int seed = 0; seed < 25; seed++)
            {
                Random.InitState(seed);
                PetDummyClass d = NewDummy();
                // With load_from_save off, the pet is generated. With rnd_rarity off, petRarity is
                // used as set.
                d.load_from_save = false;
                d.generation = generation;
                d.rnd_rarity = false;
                d.petRarity = rarity;
                Frames(1);
                Assert.NotNull(d.pet);
                AllWorn(d.items, d.pet, d.hat_list, d.glasse_list, d.necklace_list, d.scarf_list);
                Object.Destroy(d.gameObject);
            }
    }

    [Fact]
    public void OfflineDeviceGetsAPerfectPetWithoutPrizes()
    {
        // With no network, every one of the 100 generations gives no items, full beauty and full
        // health.
        Application.internetReachability = Application.NetworkReachability.NotReachable;
        PetDummyClass d = Dummy();
        d.load_from_save = false;
        for (int i = 0; i < 100; i++)
        {
            d.items.Clear();
            d.GenerateRNDPet();
            Assert.Empty(d.items);
            Assert.Equal(1f, d.petBeaty);
            Assert.Equal(1f, d.petHealt_ache);
        }
    }

    [Fact]
    public void MirrorTurnsThePetAndKeepsItsLayersInOrder()
    {
        SaveFox(2, 1f, 1f);
        PetDummyClass d = Dummy();
        // mirror turns the dummy 180 degrees about Y. scale sets x and y to _scale and leaves z at
        // 1. After mirroring, the test expects shadow at z -0.1 and head at +0.1.
        d.mirror = true;
        d.scale = true;
        d._scale = 0.5f;
        Frames(1);
        Assert.Equal(180f, d.transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1f), d.transform.localScale);
        Transform pet = d.pet.transform;
        Assert.Equal(-0.1f, pet.Cast<Transform>().First(t => t.name == "shadow").localPosition.z, 4);
        Assert.Equal(0.1f, pet.Cast<Transform>().First(t => t.name == "head").localPosition.z, 4);
    }

    [Fact]
    public void LocationTurningToNightRepaintsEverySprite()
    {
        SaveFox(4, 1f, 1f, 1144);
        Location_Time location = new GameObject("Location").AddComponent<Location_Time>();
        // A new Location_Time starts at the time of day ToD gives for the current hour. The test
        // then sets day so the result does not depend on the clock.
        Assert.Equal(GlobalClass.ToD(System.DateTime.Now.Hour), location.currentToD);
        location.currentToD = TimesofDay.day;
        PetDummyClass d = Dummy();
        // With loc_time on, every sprite, worn item 1144 included, is white by day and takes Night
        // one frame after the switch.
        d.loc_time = true;
        Frames(1);
        Assert.Contains(d.sprites, s => s.gameObject.name == "item_1144");
        Assert.All(d.sprites, s => Assert.Equal(Color.white, s.color));
        location.currentToD = TimesofDay.night;
        Frames(1);
        Assert.All(d.sprites, s => Assert.Equal(Night, s.color));
    }

    [Fact]
    public void FeedingShowsTheEatEmotionUntilEatTimePasses()
    {
        SaveFox(3, 1f, 1f);
        PetDummyClass d = Dummy();
        Frames(2);
        // After 0.4 s, emo_eat has replaced happy80. By 0.8 s, happy80 is back.
        d.PetFeed();
        Frames(2, 0.2f);
        Assert.True(Shown(d.pet, "emo_eat"));
        Assert.False(Shown(d.pet, "emo_happy80"));
        Frames(2, 0.2f);
        Assert.Equal(PetEmotions.happy80, d.emo);
        Assert.False(Shown(d.pet, "emo_eat"));
        Assert.True(Shown(d.pet, "emo_happy80"));
    }

    [Theory]
    [InlineData(1f, 0, 1f, false)]
    [InlineData(0.8f, 1, 0.31f, false)]
    [InlineData(0.5f, 4, 0.3f, true)]
    [InlineData(0.3f, 5, 0.2f, true)]
    public void DirtLayersFollowBeautyAndTheAcheShowsAtLowHealth(float beauty, int layers, float ache, bool aching)
    {
        SaveFox(4, beauty, ache);
        PetDummyClass d = Dummy();
        Frames(2);
        Assert.Equal(layers, d.pet.GetComponentsInChildren<PetDirtyCollections>().Length);
        Assert.Equal(aching, Shown(d.pet, "head_ache"));
    }

    [Theory]
    [InlineData(SceneItemType.no_head, false, false, false, false)]
    [InlineData(SceneItemType.head_croop, false, true, false, false)]
    [InlineData(SceneItemType.l_ear, false, true, true, false)]
    [InlineData(SceneItemType.l_ear, true, true, false, true)]
    public void WornHatCropsTheHeadWithEarsSwappedAsleep(SceneItemType type, bool sleep, bool crop, bool lEar, bool rEar)
    {
        SaveFox(3, 1f, 1f, 1144);
        PetDummyClass d = Dummy();
        d.sleep = sleep;
        SceneItem hat = isc.items_collection.First(s => s.itemID == 1144);
        hat.type = type;
        // Sleep variants on the hat prefab. The worn hat shows asleep or awake to match d.sleep.
        SIC_sleep variants = hat.obj.AddComponent<SIC_sleep>();
        variants.sleep = Host.Child(hat.obj, "asleep");
        variants.nosleep = Host.Child(hat.obj, "awake");
        Frames(1);
        Assert.Equal(sleep ? "fox_teen_sleep" : "fox_teen", d.pet.tag);
        Assert.Equal(crop, Shown(d.pet, "head_crop"));
        Assert.Equal(type == SceneItemType.l_ear, Shown(d.pet, "head"));
        Assert.Equal(lEar, Shown(d.pet, "l_ear"));
        Assert.Equal(rEar, Shown(d.pet, "r_ear"));
        Assert.Equal(sleep, Shown(d.hat_list[0], "asleep"));
        Assert.Equal(!sleep, Shown(d.hat_list[0], "awake"));
    }

    [Theory]
    [InlineData(PetType.rabbit, PetType.fox, PetType.kitten, PetType.husky)]
    [InlineData(PetType.fox, PetType.nom, PetType.rabbit, PetType.lemur, PetType.piggy)]
    public void FastFeedOpponentComesFromTheOtherDiet(PetType player, params PetType[] opponents)
    {
        PlayerPrefs.SetInt("pettype", (int)player);
        PetDummyClass d = Dummy();
        d.generation = Gen.fastfeed;
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 200; i++)
        {
            d.GenerateRNDPet();
            seen.Add(d.petType);
        }
        Assert.Equal(opponents.Select(t => (int)t).OrderBy(t => t), seen.OrderBy(t => t));
    }

    [Fact]
    public void BeautyContestRaisesTheRareTypesPrizesAndLooks()
    {
        PetDummyClass d = Dummy();
        d.generation = Gen.beauty_contest;
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 1000; i++)
        {
            d.items.Clear();
            d.GenerateRNDPet();
            seen.Add(d.petType);
            // Types from husky up need rarity 4 or more, piggy has full beauty, and age stays 2 to
            // 4. Over 1000 draws, every type value from 2 to 7 turns up.
            if (d.petType >= (int)PetType.husky) Assert.True(d.petRarity >= 4);
            if (d.petType == (int)PetType.piggy) Assert.Equal(1f, d.petBeaty);
            Assert.InRange(d.petAge, 2, 4);
        }
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, seen.OrderBy(t => t));
    }

    [Theory]
    [InlineData(NomDummyClass.GenerationTypePup.fullrandom)]
    [InlineData(NomDummyClass.GenerationTypePup.shop)]
    public void NomPupWearsItsRandomOrShopAccessories(NomDummyClass.GenerationTypePup generation)
    {
        for (int seed = 0; seed < 30; seed++)
        {
            // Each seed starts after Host.Reset with a fresh Hub. The nom gets its own collection,
            // with an egg stage, in n.collections.
            Host.Reset();
            Random.InitState(seed);
            Hub();
            NomDummyClass n = NewNom();
            n.generation = generation;
            n.mirror = seed % 2 == 0;
            n.collections.Add(Stages(PetType.nom, Stage(PetType.nom, "egg")));
            Frames(1);
            Assert.StartsWith("nom_", n.pet.tag);
            AllWorn(n.items, n.pet, n.hat_list, n.glasse_list, n.necklace_list, n.scarf_list);
            // Full random wears a hat, glasses and a scarf in that order. Shop mode wears 0 to 2
            // items.
            if (generation == NomDummyClass.GenerationTypePup.fullrandom)
                Assert.Equal(new[] { ItemType.hat, ItemType.glass, ItemType.scarf }, n.items.Select(i => i.itemType));
            else
                Assert.InRange(n.items.Count, 0, 2);
        }
    }

    [Fact]
    public void BodiesWithoutPartsShowWithTheirHoldersHidden()
    {
        SaveFox(2, 1f, 1f, 1144);
        Hub();
        GameObject bare = Host.Prefab("bare");
        bare.AddComponent<tk2dSprite>();
        PetDummyClass d = NewDummy();
        // The fox has only a small stage, which age 2 selects, and every nom stage is the bare
        // prefab, which has no named parts. The pet is still built and the hat is still listed,
        // but the holders end up hidden.
        d.collections = new List<PetSpriteCollection> { new PetSpriteCollection { type = PetType.fox, small = bare } };
        NomDummyClass n = NewNom();
        n.collections.Add(new PetSpriteCollection { type = PetType.nom, egg = bare, small = bare, teen = bare, big = bare, small_sleep = bare, teen_sleep = bare, big_sleep = bare });
        Frames(2);
        Assert.Equal("pet", d.pet.name);
        Assert.Single(d.hat_list);
        Assert.False(d.hats.activeSelf || n.hats.activeSelf || n.scarfs.activeSelf);
    }

    [Fact]
    public void DirtRegistersWithAMannequinAboveIt()
    {
        new GameObject("GlobalClass");
        PetMannequinClass mannequin = new GameObject("Mannequin").AddComponent<PetMannequinClass>();
        // A big stage placed under the mannequin registers its five dirt layers with it after one
        // frame.
        Object.Instantiate(GladeScene.Stage("big")).transform.parent = mannequin.transform;
        Frames(1);
        Assert.Equal(5, mannequin.dirtys.Count);
    }
}
