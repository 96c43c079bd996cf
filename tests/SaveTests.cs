/*
 * Tests for saving, restoring, timed saves and notification scheduling in the glade scene. Each
 * test builds the glade and usually hatches a pet. It then changes state and either quits and
 * restarts the host or steps simulated frames. Finally it checks what was read back from
 * PlayerPrefs, what the notification manager scheduled, or which scene the host was asked to load.
 * Restart shifts the saved login value so that elapsed time can be faked, which lets tests check
 * how time away feeds pet lifetime and item cooldowns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    /// <summary>
    /// Whole Unix seconds in UTC, the form rain_time is compared in.
    /// </summary>
    static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

    /// <summary>
    /// The live list of notification builders the manager has scheduled, read fresh on each call.
    /// </summary>
    static List<AndroidNotificationBuilder> Scheduled() { return AndroidNotificationManager.Instance.scheduled; }

    /// <summary>The glade with a fox picked and hatched by five taps.</summary>
    static GladeScene Hatched()
    {
        GladeScene s = GladeScene.Build();
        Frames(1);
        s.PressOk();
        Frames(1);
        for (int i = 0; i < 5; i++) s.gv.pet.TapOnPet();
        Frames(1);
        return s;
    }

    /// <summary>Quit, then the app starts again on the same device, loginGap seconds later.</summary>
    static GladeScene Restart(int loginGap = 0)
    {
        // Quit comes first because the quit itself saves, as the item tests rely on. Shifting
        // login before it would be overwritten.
        Host.Quit();
        // Lowering the saved login value makes the save look loginGap seconds older. For example,
        // Restart(100) turns 5000 into 4900, and a negative gap moves it into the future.
        PlayerPrefs.SetInt("login", PlayerPrefs.GetInt("login") - loginGap);
        Host.Restart();
        GladeScene s = GladeScene.Build();
        Frames(1);
        return s;
    }

    [Fact]
    public void QuitAndRestartContinuesPetSettingsAndItems()
    {
        GlobalClass gv = Hatched().gv;
        PetClass pet = gv.pet;
        pet.petName = "Rex";
        pet.weight = 1.5f;
        pet.petHunger_meat = 0.3f;
        pet.totalHunger_meat = 2f;
        pet.petClean_wash = 0.4f;
        pet.dead = true;
        gv.player.level = 3;
        // A timestamp 50 seconds in the past, which must come back unchanged.
        int rain = gv.rain_time = Now() - 50;
        gv.sound = false;
        gv.notification = false;
        // Item 1002 with count 2, cooldown 5 and active flag 1, matching the checks after the
        // restart.
        gv.itemsInventory.LoadItem(1002, 2, 5f, 1);
        // Baseline for measuring how much lifetime the 100-second gap adds.
        float life = pet.petLifeTime;

        gv = Restart(100).gv;
        pet = gv.pet;
        Assert.Equal("Rex", pet.petName);
        Assert.Equal((int)PetType.fox, pet.petType);
        // Age 2 is the age a pet has once the five taps have hatched it.
        Assert.Equal(2, pet.petAge);
        Assert.True(pet.dead);
        Assert.Equal(1.5, pet.weight, 0.01);
        Assert.Equal(0.3, pet.petHunger_meat, 0.01);
        Assert.Equal(2.0, pet.totalHunger_meat, 0.001);
        Assert.Equal(0.4, pet.petClean_wash, 0.01);
        // The 100 faked seconds are added, with up to 1.2 seconds of slack for the frames stepped.
        Assert.InRange(pet.petLifeTime, life + 100f, life + 101.2f);
        Assert.Equal(3, gv.player.level);
        Assert.Equal(rain, gv.rain_time);
        Assert.False(gv.sound);
        Assert.False(gv.notification);
        Item hat = gv.itemsInventory.ItemID(1002);
        Assert.Equal(2, hat.itemCount);
        Assert.Equal(1, hat.itemActive);
        // The stored cooldown of 5 grows by the 100-second gap, giving 105 to 106.
        Assert.InRange(hat._itemColdDown, 105f, 106f);
    }

    [Fact]
    public void WornItemsShowOnThePetAfterAStart()
    {
        GlobalClass gv = Hatched().gv;
        gv.itemsInventory.LoadItem(1004, 1, 0f, 1);
        gv.itemsInventory.LoadItem(1037, 1, 0f, 1);
        Host.Quit();
        Host.Restart();
        gv = GladeScene.Build().gv;
        // The ear type is changed before the first frame, so the pet's first dressing pass sees
        // l_ear.
        gv.scene_items.isc.items_collection.Single(i => i.itemID == 1004).type = SceneItemType.l_ear;
        Frames(1);
        PetSpritesClass parts = gv.pet._current.GetComponent<PetSpritesClass>();
        // Worn items are expected to be reparented under the pet sprite slot they belong to.
        Assert.Same(parts.hat.transform, gv.scene_items.items.Single(o => o.name == "item_1004").transform.parent);
        Assert.Same(parts.necklace.transform, gv.scene_items.items.Single(o => o.name == "item_1037").transform.parent);
        Assert.True(parts.l_ear.activeSelf);
        Assert.False(parts.r_ear.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CleaningThePrefsForgetsTheSave(bool all)
    {
        GlobalClass gv = Hatched().gv;
        gv.itemsInventory.LoadItem(1002, 2, 5f, 0);
        Host.Quit();
        // CleanAllPrefs also drops the pet (its age falls to 0), while CleanItemsPrefs keeps age
        // 2. Both paths lose item 1002 and start with first_manager set to yes and no login delta.
        if (all) gv.manager.CleanAllPrefs();
        else gv.manager.CleanItemsPrefs();
        Host.Restart();
        gv = GladeScene.Build().gv;
        Frames(1);
        Assert.Equal(all ? 0 : 2, gv.pet.petAge);
        Assert.False(gv.itemsInventory.FindItem(1002));
        Assert.Equal("yes", PlayerPrefs.GetString("first_manager"));
        Assert.Equal(0, gv.manager.loginDeltaTime);
    }

    [Fact]
    public void ASaveFromTheFutureGivesThePetNoTime()
    {
        float life = Hatched().gv.pet.petLifeTime;
        // The login is now 1000 seconds in the future. The delta is expected to be 0, so lifetime
        // grows only by frame time.
        GlobalClass gv = Restart(-1000).gv;
        Assert.Equal(0, gv.manager.loginDeltaTime);
        Assert.InRange(gv.pet.petLifeTime, life, life + 0.2f);
    }

    [Fact]
    public void ProgressIsSavedEveryThirtySeconds()
    {
        GlobalClass gv = Hatched().gv;
        gv.pet.petName = "Rex";
        gv.itemsInventory.LoadItem(1002, 2, 5f, 0);
        // After 29 one-second frames nothing is written yet; the 30th second saves both the name
        // and the item count.
        Frames(29, 1f);
        Assert.NotEqual("Rex", PlayerPrefs.GetString("petName"));
        Frames(1, 1f);
        Assert.Equal("Rex", PlayerPrefs.GetString("petName"));
        Assert.Equal(2, PlayerPrefs.GetInt("itemID_1002"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheUmbrellaKeepsTheRainOffThePet(bool owned)
    {
        GlobalClass gv = Hatched().gv;
        // Rain ending an hour from now must survive the restart, and Frames(10) lets the scene
        // apply it.
        gv.rain_time = Now() + 3600;
        if (owned) gv.itemsInventory.LoadItem(300, 1, 0f, 0);
        gv = Restart().gv;
        Frames(10);
        Assert.True(gv.rain);
        Assert.Equal(owned, gv.umbrella);
        // Without the umbrella the pet is expected to show happy20; with it, some other emotion.
        Assert.Equal(owned, gv.pet.emo != PetEmotions.happy20);
    }

    [Fact]
    public void AHatchedPetGetsTwelveNotificationsFiveSecondsApart()
    {
        GlobalClass gv = Hatched().gv;
        Game_Manager m = gv.manager;
        // Nothing is scheduled in the first four seconds. After 61 more, twelve entries exist with
        // ids 10, 20, up to 120.
        Frames(4, 1f);
        Assert.Empty(Scheduled());
        Frames(61, 1f);
        List<AndroidNotificationBuilder> sent = Scheduled();
        Assert.Equal(Enumerable.Range(1, 12).Select(i => i * 10), sent.Select(n => n.id));
        // Ordered by id, so lists[i] holds the message keys for entry i.
        List<string>[] lists = { m.notif_sweet_message, m.notif_hunger_message, m.notif_happy_message, m.notif_clean_message,
            m.notif_wash_message, m.notif_1day_message, m.notif_2day_message, m.notif_3day_message, m.notif_7day_message,
            m.notif_14day_message, m.notif_21day_message, m.notif_30day_message };
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(gv.pet.petName, sent[i].title);
            // The message must be the localized text of a key from its list, with no raw notif_
            // key left over.
            Assert.Contains(sent[i].message, lists[i].Select(gv.FindLocal));
            Assert.DoesNotContain("notif_", sent[i].message);
            Assert.Equal("ic_launcher_fox_big", sent[i].largeIcon);
        }
        Assert.NotEmpty(gv.pet.petName);
        // Entries 6 to 12 fire at 1, 2, 3, 7, 14, 21 and 30 days, for example 86400 = 1 × 86400
        // and 2592000 = 30 × 86400.
        Assert.Equal(new[] { 86400, 172800, 259200, 604800, 1209600, 1814400, 2592000 }, sent.Skip(5).Select(n => n.time));
    }

    [Theory]
    [InlineData(0.5f, 10800)]
    [InlineData(0.01f, 1260)]
    public void SweetsSetTheFirstDelayDownToAFloor(float sweet, int delay)
    {
        GlobalClass gv = Hatched().gv;
        gv.pet.petHunger_sweet = sweet;
        // Schedules directly with argument 1, with no need to wait for frames.
        gv.manager.SendAllNotifications(1);
        Assert.Equal(12, Scheduled().Count);
        // The first notification's delay follows sweet hunger: 0.5 gives 10800 seconds. A
        // near-empty 0.01 is held at the 1260-second floor.
        Assert.Equal(delay, Scheduled().Single(n => n.id == 10).time);
    }

    [Theory]
    [InlineData(PetType.kitten, "ic_launcher_cat_big")]
    [InlineData(PetType.rabbit, "ic_launcher_rabbit_big")]
    [InlineData(PetType.lemur, "ic_launcher_lem_big")]
    [InlineData(PetType.husky, "ic_launcher_huskey_big")]
    [InlineData(PetType.piggy, "ic_launcher_piggy_big")]
    [InlineData(PetType.nom, null)]
    public void TheLargeIconFollowsThePetType(PetType type, string icon)
    {
        GlobalClass gv = Hatched().gv;
        gv.pet.petType = (int)type;
        gv.manager.SendAllNotifications(1);
        // Every entry uses the icon of the pet type, and nom gets no large icon at all.
        Assert.All(Scheduled(), n => Assert.Equal(icon, n.largeIcon));
    }

    [Fact]
    public void NotificationsOffScheduleNone()
    {
        GlobalClass gv = Hatched().gv;
        gv.notification = false;
        // Even after the time that normally triggers scheduling and a direct call, the disabled
        // setting leaves the list empty.
        Frames(65, 1f);
        gv.manager.SendAllNotifications(1);
        Assert.Empty(Scheduled());
    }

    [Theory]
    [InlineData(false, "loading")]
    [InlineData(true, null)]
    public void PauseLeavesForTheLoadingSceneUnlessAPopupIsOpen(bool goldOpen, string scene)
    {
        GlobalClass gv = GladeScene.Build().gv;
        Frames(1);
        // Opens the buy-gold popup before the pause.
        if (goldOpen) gv.gui.Button_NP_BuyGold();
        Host.Pause(true);
        Assert.True(gv.paused);
        // With the popup open the pause requests no scene; otherwise it requests only loading.
        Assert.Equal(scene == null ? new string[0] : new[] { scene }, Host.ScenesAsked);
    }
}
