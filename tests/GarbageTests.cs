/*
 * Checks the glade's garbage pieces and the bottom-menu markers on a built glade scene. Glade
 * builds the scene with a set dirt level (petClean_popo) and steps one frame, so the pieces are
 * drawn before any check. Shown reads which pieces are active, and Tap presses and releases on a
 * piece's screen point. The marker tests add a marker object, or a farm or order manager, then
 * step frames until the marker's alpha tween settles.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarbageTests : SceneTest
{
    GladeScene scene;

    GladeScene Glade(float popo)
    {
        scene = GladeScene.Build();
        scene.gv.pet.petClean_popo = popo;
        Frames(1);
        return scene;
    }

    // The pieces shown, as their numbers.
    string Shown() { return string.Join(" ", scene.pieces.Where(p => p.activeSelf).Select(p => p.name.Substring(8))); }

    /// <summary>
    /// Converts the piece's world position, shifted dx world units along x, to a screen point. It
    /// holds the press for two frames before releasing.
    /// </summary>
    void Tap(GameObject piece, float dx = 0f)
    {
        Vector3 at = scene.ScreenPoint(piece.transform.position + new Vector3(dx, 0f, 0f));
        Host.Press(at.x, at.y);
        Frames(2);
        Host.Release();
    }

    [Fact]
    public void TappingAPieceOfGarbageClearsIt()
    {
        // At dirt 0.45, five pieces show. Setting the rain time an hour ahead tints every piece,
        // even hidden ones, with the rain color. Clearing piece 3 raises popo by 0.1 to 0.55,
        // plays the pickup sound and counts the garbage achievement once.
        Glade(0.45f);
        new GameObject("Achievements").AddComponent<AchievementLibrary>();
        scene.gv.rain_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
        Assert.Equal("01 02 03 04 05", Shown());

        Tap(scene.pieces[2]);

        Assert.Equal("01 02 04 05", Shown());
        Assert.Equal(0.55f, scene.gv.pet.petClean_popo, 4);
        Assert.Equal(new[] { "scene_get_garbage" }, scene.gv.sound_manager.pet_source.played.Select(c => c.name));
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_pet_garbage"));
        Assert.All(scene.pieces, p => Assert.Equal(scene.gv.color_rain, p.GetComponent<tk2dSprite>().color));
    }

    /// <summary>
    /// The shown pieces fit whole tenths of 1 - popo. At 0.95 that leaves 0.05, so none show, and
    /// 0.9 gives one. 0.45 gives 5.5, so five, and 0 gives all ten.
    /// </summary>
    [Theory]
    [InlineData(1f, "")]
    [InlineData(0.95f, "")]
    [InlineData(0.9f, "01")]
    [InlineData(0.05f, "01 02 03 04 05 06 07 08 09")]
    [InlineData(0f, "01 02 03 04 05 06 07 08 09 10")]
    public void EachTenthOfDirtShowsOneMorePiece(float popo, string shown)
    {
        Glade(popo);
        Assert.Equal(shown, Shown());
    }

    [Fact]
    public void CleaningThePetRedrawsTheGarbage()
    {
        // Cleaning from 0.05, which shows nine pieces, cuts the shown pieces to five.
        Glade(0.05f);
        scene.gv.pet.PetCare(ItemSubType.cleaning);
        Assert.Equal("01 02 03 04 05", Shown());
    }

    // state: the bottom menu's animator state; stage -1: no tutorial; dx: world units off piece 3.
    [Theory]
    [InlineData("Base.Idle", -1, false, 1.5f, false, -1)]
    [InlineData("Base.Open", -1, false, 0f, false, -1)]
    [InlineData("Base.Idle", 200, false, 0f, false, 200)]
    [InlineData("Base.Idle", 200, true, 0f, true, 200)]
    [InlineData("Base.Idle", 1200, false, 0f, true, 1300)]
    [InlineData("Base.Idle", 1300, false, 0f, true, 1400)]
    public void TapsCountOnlyOnAPieceWithTheMenuIdleAndTheTutorialAllowing(string state, int stage, bool complete, float dx, bool cleared, int stageAfter)
    {
        // A tap 1.5 units off the piece does nothing, and so does a tap while the menu is open.
        // Tutorial stage 200 blocks the tap until it is marked complete, and the stage does not
        // advance. Stages 1200 and 1300 let the tap through and move on by 100.
        Glade(0.45f);
        if (stage >= 0)
        {
            Tutorial_Manager t = new GameObject("Tutorial").AddComponent<Tutorial_Manager>();
            t.stage = stage;
            t.complete = complete;
        }
        scene.gv.gui.cr_BottomMenu_controller.currentState = state;

        Tap(scene.pieces[2], dx);

        Assert.Equal(cleared ? "01 02 04 05" : "01 02 03 04 05", Shown());
        Assert.Equal(cleared ? 0.55f : 0.45f, scene.gv.pet.petClean_popo, 4);
        Assert.Equal(cleared ? 1 : 0, scene.gv.sound_manager.pet_source.played.Count);
        if (stage >= 0) Assert.Equal(stageAfter, Tutorial_Manager.Instance.stage);
    }

    /// <summary>
    /// Builds a bare marker with a half-second alpha tween and a GUI_Pipka of the given type, apart
    /// from the glade scene's own markers.
    /// </summary>
    static TweenAlpha Marker(GUIButtonType type)
    {
        GameObject marker = new GameObject("pipka_" + type);
        TweenAlpha alpha = marker.AddComponent<TweenAlpha>();
        alpha.duration = 0.5f;
        marker.AddComponent<GUI_Pipka>().type = type;
        return alpha;
    }

    [Fact]
    public void FoodMarkerShowsForAHungryPetAndFadesOnceFed()
    {
        // At hunger 0.4 the food marker reaches full alpha. At 0.9 it fades: midway after three
        // more frames and gone after five more.
        Glade(1f);
        TweenAlpha alpha = scene.foodMarker.GetComponent<TweenAlpha>();
        scene.gv.pet.petHunger = 0.4f;
        Frames(8);
        Assert.Equal(1f, alpha.value);

        scene.gv.pet.petHunger = 0.9f;
        Frames(3);
        Assert.InRange(alpha.value, 0.1f, 0.9f);
        Frames(5);
        Assert.Equal(0f, alpha.value);
    }

    // The care marker: dirt, washing plus beauty, or an ache.
    [Theory]
    [InlineData(0.3f, 1f, 1f, false, 1f)]
    [InlineData(0.31f, 0.1f, 0.15f, false, 1f)]
    [InlineData(0.31f, 0.2f, 0.2f, false, 0f)]
    [InlineData(1f, 1f, 1f, true, 1f)]
    [InlineData(1f, 1f, 1f, false, 0f)]
    public void CareMarkerFollowsDirtWashAndAche(float popo, float wash, float beauty, bool ache, float shown)
    {
        // Dirt at 0.3 shows the care marker. At 0.31 it shows when washing plus beauty is low (0.1
        // + 0.15 = 0.25) and hides when higher (0.2 + 0.2 = 0.4). When the pet is fully clean,
        // only an ache shows it.
        Glade(1f);
        PetClass pet = scene.gv.pet;
        pet.petClean_popo = popo;
        pet.petClean_wash = wash;
        pet.petBeaty_wash = beauty;
        pet.ache = ache;
        Frames(8);
        Assert.Equal(shown, scene.careMarker.GetComponent<TweenAlpha>().value);
    }

    [Fact]
    public void UnsetMarkerNeverShows()
    {
        // A marker of type 0, started fully shown, fades to nothing.
        Glade(0f);
        TweenAlpha alpha = Marker(0);
        alpha.factor = 1f;
        alpha.value = 1f;
        Frames(8);
        Assert.Equal(0f, alpha.value);
    }

    [Fact]
    public void WorkersMarkerShowsOnceAWorkerHasFinished()
    {
        Glade(1f);
        FarmCraftManager farm = new GameObject("Farm").AddComponent<FarmCraftManager>();
        // The second worker starts with a time of 2 against the first's 100. After 15 frames no
        // worker has finished; after 20 more the second is finished and the marker shows.
        farm.items.Add(new FarmWorker { state = WorkerState.work, time = 100f });
        farm.items.Add(new FarmWorker { state = WorkerState.work, time = 2f });
        TweenAlpha alpha = Marker(GUIButtonType.home_workers);
        Frames(15);
        Assert.Equal(0f, alpha.value);
        Frames(20);
        Assert.Equal(WorkerState.finish, farm.items[1].state);
        Assert.Equal(1f, alpha.value);
    }

    [Fact]
    public void OrdersMarkerShowsWhileAnOrderWaits()
    {
        Glade(1f);
        OrderManager orders = new GameObject("Orders").AddComponent<OrderManager>();
        TweenAlpha alpha = Marker(GUIButtonType.home_orders);
        Frames(15);
        Assert.Equal(0f, alpha.value);
        // Adding one waiting order turns the marker on within 15 frames.
        orders.items.Add(new ItemPack { itemID = 1000, count = 1 });
        Frames(15);
        Assert.Equal(1f, alpha.value);
    }
}
