/*
 * Tests for the shop's collection card and its sewing-set purchase dialog, built from bare
 * GameObjects. Shop seeds PlayerPrefs with held item ids and creates the database, a collection
 * with items and prerequisites, the player, the shop UI and the card. A frame then lets the card
 * read the save and draw the collection state. Action on the card opens the purchase dialog,
 * starts charging or takes the reward, depending on that state. ActionButton on the dialog spends
 * coins and saves. The expected prices fit ten coins per missing prerequisite unit.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The shop's collection card and its sewing-set dialog.</summary>
public class ShopTests : SceneTest
{
    /// <summary>
    /// Item ids of the two fixed prerequisites: three of A and two of B are required.
    /// </summary>
    const int A = 1450, B = 1453;
    /// <summary>
    /// The default save: all four collection items and one A, which leaves 2 A and 2 B missing.
    /// </summary>
    const string Held = "1002 1003 1004 1005 1450";
    DataBase db;
    Collection col;
    Shop_UI_Manager shop;
    Shop_UI_BuySewig dialog;
    Shop_UI_Collection card;

    // Every widget field of a screen gets a child object of its name (with the widget on it).
    static T Screen<T>(GameObject go) where T : MonoBehaviour, new()
    {
        T screen = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            // A GameObject field gets a child named after the field. A Component field gets that
            // child with the component added, through AddComponent called by reflection.
            if (f.FieldType == typeof(GameObject)) f.SetValue(screen, Host.Child(go, f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(screen, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(Host.Child(go, f.Name), null));
        }
        return screen;
    }

    // The shop as a scene loads it: the save holding the ids in held (repeated ids count up; null
    // keeps the save), the database, collection 1 of items 1002-1005 with pre-requisites 3 x A,
    // 2 x B (stackable) and one of each extra, reward 1142, the sewing-set dialog (closed, its
    // slots hidden) and the card of collection 1.
    void Shop(int coins, string held = Held, params int[] extraPre)
    {
        // Each listed id adds one to its saved count, so a repeated id such as 1450 1450 adds two.
        if (held != null)
            foreach (string s in held.Split(' '))
                PlayerPrefs.SetInt("itemID_" + s, PlayerPrefs.GetInt("itemID_" + s) + 1);
        GameObject data = new GameObject("DataBase");
        data.AddComponent<ItemsDatabase>();
        data.AddComponent<ItemsInventory>();
        db = data.AddComponent<DataBase>();
        CollectionLibrary library = new GameObject("CollectionLibrary").AddComponent<CollectionLibrary>();
        col = new Collection { id = 1, item_01 = 1002, item_02 = 1003, item_03 = 1004, item_04 = 1005, rewardType = CollectionRewardType.item, reward = 1142, chargeTime = 5f };
        col.pre.Add(new Collection.ItemPack { itemID = A, count = 3 });
        col.pre.Add(new Collection.ItemPack { itemID = B, count = 2 });
        foreach (int id in extraPre) col.pre.Add(new Collection.ItemPack { itemID = id, count = 1 });
        library.collections.Add(col);
        UNI_PlayerState player = new GameObject("Player").AddComponent<UNI_PlayerState>();
        // A negative coin count keeps whatever coins the player already has, as the restart test
        // needs.
        if (coins >= 0) player.petcoins = coins;

        GameObject ui = new GameObject("Shop");
        shop = ui.AddComponent<Shop_UI_Manager>();
        shop.iconsAtlas = Host.Child(ui, "icons").AddComponent<UIAtlas>();
        shop.iconsCollectionAtlas = Host.Child(ui, "collection").AddComponent<UIAtlas>();
        shop.interfaceAtlas = Host.Child(ui, "interface").AddComponent<UIAtlas>();
        shop.cr_BuySewingSet = Host.Child(ui, "cr_BuySewingSet");
        dialog = Screen<Shop_UI_BuySewig>(shop.cr_BuySewingSet);
        dialog.grid.AddComponent<UIGrid>();
        foreach (GameObject icon in new[] { dialog.icon_01, dialog.icon_02, dialog.icon_03, dialog.icon_04 })
        {
            icon.AddComponent<UISprite>();
            // Icons sit under the grid so it can lay them out. They start hidden, so the dialog
            // must show the slots it uses.
            icon.transform.parent = dialog.grid.transform;
            icon.SetActive(false);
        }
        foreach (GameObject l in new[] { dialog.icon_01_label, dialog.icon_02_label, dialog.icon_03_label, dialog.icon_04_label, dialog.label, dialog.price })
            l.AddComponent<UILabel>();
        shop.cr_BuySewingSet.SetActive(false);

        card = Screen<Shop_UI_Collection>(Host.Child(ui, "collection_1"));
        // Binds the card to collection 1.
        card._col = 1;
    }

    static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

    [Fact]
    public void ShopOpensFromTheSaveAndTheCardDrawsItsCollectionWithTheBuyButton()
    {
        Shop(0);
        Frames(1);
        // The default save has every item but lacks prerequisites, so the buy button is shown. The
        // counts shown are the required 3 and 2, and the third prerequisite slot stays hidden.
        Assert.Equal(CollectionState.pre_complete, col.state);
        Assert.Equal("Reward: Cap petro", card.label.text);
        Assert.Same(shop.iconsAtlas, card.item_01_icon.atlas);
        Assert.Same(shop.iconsAtlas, card.item_rewarg_icon.atlas);
        Assert.Equal("icon_1004", card.item_03_icon.spriteName);
        Assert.Equal("icon_1142", card.item_rewarg_icon.spriteName);
        Assert.True(card.item_01_get.activeSelf && card.item_04_get.activeSelf);
        Assert.Equal("3", card.pre_item_01_count.text);
        Assert.Equal("2", card.pre_item_02_count.text);
        Assert.Equal("icon_1453", card.pre_item_02_icon.spriteName);
        Assert.False(card.pre_item_01_get.activeSelf || card.pre_item_02_get.activeSelf || card.pre_item_03.activeSelf);
        Assert.True(card.btn_buy.activeSelf);
        Assert.False(card.btn_charge.activeSelf || card.bar_charge.activeSelf || card.btn_take.activeSelf || card.item_rewarg_get.activeSelf);
    }

    [Fact]
    public void ACardDrawsAnotherKindOfRewardAndLeavesAnUnknownCollectionUndrawn()
    {
        Shop(0);
        // A reward type other than item leaves the label empty, and an id with no collection never
        // initializes its card.
        col.rewardType = (CollectionRewardType)1;
        Shop_UI_Collection unknown = Screen<Shop_UI_Collection>(Host.Child(shop.gameObject, "collection_9"));
        unknown._col = 9;
        Frames(2);
        Assert.Equal(string.Empty, card.label.text);
        Assert.True(card.btn_buy.activeSelf);
        Assert.False(unknown.ini);
    }

    [Fact]
    public void CardChargesToFinishAndTakeGrantsTheReward()
    {
        // Two extra A and two B complete the prerequisites, so the card offers charging.
        Shop(0, Held + " 1450 1450 1453 1453");
        Frames(1);
        Assert.True(card.btn_charge.activeSelf);
        card.Action();
        Assert.Equal(CollectionState.charging, col.state);
        Assert.True(card.bar_charge.activeSelf);
        Assert.False(card.btn_charge.activeSelf);
        Host.Step(4, 0.5f);
        // After 2 of the 5 charge seconds, the bar shows 2 / 5 = 0.4 and 3 seconds remain.
        Assert.Equal(0.4f, card.bar_charge_label.value, 3);
        Assert.Equal("3 sec.", card.bar_charge_time.text);
        // Three more seconds pass the 5-second charge, and the card moves to finish.
        Host.Step(6, 0.5f);
        Assert.Equal(CollectionState.finish, col.state);
        Assert.True(card.btn_take.activeSelf && card.item_rewarg_get.activeSelf);
        Assert.False(card.bar_charge.activeSelf);
        // Taking grants and saves the reward, then returns to complete with charging offered
        // again.
        card.Action();
        Assert.Equal(1, db.itemsInventory.ItemID(1142).itemCount);
        Assert.Equal(1, PlayerPrefs.GetInt("itemID_1142"));
        Assert.Equal(CollectionState.complete, col.state);
        Assert.True(card.btn_charge.activeSelf);
        Assert.False(card.btn_take.activeSelf);
    }

    [Fact]
    public void SewingSetPricesTheMissingUnitsAndOkBuysAndSavesThem()
    {
        Shop(50);
        Frames(1);
        card.Action();
        Assert.True(shop.cr_BuySewingSet.activeSelf);
        Assert.Same(col, shop.buy_set_col);
        Assert.Equal("Do you want to buy a Pearl, Fire orb?", Text(dialog.label));
        // Missing 2 A plus 2 B is 4 units, priced at 40. OK then leaves 50 − 40 = 10 coins.
        Assert.Equal("40", Text(dialog.price));
        Assert.Equal("icon_1450", dialog.icon_01.GetComponent<UISprite>().spriteName);
        Assert.Equal("2", Text(dialog.icon_01_label));
        Assert.Equal("icon_1453", dialog.icon_02.GetComponent<UISprite>().spriteName);
        Assert.Equal("2", Text(dialog.icon_02_label));
        Assert.True(dialog.icon_01.activeSelf && dialog.icon_02.activeSelf && dialog.btn_ok.activeSelf && dialog.btn_no.activeSelf);
        Assert.False(dialog.icon_03.activeSelf || dialog.icon_04.activeSelf || dialog.btn_back.activeSelf);
        Assert.Equal(200f, dialog.icon_02.transform.localPosition.x);

        dialog.ActionButton();
        Assert.Equal(10, UNI_PlayerState.Instance.petcoins);
        Assert.Equal(3, db.itemsInventory.ItemID(A).itemCount);
        Assert.Equal(2, db.itemsInventory.ItemID(B).itemCount);
        Assert.Equal(CollectionState.complete, col.state);
        Assert.False(shop.cr_BuySewingSet.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("itemID_1450"));
        Assert.Equal(2, PlayerPrefs.GetInt("itemID_1453"));
        Assert.Equal(10, PlayerPrefs.GetInt("petcoins"));
        // Coins, items and the new state are saved at once, without waiting for the timed save.
        Assert.Equal((int)CollectionState.complete, PlayerPrefs.GetInt("collection_state_1"));
        Frames(1);
        Assert.True(card.btn_charge.activeSelf);
    }

    [Theory]
    [InlineData(30, 30, "You don't have enough petcoins.")]
    [InlineData(50, 30, "Do you want to buy a Pearl, Fire orb?")]
    public void OkTakesNothingUnlessTheCoinsStillCoverThePrice(int coinsAtOpen, int coinsAtOk, string text)
    {
        Shop(coinsAtOpen);
        Frames(1);
        card.Action();
        Assert.Equal(text, Text(dialog.label));
        // With 30 of the 40 needed, the dialog shows back instead of OK.
        Assert.Equal(coinsAtOpen >= 40, dialog.btn_ok.activeSelf);
        Assert.Equal(coinsAtOpen < 40, dialog.btn_back.activeSelf);
        // Coins drop below the price after the dialog opened. OK must recheck them, buy nothing
        // and stay open.
        UNI_PlayerState.Instance.petcoins = coinsAtOk;
        dialog.ActionButton();
        Assert.Equal(coinsAtOk, UNI_PlayerState.Instance.petcoins);
        Assert.Equal(1, db.itemsInventory.ItemID(A).itemCount);
        Assert.False(db.itemsInventory.FindItem(B));
        Assert.Equal(CollectionState.pre_complete, col.state);
        Assert.True(shop.cr_BuySewingSet.activeSelf);
    }

    [Fact]
    public void AnInfinityItemIsGrantedOnlyOnce()
    {
        Shop(100, Held + " 1010");
        col.pre.Add(new Collection.ItemPack { itemID = 1010, count = 2 });
        Frames(1);
        card.Action();
        // Item 1010 is required twice but held once, so the price is 40 + 10 = 50. After OK, 1010
        // stays at 1, the requirement remains unmet and the state stays pre_complete.
        Assert.Equal("50", Text(dialog.price));
        dialog.ActionButton();
        Assert.Equal(50, UNI_PlayerState.Instance.petcoins);
        Assert.Equal(1, db.itemsInventory.ItemID(1010).itemCount);
        Assert.Equal(3, db.itemsInventory.ItemID(A).itemCount);
        Assert.Equal(CollectionState.pre_complete, col.state);
    }

    [Fact]
    public void PastFourMissingItemsAllArePricedButFourShown()
    {
        // Three extra prerequisites of one unit each bring the missing units to 7, priced at 70.
        // The fourth card slot and dialog icon show 1008, the fourth entry.
        Shop(100, Held, 1007, 1008, 1011);
        Frames(1);
        Assert.True(card.pre_item_04.activeSelf);
        Assert.Equal("icon_1008", card.pre_item_04_icon.spriteName);
        card.Action();
        Assert.Equal("70", Text(dialog.price));
        // All five missing names are listed, even though only four icons exist.
        Assert.Equal("Do you want to buy a Pearl, Fire orb, Gym mask grafity, Navy baret, Pilot cap white?", Text(dialog.label));
        Assert.True(dialog.icon_04.activeSelf);
        Assert.Equal("icon_1008", dialog.icon_04.GetComponent<UISprite>().spriteName);
    }

    [Theory]
    [InlineData("1002 1003 1005 1450 1450 1450 1453 1453", CollectionState.ini)]
    [InlineData("1002 1003 1004 1005 1450 1450 1450 1453", CollectionState.pre_complete)]
    [InlineData("1002 1003 1004 1005 1450 1450 1450 1453 1453", CollectionState.complete)]
    public void StateFollowsTheHeldItemsAndTheCardShowsIt(string held, CollectionState state)
    {
        // Missing item 1004 gives ini, one B short gives pre_complete, and a full set gives
        // complete.
        Shop(0, held);
        Frames(1);
        Assert.Equal(state, col.state);
        Assert.Equal("Reward: Cap petro", card.label.text);
        Assert.Equal(held.Contains("1004"), card.item_03_get.activeSelf);
        Assert.True(card.pre_item_01_get.activeSelf);
        Assert.Equal(held.EndsWith("1453 1453"), card.pre_item_02_get.activeSelf);
        Assert.Equal(state == CollectionState.pre_complete, card.btn_buy.activeSelf);
        Assert.Equal(state == CollectionState.complete, card.btn_charge.activeSelf);
    }

    [Fact]
    public void BoughtCoinsItemsAndTheChargeLeftSurviveARestart()
    {
        Shop(50);
        Frames(1);
        card.Action();
        dialog.ActionButton();
        // The second Action starts charging, and the pause after 1 second saves 4 seconds
        // remaining.
        card.Action();
        Assert.Equal(CollectionState.charging, col.state);
        Host.Step(2, 0.5f);
        Host.Pause(true);
        Assert.Equal(4f, PlayerPrefs.GetFloat("collection_time_1"), 3);
        Host.Step(3, 0.5f);
        Host.Quit();
        Host.Restart();

        // A null held list and negative coins leave the restored save untouched.
        Shop(-1, null);
        Frames(1);
        Assert.Equal(10, UNI_PlayerState.Instance.petcoins);
        Assert.True(card.item_01_get.activeSelf && card.pre_item_02_get.activeSelf);
        Assert.Equal(CollectionState.charging, col.state);
        Assert.Equal(2.4f, col._chargeEndTime, 3);
        Assert.True(card.bar_charge.activeSelf);
        Host.Step(5, 0.5f);
        Assert.True(card.btn_take.activeSelf);
        card.Action();
        Assert.Equal(1, db.itemsInventory.ItemID(1142).itemCount);
        Assert.Equal(CollectionState.complete, col.state);
    }
}
