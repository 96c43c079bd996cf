/*
 * Checks the new-pet picker on a built glade scene. It covers the default choice, how tapping an
 * entry moves the selection and centering, which buy popup a priced entry opens, and how an
 * entry's labels follow its lot. Bordered lists the indexes of entries whose border shows, and
 * Grid gives the picker's centering grid. The tests read both after each tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickerTests : SceneTest
{
    GladeScene scene;

    GladeScene Glade()
    {
        scene = GladeScene.Build();
        Frames(1);
        return scene;
    }

    // The entries whose border shows, by index.
    string Bordered() { return string.Join(" ", Enumerable.Range(0, scene.entries.Count).Where(i => scene.entries[i].select_border.activeSelf)); }

    UICenterOnChild Grid() { return scene.gv.new_pet.gridUICenterOnChield; }

    [Fact]
    public void PickerStartsOnTheDefaultPetAndItsOkHatchesTheChosenOne()
    {
        // The picker starts on pet 2, with entry 0 bordered and centered and only the big ok
        // shown. Tapping entry 1 picks pet 6, moves the border and centering to it, and brings it
        // to x 0.
        Glade();
        Assert.Equal(2, scene.gv.new_pet.petID);
        Assert.Equal("0", Bordered());
        Assert.Same(scene.entries[0].gameObject, Grid().centeredObject);
        GUI_NewPet picker = scene.gv.new_pet;
        Assert.True(picker.btn_bigok.activeSelf);
        Assert.False(picker.btn_ok.activeSelf || picker.btn_no.activeSelf);

        scene.entries[1].ActionButton();
        Assert.Equal(6, scene.gv.new_pet.petID);
        Assert.Equal("1", Bordered());
        Assert.Same(scene.entries[1].gameObject, Grid().centeredObject);
        Assert.Equal(0f, scene.entries[1].transform.position.x, 3);

        // Ok hatches the chosen husky at age 1. With a pet present, Change swaps the big ok for ok
        // and no.
        scene.PressOk();
        Assert.Equal((int)PetType.husky, scene.gv.pet.petType);
        Assert.Equal(1, scene.gv.pet.petAge);
        picker.Change();
        Assert.True(picker.btn_ok.activeSelf && picker.btn_no.activeSelf);
        Assert.False(picker.btn_bigok.activeSelf);
    }

    // entry 2: the lot for 100 petcoins; entry 3: the real-money lot.
    [Theory]
    [InlineData(2, 50, "Open_SM_BuyItem", "100", false)]
    [InlineData(2, 100, "Open_SM_BuyItem", "100", true)]
    [InlineData(3, 0, "Open_SM_BuyGold", "$2", false)]
    public void ALotOpensTheBuyPopupOfItsCurrency(int entry, int coins, string menu, string price, bool ok)
    {
        // Only the popup for the lot's currency opens, and it holds the lot with its Husky text
        // and price. Ok shows only when coins reach the price of 100. The chosen pet stays 2 even
        // though the lot is centered.
        Glade();
        scene.gv.player.petcoins = coins;
        GUI_NewPetButton lot = scene.entries[entry];
        lot.ActionButton();

        Animator menus = scene.gv.gui.cr_BottomMenu_controller;
        Assert.Equal(new[] { menu }, menus.bools.Where(b => b.Value).Select(b => b.Key));
        bool gold = menu == "Open_SM_BuyGold";
        Assert.Same(lot, gold ? scene.buyGold.parent_np : scene.buyItem.parent_np);
        Assert.Equal("You want to buy a Husky?", (gold ? scene.buyGold.label : scene.buyItem.label).text);
        Assert.Equal(price, (gold ? scene.buyGold.price : scene.buyItem.price).text);
        if (!gold) Assert.Equal(ok, scene.buyItem.btn_ok.activeSelf);
        Assert.Equal(2, scene.gv.new_pet.petID);
        Assert.Same(lot.gameObject, Grid().centeredObject);
    }

    [Fact]
    public void ALotWithNoCurrencyOpensNothing()
    {
        Glade();
        // A currency of 0 opens no popup and leaves the buy popup without a lot.
        scene.entries[2].lot.currency = 0;
        scene.entries[2].ActionButton();
        Assert.DoesNotContain(true, scene.gv.gui.cr_BottomMenu_controller.bools.Values);
        Assert.Null(scene.buyItem.parent_np);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheClickSoundFollowsTheSoundSetting(bool sound)
    {
        Glade();
        // The click sound component is switched on or off to match the sound setting on each tap.
        scene.gv.sound = sound;
        scene.entries[1].ActionButton();
        Assert.Equal(sound, scene.entries[1].GetComponent<UIPlaySound>().enabled);
    }

    // price, discount, type, currency -> the price label, the discount badge, the currency icon.
    [Theory]
    [InlineData(100, 25, LotType.hat, LotCurrency.petcoins, "100", "25%", "coin_icon")]
    [InlineData(3, 0, LotType.hat, LotCurrency.real, "3", null, "Icon_dollar")]
    [InlineData(0, 25, LotType.hat, LotCurrency.petcoins, null, null, "coin_icon")]
    [InlineData(100, 25, LotType.gift, LotCurrency.petcoins, null, null, "coin_icon")]
    public void LabelsShowPriceDiscountAndCurrency(int price, int discount, LotType type, LotCurrency currency, string label, string badge, string icon)
    {
        // The price label shows only for a priced lot that is not a gift. The discount badge shows
        // only when such a lot also has a discount. The currency icon follows the currency, and
        // LabelOff hides both label and badge.
        Glade();
        GUI_NewPetButton entry = scene.entries[2];
        entry.lot = new ShopLot { lotID = 9, lotName = "Husky", lotprice = price, lotdiscount = discount, lotType = type, currency = currency };
        entry.LabelChange();
        Assert.Equal(label != null, entry.label.activeSelf);
        if (label != null) Assert.Equal(label, entry.label.GetComponent<UILabel>().text);
        Assert.Equal(badge != null, entry.offersprite.activeSelf);
        if (badge != null) Assert.Equal(badge, entry.offerlabel.GetComponent<UILabel>().text);
        Assert.Equal(icon, entry.currency_icon.spriteName);

        entry.LabelOff();
        Assert.False(entry.label.activeSelf);
        Assert.False(entry.offersprite.activeSelf);
    }
}
