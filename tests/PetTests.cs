/*
 * Checks the pet's life cycle on a built glade scene: hatching, food and names per type, aging and
 * time away, stat trimming, feeding, sleep, rain, worn hats, death and paid revival. Glade builds
 * the scene and steps one frame. Hatched also creates a pet of a chosen type and taps it five
 * times, which the egg test shows hatches it to age 2. Bubble, LastSound and ShownEmotions read
 * back a speech bubble, the last pet sound and a stage's active emotions. Several tests depend on
 * saved PlayerPrefs and the current clock hour.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PetTests : SceneTest
{
    GladeScene s;

    PetClass Glade()
    {
        s = GladeScene.Build();
        Frames(1);
        return s.gv.pet;
    }

    PetClass Hatched(int type = (int)PetType.fox)
    {
        PetClass pet = Glade();
        pet.CreateNewPet(type);
        Frames(1);
        for (int i = 0; i < 5; i++) pet.TapOnPet();
        return pet;
    }

    /// <summary>
    /// Exactly one bubble object must carry the type's name, or Single throws.
    /// </summary>
    bool Bubble(ComicsType type) { return s.gv.comics.bubbles.Single(b => b.name == type.ToString()).activeSelf; }

    string LastSound() { return s.gv.sound_manager.pet_source.played.Last().name; }

    /// <summary>
    /// Counts only direct children of the stage, and only active ones that carry
    /// PetEmotionsCollections.
    /// </summary>
    static string[] ShownEmotions(GameObject stage)
    {
        return stage.transform.Cast<Transform>().Where(t => t.GetComponent<PetEmotionsCollections>() != null && t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    /// <summary>
    /// Matches the hours in which the sleep test expects the pet to sleep: before 7, the hour of
    /// 14, and from 22 on.
    /// </summary>
    static bool SleepHour() { int h = DateTime.Now.Hour; return h < 7 || h == 14 || h >= 22; }

    [Fact]
    public void FoxEggHatchesLivesAndComesBackInTheGlade()
    {
        // Pressing ok on the fresh picker hatches the default fox egg at age 1 and weight 1. Five
        // taps then raise it to age 2 and save that age.
        PetClass pet = Glade();
        s.PressOk();
        Frames(1);
        Assert.Equal((int)PetType.fox, pet.petType);
        Assert.Equal(1, pet.petAge);
        Assert.Equal(1f, pet.weight);
        Assert.Contains(pet.petName, pet.petNames.Concat(pet.foxNames));
        Assert.True(pet.petEgg.activeSelf);

        for (int i = 0; i < 5; i++) pet.TapOnPet();
        Assert.Equal(2, pet.petAge);
        Assert.Equal(2, PlayerPrefs.GetInt("petage"));

        float water = pet.petHunger_water;
        // The elapsed time empties sweet hunger and takes 1/8 off water, the same drop an hour
        // away gives in the start test.
        Frames(360, 10f);
        Assert.Equal(0f, pet.petHunger_sweet);
        Assert.Equal(water - 1f / 8f, pet.petHunger_water, 3);

        float meat = pet.petHunger_meat;
        pet.PetFeed(ItemSubType.meat);
        Assert.Equal(meat + pet.feed, pet.petHunger_meat, 4);
        Assert.True(Bubble(ComicsType.emo_ok));
        Frames(2);
        Assert.Equal(new[] { "emo_eat" }, ShownEmotions(pet._current));
        float ache = pet.petHealt_ache;
        // Vegies are the fox's bad food, so ache falls by at least 0.05 and the bad bubble
        // replaces the ok one.
        pet.PetFeed(ItemSubType.vegies);
        Assert.True(pet.petHealt_ache <= ache - 0.05f + 1e-5f);
        Assert.True(Bubble(ComicsType.emo_bad));
        Assert.False(Bubble(ComicsType.emo_ok));

        GlobalClass gv = s.gv;
        // ToD gives 1 to 4 for the hour, so subtracting 1 picks the morning, day, evening or night
        // pet tint.
        Color tint = new[] { gv.color_morning_pet, gv.color_day, gv.color_evening_pet, gv.color_night_pet }[(int)GlobalClass.ToD(DateTime.Now.Hour) - 1];
        Assert.All(pet.sprites, sprite => Assert.Equal(tint, sprite.color));

        pet.PetDead();
        Frames(1);
        Assert.True(pet.petDead.activeSelf);
        Assert.False(pet.petSmall.activeSelf || pet.petSmall_sleep.activeSelf);
        // Revival shows the sleeping or the awake small stage, whichever the sleep flag picks.
        pet.PetRevive();
        Frames(1);
        Assert.False(pet.petDead.activeSelf);
        Assert.Same(pet.sleep ? pet.petSmall_sleep : pet.petSmall, pet._current);
        Assert.True(pet._current.activeSelf);
    }

    [Theory]
    [InlineData(PetType.nom, ItemSubType.vegies, ItemSubType.meat)]
    [InlineData(PetType.fox, ItemSubType.meat, ItemSubType.vegies)]
    [InlineData(PetType.kitten, ItemSubType.meat, ItemSubType.vegies)]
    [InlineData(PetType.rabbit, ItemSubType.vegies, ItemSubType.meat)]
    [InlineData(PetType.lemur, ItemSubType.vegies, ItemSubType.meat)]
    [InlineData(PetType.husky, ItemSubType.meat, ItemSubType.vegies)]
    [InlineData(PetType.piggy, ItemSubType.vegies, ItemSubType.meat)]
    public void NewPetTakesTheFoodAndNamesOfItsType(PetType type, ItemSubType best, ItemSubType bad)
    {
        // Best food is the type's main food, plus fish for meat eaters or fruit for vegie eaters,
        // and bad food is the other main food. Names come from the general list plus the type's
        // own list, indexed by type - 2, so the fox uses foxNames and the husky doggyNames. The
        // nom has only the general list.
        PetClass pet = Glade();
        pet.CreateNewPet((int)type);
        ItemSubType second = best == ItemSubType.meat ? ItemSubType.fish : ItemSubType.fruit;
        Assert.Equal(new[] { best, second }, pet.bestfood);
        Assert.Equal(new[] { bad }, pet.badfood);
        var own = new[] { pet.foxNames, pet.kittenNames, pet.rabbitNames, pet.lemurNames, pet.doggyNames, pet.piggyNames };
        Assert.Contains(pet.petName, type == PetType.nom ? pet.petNames : pet.petNames.Concat(own[(int)type - 2]));
        Assert.True(pet.petEgg.activeSelf);
    }

    [Theory]
    [InlineData(1, 0.4f, 1f)]
    [InlineData(2, 0.4f, 0f)]
    [InlineData(3, 0.32f, 0f)]
    [InlineData(4, 0.24f, 0f)]
    public void StartAppliesTheTimeAwayAndWeakensFeedingByAge(int age, float feed, float sweet)
    {
        // The saved login is an hour ago. Feeding strength is 0.4 up to age 2 and falls by 0.08
        // per year after that (0.32, then 0.24). An egg keeps sweet and water at 1, while older
        // pets lose all sweet and an eighth of water (1 to 0.875). The current stage follows age:
        // egg, small, medium, big.
        PlayerPrefs.SetString("first_manager", "yes");
        PlayerPrefs.SetInt("pettype", (int)PetType.fox);
        PlayerPrefs.SetInt("petage", age);
        PlayerPrefs.SetInt("login", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600);
        PlayerPrefs.SetFloat("petHunger_sweet", 1f);
        PlayerPrefs.SetFloat("petHunger_water", 1f);
        PetClass pet = Glade();
        Assert.Equal(feed, pet.feed, 4);
        Assert.Equal(sweet, pet.petHunger_sweet, 0.001);
        Assert.Equal(age == 1 ? 1.0 : 0.875, pet.petHunger_water, 0.001);
        Assert.Equal(new[] { pet.petEgg, pet.petSmall, pet.petMedium, pet.petBig }[age - 1], pet._current);
    }

    [Fact]
    public void StatsAreTrimmedAndTheShownOnesFloored()
    {
        // Zeroed hunger plus an active game drives water below 0, and two frames later it is
        // trimmed back to 0. The shown hunger is floored at 0.1 though the computed one is 0.
        // Sweet happiness of 2 is cut to 1.2, and beauty floors at 0.1. An ache of 0.2 gives
        // health 0.2 and shows the ache sprite.
        PetClass pet = Hatched();
        pet.no_sleep = true;
        pet.petHunger_water = pet.petHunger_meat = pet.petHunger_fish = pet.petHunger_vegan = pet.petHunger_fruit = pet.petHunger_sweet = 0f;
        pet.PetGame(ItemSubType.game_active);
        pet.petHappy_sweet = 2f;
        pet.petBeaty_wash = pet.petBeaty_food = 0f;
        pet.petHealt_ache = 0.2f;
        Assert.True(pet.petHunger_water < 0f);
        Frames(2);
        Assert.Equal(0f, pet.petHunger_water);
        Assert.Equal(0f, PetMath.Hunger(pet));
        Assert.Equal(0.1f, pet.petHunger);
        Assert.Equal(1.2, pet.petHappy_sweet, 0.001);
        Assert.Equal(0.1f, pet.petBeaty);
        Assert.Equal(0.2f, pet.petHealt);
        Assert.Equal(PetEmotions.happy20, pet.emo);
        PetSpritesClass parts = pet._current.GetComponent<PetSpritesClass>();
        Assert.True(parts.head_ache_sprite.activeSelf);
        Assert.Equal(5, pet._current.GetComponentsInChildren<PetDirtyCollections>().Length);
    }

    [Fact]
    public void EggStaysFrozenAndHatchesOnTheFifthTap()
    {
        // While the tutorial sits at stage 200, the new egg's sweet hunger stays at 0.8 through
        // the elapsed frames. Four taps leave it at age 1 with the last crack stage and the tap
        // sound. The fifth hatches it, saves age 2, moves the tutorial to 300 and plays the break
        // sound.
        PetClass pet = Glade();
        Tutorial_Manager tutorial = new GameObject("Tutorial").AddComponent<Tutorial_Manager>();
        tutorial.stage = 200;
        pet.CreateNewPet((int)PetType.fox);
        Frames(360, 10f);
        Assert.Equal(0.8f, pet.petHunger_sweet);
        for (int i = 0; i < 4; i++)
        {
            pet.TapOnPet();
            Frames(1);
        }
        Assert.Equal(1, pet.petAge);
        Assert.True(pet.petEgg.GetComponent<Pet_EggController>().stage_3.activeSelf);
        Assert.Equal("pet_egg_tap", LastSound());
        pet.TapOnPet();
        Assert.Equal(2, pet.petAge);
        Assert.Equal(2, PlayerPrefs.GetInt("petage"));
        Assert.Equal(300, tutorial.stage);
        Assert.Equal("pet_egg_break", LastSound());
    }

    [Theory]
    [InlineData(PetType.fox, ItemSubType.meat, ComicsType.emo_ok, "pet_eat", AchievementType.pet_feed, false)]
    [InlineData(PetType.rabbit, ItemSubType.fruit, ComicsType.emo_ok, "pet_eat", AchievementType.pet_feed, false)]
    [InlineData(PetType.rabbit, ItemSubType.meat, ComicsType.emo_bad, "pet_eat_fu", AchievementType.pet_feed, true)]
    [InlineData(PetType.rabbit, ItemSubType.dessert, ComicsType.none, "pet_eat", AchievementType.pet_sweet, true)]
    [InlineData(PetType.rabbit, ItemSubType.water, ComicsType.none, "pet_drink", AchievementType.pet_drink, false)]
    public void FeedingAnswersByFoodKind(PetType type, ItemSubType food, ComicsType bubble, string sound, AchievementType counted, bool hurts)
    {
        // Best foods (fox meat, rabbit fruit) give the ok bubble and add feed_beaty to food
        // beauty. Bad food (rabbit meat) gives the bad bubble and its own sound, and lowers
        // petHealt_ache. Dessert also lowers it but counts as sweet, with no bubble. Water plays
        // the drink sound and counts as drink.
        PetClass pet = Hatched((int)type);
        new GameObject("Achievements").AddComponent<AchievementLibrary>();
        float ache = pet.petHealt_ache, beauty = pet.petBeaty_food;
        pet.PetFeed(food);
        Assert.Equal(bubble, s.gv.comics.current);
        if (bubble != ComicsType.none) Assert.True(Bubble(bubble));
        Assert.Equal(sound, LastSound());
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_" + counted));
        Assert.Equal(hurts, pet.petHealt_ache < ache);
        if (bubble == ComicsType.emo_ok) Assert.Equal(beauty + pet.feed_beaty, pet.petBeaty_food, 4);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SleepsAfterEightSecondsInSleepHoursUnlessTheTutorialIsOpen(bool tutorialOpen)
    {
        // The pet is awake after 75 frames. After 10 more it is asleep only in sleep hours, and
        // only when no tutorial object exists.
        PetClass pet = Hatched();
        if (tutorialOpen) new GameObject("Tutorial").AddComponent<Tutorial_Manager>();
        Frames(75);
        Assert.False(pet.sleep);
        Frames(10);
        bool asleep = SleepHour() && !tutorialOpen;
        Assert.Equal(asleep, pet.sleep);
        Assert.Equal(asleep, pet.petSmall_sleep.activeSelf);
        Assert.Equal(!asleep, pet.petSmall.activeSelf);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void ThreeTapsWithinFourSecondsWakeTheSleepingPet(bool spread, bool wakes)
    {
        // Three taps on a sleeping pet wake it and take wakeup_unhappy from both active and brain
        // happiness. When 41 frames pass before the third tap, that tap neither wakes the pet nor
        // costs anything. Sleep is set again after the wait, so only the tap timing decides the
        // outcome.
        PetClass pet = Hatched();
        pet.sleep = true;
        pet.TapOnPet();
        pet.TapOnPet();
        if (spread)
        {
            Frames(41);
            pet.sleep = true;
        }
        float active = pet.petHappy_activegame, brain = pet.petHappy_braingame;
        pet.TapOnPet();
        float cost = wakes ? pet.wakeup_unhappy : 0f;
        Assert.Equal(active - cost, pet.petHappy_activegame, 4);
        Assert.Equal(brain - cost, pet.petHappy_braingame, 4);
        Assert.Equal(wakes, s.gv.sound_manager.pet_source.played.Any(c => c.name == "pet_wake_up"));
        if (!wakes) return;
        Frames(1);
        Assert.False(pet.sleep);
        Assert.True(pet.petSmall.activeSelf);
    }

    [Fact]
    public void RainTintsThePetAndFillsItsBubble()
    {
        PetClass pet = Hatched();
        pet.no_sleep = true;
        // Rain 600 seconds ahead switches the time of day to rain, shows the rain bubble and tints
        // every sprite with the rain pet color.
        s.gv.rain_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600;
        Frames(60);
        Assert.Equal(TimesofDay.rain, s.gv.currentToD);
        Assert.True(Bubble(ComicsType.emo_rain));
        Assert.Equal(PetEmotions.happy20, pet.emo);
        Assert.All(pet.sprites, sprite => Assert.Equal(s.gv.color_rain_pet, sprite.color));
    }

    [Fact]
    public void WornHatFollowsTheGrowingPetAndGoesHomeWithANewPet()
    {
        PetClass pet = Hatched();
        pet.no_sleep = true;
        // Item 1004 is loaded and made a head_croop item, so when worn it hides the normal head
        // sprite and shows the cropped one.
        s.gv.itemsInventory.LoadItem(1004, 1, 0f, 1);
        s.gv.scene_items.isc.items_collection.Single(i => i.itemID == 1004).type = SceneItemType.head_croop;
        // Seven days of life age the fox to 3, the medium stage, and the hat moves onto that
        // stage's hat point.
        pet.petLifeTime = 7 * 86400f;
        Frames(2);
        Assert.Equal(3, pet.petAge);
        PetSpritesClass parts = pet.petMedium.GetComponent<PetSpritesClass>();
        GameObject hat = s.gv.scene_items.items.Single();
        Assert.Same(parts.hat.transform, hat.transform.parent);
        Assert.False(parts.head_sprite.activeSelf);
        Assert.True(parts.head_crop_sprite.activeSelf);

        // A new pet takes the hat off: the item goes inactive and the hat returns to the items'
        // home transform.
        pet.CreateNewPet((int)PetType.fox);
        Assert.Equal(0, s.gv.itemsInventory.ItemID(1004).itemActive);
        Assert.Same(s.gv.scene_items.home, hat.transform.parent);
    }

    [Fact]
    public void LongGapMayKillThePetAndThePaidRevivalBringsItBack()
    {
        PetClass pet = Hatched();
        // Twenty 96-hour gaps never kill the pet, but 97-hour gaps may. The loop therefore runs up
        // to 40 times and stops at the first death.
        for (int i = 0; i < 20; i++) pet.PetUpdate(96 * 3600f);
        Assert.False(pet.dead);
        for (int i = 0; i < 40 && !pet.dead; i++) pet.PetUpdate(97 * 3600f);
        Assert.True(pet.dead);
        Frames(1);
        Assert.True(pet.petDead.activeSelf);

        // The revival is marked paid first, so the purchase goes through, revives the pet and
        // shows the confirmation message.
        AndroidInAppPurchaseManager.MarkPaid(GameBillingManager.RESSURECT_PET);
        GameBillingManager.purchase(GameBillingManager.RESSURECT_PET);
        Frames(3);
        Assert.False(pet.dead);
        Assert.False(pet.petDead.activeSelf);
        Assert.True(pet._current.activeSelf);
        Assert.Contains(AndroidMessage.shown, m => m.Value == "You ressurect pet");
    }
}
