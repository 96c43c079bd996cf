/*
 * Drives the forest's trip and healing countdown menus, the buy dialog and the level buttons on
 * built scene objects, then checks what they show. Forest builds the game and UI managers, the
 * player, the atlases, and the travel and upgrade menus. Open adds one countdown menu wired to its
 * bars, labels and buttons. Times writes the countdown that the menu reads onto the game manager.
 * Dialog and Lot build the buy dialog and its lot. The level tests steer the saved level maximum
 * through PlayerPrefs. Each test builds its objects, steps the scene, then reads labels, bar
 * values and active flags.
 */
using UnityEngine;
using Xunit;

/// <summary>The forest's trip and healing menus, the buy dialog and the level buttons.</summary>
public class ForestTests : SceneTest
{
    Forest_Game_Manager game;
    Forest_UI_Manager ui;
    UNI_PlayerState player;
    GameObject upgrade;
    /// <summary>
    /// Level buttons 1 to 3 in order, so index i holds level i + 1. Forest refills the array on
    /// every call.
    /// </summary>
    readonly Forest_UI_LevelButton[] levels = new Forest_UI_LevelButton[3];

    /// <summary>
    /// Handles to one countdown menu's parts, shared by both kinds. hp is set only for the healing
    /// menu and stays null for the trip menu.
    /// </summary>
    class Menu { public UNI_GUI_ProgressBar bar, hp; public UILabel time, cost; public GameObject ok, now, big; }

    static UILabel Label(GameObject parent, string name) { return Host.Child(parent, name).AddComponent<UILabel>(); }

    /// <summary>
    /// Makes a progress bar with a child foreground transform. The trip test reads that transform's
    /// x scale back to see how much of the bar is drawn.
    /// </summary>
    static UNI_GUI_ProgressBar Bar(GameObject parent, string name)
    {
        GameObject go = Host.Child(parent, name);
        UNI_GUI_ProgressBar bar = go.AddComponent<UNI_GUI_ProgressBar>();
        bar.foreground = Host.Child(go, "fg").transform;
        return bar;
    }

    // The forest: its managers and atlases, the travel menu with levels 1-3, the upgrade menu
    // (woken with the scene, then closed).
    void Forest(int coins = 0, int acorns = 0)
    {
        GameObject forest = new GameObject("Forest");
        game = forest.AddComponent<Forest_Game_Manager>();
        ui = forest.AddComponent<Forest_UI_Manager>();
        player = forest.AddComponent<UNI_PlayerState>();
        player.petcoins = coins;
        player.acorns = acorns;
        // The three atlases sit on children named icons, collection and interface. The atlas
        // theory compares against those names.
        ui.iconsAtlas = Host.Child(forest, "icons").AddComponent<UIAtlas>();
        ui.iconsCollectionAtlas = Host.Child(forest, "collection").AddComponent<UIAtlas>();
        ui.interfaceAtlas = Host.Child(forest, "interface").AddComponent<UIAtlas>();
        ui.cr_TravelMenu = Host.Child(forest, "cr_TravelMenu");
        ui.cr_TravelMenu.AddComponent<Forest_UI_TravelMenu>();
        for (int i = 0; i < 3; i++)
        {
            // Each button gets level i + 1 plus select and lock children. The level tests read
            // those children as the shown selection and lock.
            GameObject go = Host.Child(ui.cr_TravelMenu, "level_" + (i + 1));
            levels[i] = go.AddComponent<Forest_UI_LevelButton>();
            levels[i].level = i + 1;
            levels[i]._select = Host.Child(go, "select");
            levels[i]._lock = Host.Child(go, "lock");
        }
        // Stored both in ui.cr_UpgradeMenu and in the upgrade field, so tests can see whether a
        // tap on a locked level opened it.
        upgrade = ui.cr_UpgradeMenu = Host.Child(forest, "cr_UpgradeMenu");
        upgrade.AddComponent<Forest_UI_UpgradeMenu>();
        upgrade.SetActive(false);
    }

    Menu Open(bool healing)
    {
        // The object name follows the menu kind. Both kinds get the same bar, labels and three
        // buttons, wired into whichever component is added below.
        GameObject go = new GameObject(healing ? "cr_HealingMenu" : "cr_AwayMenu");
        Menu m = new Menu
        {
            bar = Bar(go, "bar"), time = Label(go, "time"), cost = Label(go, "cost"),
            ok = Host.Child(go, "btn_ok"), now = Host.Child(go, "btn_finishnow"), big = Host.Child(go, "btn_big_ok")
        };
        if (healing)
        {
            Forest_UI_HealingMenu h = go.AddComponent<Forest_UI_HealingMenu>();
            // Only the healing menu has the second, hp bar, which the healing test expects to fill
            // along with the time bar.
            h.bar = m.bar; h.hp_bar = m.hp = Bar(go, "hp"); h.time = m.time; h.cost = m.cost;
            h.btn_ok = m.ok; h.btn_finishnow = m.now; h.btn_big_ok = m.big;
        }
        else
        {
            Forest_UI_AwaylMenu a = go.AddComponent<Forest_UI_AwaylMenu>();
            a.bar = m.bar; a.time = m.time; a.cost = m.cost;
            a.btn_ok = m.ok; a.btn_finishnow = m.now; a.btn_big_ok = m.big;
        }
        return m;
    }

    /// <summary>
    /// Writes the fields the open menu reads, on the travel or the healing side: total seconds,
    /// seconds left, the cost to finish now and the fast flag. The menu draws the share done as
    /// (total - left) / total. For example, 600 total with 150 left gives 0.75.
    /// </summary>
    void Times(bool healing, int total, float left, int cost, bool fast)
    {
        if (healing) { game.healingTime = total; game._healingEndTime = left; game.total_healCost = cost; game.fastHealing = fast; }
        else { game.travelTime = total; game._travelEndTime = left; game.total_fastCost = cost; game.fastTravel = fast; }
    }

    [Fact]
    public void TripMenuShowsShareTimeLeftAndCostUntilFinish()
    {
        Forest(coins: 20);
        Menu m = Open(false);
        // 150 seconds left reads 2 min. 30 sec. The 20 coins cover the cost of 10 and fast is off,
        // so ok and finish-now show and the big ok hides.
        Times(false, 600, 150, 10, false);
        Host.Step(1, 0f);
        Assert.Equal(0.75f, m.bar.value, 3);
        // The bar value is also drawn as the foreground's x scale.
        Assert.Equal(0.75f, m.bar.foreground.localScale.x, 3);
        Assert.Equal("2 min. 30 sec.", m.time.text);
        Assert.Equal("10", m.cost.text);
        Assert.True(m.ok.activeSelf && m.now.activeSelf);
        Assert.False(m.big.activeSelf);
        // Once the countdown runs out, the label reads Finish and the bar is full.
        Frames(1600);
        Assert.Equal("Finish", m.time.text);
        Assert.Equal(1f, m.bar.value);
    }

    [Fact]
    public void HealingMenuFillsBothBarsAndFastHealingLeavesTheBigOk()
    {
        Forest(coins: 50);
        Menu m = Open(true);
        // 100 total with 25 left gives 0.75 on both bars. Fast healing hides ok and finish-now and
        // leaves only the big ok, even though 50 coins would cover the cost of 10.
        Times(true, 100, 25, 10, true);
        Host.Step(1, 0f);
        Assert.Equal(0.75f, m.bar.value, 3);
        Assert.Equal(0.75f, m.hp.value, 3);
        Assert.Equal("25 sec.", m.time.text);
        Assert.Equal("10", m.cost.text);
        Assert.False(m.ok.activeSelf || m.now.activeSelf);
        Assert.True(m.big.activeSelf);
        Frames(300);
        Assert.Equal("Finish", m.time.text);
        Assert.Equal(1f, m.hp.value);
    }

    /// <summary>
    /// Seconds left are cut to whole seconds, so 59.9 reads 59 sec. 3725 splits as 1 h (3600), 2
    /// min (120) and 5 sec. Once a larger unit shows, the smaller ones are written even at 0, as in
    /// 1 min. 0 sec. Anything under one second, such as 0.9, reads Finish.
    /// </summary>
    [Theory]
    [InlineData(false, 59.9f, "59 sec.")]
    [InlineData(false, 60f, "1 min. 0 sec.")]
    [InlineData(false, 3599f, "59 min. 59 sec.")]
    [InlineData(false, 3725f, "1 h. 2 min. 5 sec.")]
    [InlineData(true, 3600f, "1 h. 0 min. 0 sec.")]
    [InlineData(true, 0.9f, "Finish")]
    public void TimeLeftIsWrittenInWholeSecondsMinutesAndHours(bool healing, float left, string text)
    {
        Forest();
        Menu m = Open(healing);
        Times(healing, 4000, left, 0, false);
        Host.Step(1, 0f);
        Assert.Equal(text, m.time.text);
    }

    /// <summary>
    /// Ok and finish-now show together only when coins reach the cost and fast is off; otherwise
    /// only the big ok shows. 5 coins against a cost of 10 hides them, and 10 against 10 shows
    /// them. Fast hides them even at cost 0 with 100 coins.
    /// </summary>
    [Theory]
    [InlineData(false, 10, 5, false, false)]
    [InlineData(false, 10, 10, false, true)]
    [InlineData(false, 0, 100, true, false)]
    [InlineData(true, 10, 5, false, false)]
    [InlineData(true, 10, 10, false, true)]
    public void FinishNowShowsOnlyWhenCoinsCoverItAndNotFast(bool healing, int cost, int coins, bool fast, bool finishNow)
    {
        Forest(coins: coins);
        Menu m = Open(healing);
        Times(healing, 600, 300, cost, fast);
        Frames(1);
        Assert.Equal(finishNow, m.ok.activeSelf);
        Assert.Equal(finishNow, m.now.activeSelf);
        Assert.Equal(!finishNow, m.big.activeSelf);
    }

    /// <summary>
    /// Builds the buy dialog with every button, sprite and label it switches. Its icon carries a
    /// sprite and a tween collection of two transform tweens, whose ends the test sets itself.
    /// </summary>
    Forest_UI_BuyItem Dialog()
    {
        GameObject go = new GameObject("cr_BuyItem");
        Forest_UI_BuyItem d = go.AddComponent<Forest_UI_BuyItem>();
        d.btn_ok = Host.Child(go, "btn_ok");
        d.btn_no = Host.Child(go, "btn_no");
        d.btn_back = Host.Child(go, "btn_back");
        d.btn_buycoin = Host.Child(go, "btn_buycoin");
        d.icon = Host.Child(go, "icon");
        d.icon.AddComponent<UISprite>();
        UITweenCollections tw = d.icon.AddComponent<UITweenCollections>();
        tw.pos_0 = d.icon.AddComponent<TweenTransform>();
        tw.pos_1 = d.icon.AddComponent<TweenTransform>();
        d.label = Label(go, "label").gameObject;
        d.price = Label(go, "price").gameObject;
        d.offersprite = Host.Child(go, "offer");
        d.offerlabel = Label(go, "offer_label").gameObject;
        d.specialsprite = Host.Child(go, "special");
        return d;
    }

    /// <summary>
    /// Every lot is named Bow with icon icon_bow, so the label text and sprite name are fixed. Only
    /// kind, price, discount and subtype vary.
    /// </summary>
    static ShopLot Lot(LotType type, int price, int discount = 0, LotSubType sub = LotSubType.none)
    {
        return new ShopLot { lotName = "Bow", iconName = "icon_bow", lotType = type, lotprice = price, lotdiscount = discount, lotSubType = sub };
    }

    static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

    [Fact]
    public void BuyItemShowsItsShopButtonsLotAndReplaysTheIconTween()
    {
        // 20 acorns fall short of the hat's price of 30, so the dialog shows no and buy-coins
        // instead of ok. The special subtype shows the special sprite, and a zero discount hides
        // the offer badge.
        Forest(acorns: 20);
        Forest_UI_BuyItem d = Dialog();
        // With a parent shop button set, Change takes the parent's lot as its own, as the Same
        // check confirms.
        d.parent = new GameObject("shop_button").AddComponent<Forest_UI_ShopButton>();
        d.parent.lot = Lot(LotType.hat, 30, sub: LotSubType.special);
        UITweenCollections tw = d.icon.GetComponent<UITweenCollections>();
        tw.pos_0.from = Host.Child(d.gameObject, "p0_from").transform;
        tw.pos_0.to = Host.Child(d.gameObject, "p0_to").transform;
        tw.pos_0.to.localPosition = new Vector3(0f, 50f, 0f);
        tw.pos_0.duration = 0.5f;
        // pos_1 runs from (100, 0, 0) to pos_0's end, with its factor already at 1. Change puts
        // the icon at pos_1's start and copies pos_0's duration of 0.5 onto pos_1.
        tw.pos_1.from = Host.Child(d.gameObject, "p1_from").transform;
        tw.pos_1.from.localPosition = new Vector3(100f, 0f, 0f);
        tw.pos_1.to = tw.pos_0.to;
        tw.pos_1.factor = 1f;

        d.Change();

        Assert.Same(d.parent.lot, d.lot);
        UISprite icon = d.icon.GetComponent<UISprite>();
        Assert.Same(ui.iconsAtlas, icon.atlas);
        Assert.Equal("icon_bow", icon.spriteName);
        Assert.Equal(new Vector3(100f, 0f, 0f), d.icon.transform.position);
        Assert.Equal(0.5f, tw.pos_1.duration);
        Assert.Equal("You want to buy a Bow?", Text(d.label));
        Assert.Equal("30", Text(d.price));
        Assert.True(d.price.activeSelf && d.specialsprite.activeSelf && d.btn_no.activeSelf && d.btn_buycoin.activeSelf);
        Assert.False(d.btn_ok.activeSelf || d.btn_back.activeSelf || d.offersprite.activeSelf);
        // After a few frames the icon rests at pos_0's end, (0, 50, 0), so the tween was replayed
        // from the start.
        Frames(5);
        Assert.Equal(new Vector3(0f, 50f, 0f), d.icon.transform.position);
    }

    /// <summary>
    /// Hats and necklaces draw from the icons atlas, loot and forest-shop lots from the collection
    /// atlas, and gifts from the interface atlas. The match is by the object names Forest gave the
    /// atlases.
    /// </summary>
    [Theory]
    [InlineData(LotType.hat, "icons")]
    [InlineData(LotType.necklace, "icons")]
    [InlineData(LotType.loot, "collection")]
    [InlineData(LotType.forest_shop, "collection")]
    [InlineData(LotType.gift, "interface")]
    public void BuyItemIconAtlasFollowsTheLotKind(LotType type, string atlas)
    {
        Forest();
        Forest_UI_BuyItem d = Dialog();
        d.lot = Lot(type, 0);
        d.Change();
        Assert.Equal(atlas, d.icon.GetComponent<UISprite>().atlas.name);
    }

    /// <summary>
    /// A gift, even at a price of 30, and a hat at price 0 are offered free, with price and offer
    /// badge hidden. A priced hat shows its price and the badge. The 30 acorns meet the price of
    /// 30, so ok and no show and buy-coins stays hidden in every case. The badge label reads 20%
    /// even when it is hidden.
    /// </summary>
    [Theory]
    [InlineData(LotType.gift, 30, 20, 0, "Receive a free Bow?", false)]
    [InlineData(LotType.hat, 0, 20, 0, "Receive a free Bow?", false)]
    [InlineData(LotType.hat, 30, 20, 30, "You want to buy a Bow?", true)]
    public void FreeLotsAndGiftsAreOfferedFreeElseBoughtWithAcorns(LotType type, int price, int discount, int acorns, string text, bool priced)
    {
        Forest(acorns: acorns);
        Forest_UI_BuyItem d = Dialog();
        d.lot = Lot(type, price, discount);
        d.Change();
        Assert.Equal(text, Text(d.label));
        Assert.Equal(priced, d.price.activeSelf);
        Assert.Equal(priced, d.offersprite.activeSelf);
        Assert.Equal("20%", Text(d.offerlabel));
        Assert.True(d.btn_ok.activeSelf && d.btn_no.activeSelf);
        Assert.False(d.btn_buycoin.activeSelf || d.btn_back.activeSelf || d.specialsprite.activeSelf);
    }

    [Fact]
    public void OpenLevelIsChosenAndLockedLevelOpensTheUpgradeMenu()
    {
        // A saved maximum of 2 leaves level 2 open and level 3 closed. Tapping open level 2 moves
        // the selection off level 1, sets ui.level to 2 and makes the button the upgrade menu's
        // source, without opening that menu.
        PlayerPrefs.SetInt("forest_hamster_level_max", 2);
        Forest();
        Frames(1);
        Assert.Equal(LevelButtonState.open, levels[1].state);
        Assert.Equal(LevelButtonState.close, levels[2].state);
        // Level 1 is marked selected by hand, so the tap below can be seen to clear it.
        levels[0].select = true;

        levels[1].Action();
        Assert.True(levels[1].select && levels[1]._select.activeSelf);
        Assert.False(levels[1]._lock.activeSelf);
        Assert.False(levels[0].select || levels[0]._select.activeSelf || levels[2]._select.activeSelf);
        Assert.Equal(2, ui.level);
        Assert.Same(levels[1], Forest_UI_UpgradeMenu.Instance.source);
        Assert.False(upgrade.activeSelf);

        // Tapping locked level 3 opens the upgrade menu with level 3 as its source. Its lock stays
        // shown, ui.level stays 2 and level 2 stays selected.
        levels[2].Action();
        Assert.True(upgrade.activeSelf);
        Assert.Same(levels[2], Forest_UI_UpgradeMenu.Instance.source);
        Assert.True(levels[2]._lock.activeSelf);
        Assert.Equal(2, ui.level);
        Assert.True(levels[1].select);
    }

    [Fact]
    public void LevelsAreLockedUntilAMaxIsSavedAndItIsReadAgainAtTap()
    {
        // With no saved maximum, even level 1 starts closed. Saving 3 just before the tap opens
        // level 3 at once, so the button reads the maximum again at tap time, not only at start.
        Forest();
        Frames(1);
        Assert.Equal(LevelButtonState.close, levels[0].state);
        PlayerPrefs.SetInt("forest_hamster_level_max", 3);
        levels[2].Action();
        Assert.Equal(3, ui.level);
        Assert.False(upgrade.activeSelf);
        Assert.False(levels[2]._lock.activeSelf);
    }
}
