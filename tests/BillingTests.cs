/*
 * Drives the glade scene through in-app billing and checks what each store answer leaves behind:
 * currency balances, saved prefs, inventory items, shown Android messages, menu animator flags and
 * analytics events. Each test builds the scene with Glade and marks a product paid or owned on
 * AndroidInAppPurchaseManager. It then calls GameBillingManager.purchase or consume and runs two
 * more frames before asserting. Hatch supplies a pet where a grant needs one. Tests that relaunch
 * call Host.Quit, Restart or Clear between scene builds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class BillingTests : SceneTest
{
    /// <summary>The glade started and the billing connected (connect, then the product retrieval).</summary>
    static GladeScene Glade()
    {
        GladeScene scene = GladeScene.Build();
        Frames(3);
        return scene;
    }

    /// <summary>The picker's OK and five taps: the egg hatches (and the game saves it).</summary>
    static void Hatch(GladeScene scene)
    {
        scene.PressOk();
        Frames(1);
        // Five taps move petAge to 2. The assertion stops the test here if hatching failed, so
        // later steps never run against an egg.
        for (int i = 0; i < 5; i++) scene.gv.pet.TapOnPet();
        Frames(1);
        Assert.Equal(2, scene.gv.pet.petAge);
    }

    /// <summary>
    /// Counts recorded GetMoney events across all products. Tests compare it to 0 or 1 to check
    /// whether a grant was reported.
    /// </summary>
    static int Money() { return Analytics.events.Count(e => e.Key == "GetMoney"); }

    [Fact]
    public void GladeStartConnectsAndAnUnpaidPurchaseFailsWithItsMessage()
    {
        GladeScene scene = Glade();
        // Nothing is marked paid in this test, so the store answer is a failure. Single also
        // requires that exactly one message was shown.
        GameBillingManager.purchase(GameBillingManager.PET_COINS_SMALL_100);
        Frames(2);
        Assert.Equal(("Product Purchase Failed", "Try it again later"), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));
        Assert.Equal(0, scene.gv.player.petcoins);
        Assert.Equal(0, Money());
    }

    [Theory]
    [InlineData(GameBillingManager.PET_COINS_SMALL_100, CurrencyType.petcoins, 100, "You get 100 Pet Coins", 2.8)]
    [InlineData(GameBillingManager.PET_ACORNS_SMALL_200, CurrencyType.acorns, 200, "You get 200 Acorns", 14.0)]
    [InlineData(GameBillingManager.CRYSTALS_SMALL_80, CurrencyType.crystals, 80, "You get 80 Crystals", 14.0)]
    public void PaidConsumableIsConsumedAndGrantsItsCurrencySaved(string sku, CurrencyType type, int amount, string message, double money)
    {
        GladeScene scene = Glade();
        // Presses the buy-gold button first so the later check on Open_SM_BuyGold shows that the
        // purchase path resets that flag.
        scene.gv.gui.Button_NP_BuyGold();
        AndroidInAppPurchaseManager.MarkPaid(sku);
        GameBillingManager.purchase(sku);
        Frames(2);
        UNI_PlayerState p = scene.gv.player;
        // Balances are indexed by the CurrencyType's integer value, so this array order must match
        // the enum order, and the Sum check proves no other currency moved. With acorns and 200,
        // balances is {0, 200, 0}: index 1 holds 200 and the sum is 200.
        int[] balances = { p.petcoins, p.acorns, p.crystals };
        Assert.Equal(amount, balances[(int)type]);
        Assert.Equal(amount, balances.Sum());
        // The pref key is the enum member's name, e.g. "acorns".
        Assert.Equal(amount, PlayerPrefs.GetInt(type.ToString()));
        // A consumable is consumed after the grant, so the store no longer reports it purchased.
        // The set test below expects the opposite.
        Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(sku));
        Assert.Equal(("Purchase Successful", message), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));
        Assert.False(scene.gv.gui.cr_BottomMenu_controller.GetBool("Open_SM_BuyGold"));
        var args = Analytics.events.Single(e => e.Key == "GetMoney").Value;
        Assert.Equal(AndroidInAppPurchaseManager.PackageName, args["product"]);
        // The amount is compared as a decimal to 4 places, after casting the InlineData double.
        Assert.Equal((decimal)money, (decimal)args["amount"], 4);
    }

    [Fact]
    public void PaidSetGrantsItsThreeItemsSavedAndClosesTheMenus()
    {
        GladeScene scene = Glade();
        Animator menu = scene.gv.gui.cr_BottomMenu_controller;
        // Both flags start true so the test can see the set purchase clear them.
        menu.SetBool("Open_SM_BuySetGold", true);
        menu.SetBool("Open_Action", true);
        AndroidInAppPurchaseManager.MarkPaid(GameBillingManager.SET_ITEMS_GANGSTA);
        GameBillingManager.purchase(GameBillingManager.SET_ITEMS_GANGSTA);
        Frames(2);
        // A set grants three items. Each ends with count 1 in memory and in its itemID_ pref, and
        // the count of 3 below proves nothing else was added.
        foreach (int id in new[] { 1040, 1041, 1042 })
        {
            Assert.Equal(1, scene.gv.itemsInventory.ItemID(id).itemCount);
            Assert.Equal(1, PlayerPrefs.GetInt("itemID_" + id));
        }
        Assert.Equal(3, scene.gv.itemsInventory.items.Count);
        Assert.Equal("Purchase Successful", AndroidMessage.shown.Single().Key);
        Assert.False(menu.GetBool("Open_SM_BuySetGold"));
        Assert.False(menu.GetBool("Open_Action"));
        // Unlike the consumables, the set stays purchased in the store inventory.
        Assert.True(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(GameBillingManager.SET_ITEMS_GANGSTA));
        Assert.Equal(1, Money());
    }

    [Fact]
    public void OwnedUmbrellaIsRecoveredOnceAPetIsThereAndNotAgain()
    {
        // Owned before the first launch, when no pet exists yet. The first Glade grants nothing
        // and shows nothing, so recovery waits for a hatched pet.
        AndroidInAppPurchaseManager.MarkOwned(GameBillingManager.ITEM_UMBRELLA);
        GladeScene scene = Glade();
        Assert.False(scene.gv.itemsInventory.FindItem(300));
        Assert.Empty(AndroidMessage.shown);
        Hatch(scene);
        Host.Quit();

        // After the relaunch with a pet, the owned umbrella is granted once, with the recover
        // message.
        Host.Restart();
        scene = Glade();
        Assert.Equal(1, scene.gv.itemsInventory.ItemID(300).itemCount);
        Assert.Equal(1, PlayerPrefs.GetInt("itemID_300"));
        Assert.Equal(("Purchase Recover", "You get item Umbrella"), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));

        // A further launch must not grant again: the count stays 1, and gv.umbrella is set.
        Host.Restart();
        scene = Glade();
        Assert.Equal(1, scene.gv.itemsInventory.ItemID(300).itemCount);
        Assert.Single(AndroidMessage.shown);
        Assert.True(scene.gv.umbrella);
    }

    [Fact]
    public void GladeLoadedAgainGrantsAPurchaseOnce()
    {
        // A first scene hatches a pet, then Host.Clear runs before the second build. The purchase
        // on the second scene must be granted once: 100 coins, not 200, with one message.
        Hatch(Glade());
        Host.Clear();
        GladeScene scene = Glade();
        AndroidInAppPurchaseManager.MarkPaid(GameBillingManager.PET_COINS_SMALL_100);
        GameBillingManager.purchase(GameBillingManager.PET_COINS_SMALL_100);
        Frames(2);
        Assert.Equal(100, scene.gv.player.petcoins);
        Assert.Equal(("Purchase Successful", "You get 100 Pet Coins"), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));
    }

    [Fact]
    public void OwnedConsumableIsConsumedAtConnection()
    {
        // The pack is marked owned before connection, with no purchase call. After start-up and
        // one further frame it has been granted (500 coins) and consumed.
        AndroidInAppPurchaseManager.MarkOwned(GameBillingManager.PET_COINS_SMALL_500);
        GladeScene scene = Glade();
        Frames(1);
        Assert.Equal(500, scene.gv.player.petcoins);
        Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(GameBillingManager.PET_COINS_SMALL_500));
    }

    [Fact]
    public void PaidResurrectionRevivesTheDeadPet()
    {
        GladeScene scene = Glade();
        Hatch(scene);
        // The pet is hatched and then killed before buying, so the grant has a dead pet to revive.
        scene.gv.pet.PetDead();
        AndroidInAppPurchaseManager.MarkPaid(GameBillingManager.RESSURECT_PET);
        GameBillingManager.purchase(GameBillingManager.RESSURECT_PET);
        Frames(2);
        Assert.False(scene.gv.pet.dead);
        Assert.Equal(("Purchase Successful", "You ressurect pet"), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));
        Assert.Equal(1, Money());
    }

    [Theory]
    [InlineData(false, 7, "Product Purchase Error", "Application requires a reboot")]
    [InlineData(false, -1005, null, null)]
    [InlineData(true, -1002, "Product Cousume Failed", "Try it again later")]
    [InlineData(true, 7, "Product Cousume Error", "Application requires a reboot")]
    [InlineData(true, -1005, null, null)]
    public void FailedAnswerShowsItsMessageAndGrantsNothing(bool consume, int response, string title, string message)
    {
        GladeScene scene = Glade();
        // The next store answer fails with this code. Per the rows, 7 gives the reboot message for
        // both purchase and consume, -1002 on consume gives the try-again message, and -1005 shows
        // nothing.
        AndroidInAppPurchaseManager.failResponse = response;
        if (consume) GameBillingManager.consume(GameBillingManager.PET_COINS_SMALL_100);
        else GameBillingManager.purchase(GameBillingManager.PET_COINS_SMALL_100);
        Frames(2);
        // A null title marks the rows that expect no message at all.
        if (title == null) Assert.Empty(AndroidMessage.shown);
        else Assert.Equal((title, message), (AndroidMessage.shown.Single().Key, AndroidMessage.shown.Single().Value));
        Assert.Equal(0, scene.gv.player.petcoins);
        Assert.Equal(0, Money());
    }
}
