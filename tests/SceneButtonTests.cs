/*
 * Tests for the glade's scene and mini-game buttons. Each test builds the glade with a chosen pet
 * age and presses a button through reflection. It then checks three things: the scene the host was
 * asked to load, the single ToScene analytics event, and the keys written to PlayerPrefs before
 * leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Events = UnityEngine.Analytics.Analytics;

public class SceneButtonTests : SceneTest
{
    /// <summary>
    /// Events and prefs are cleared after setup, so every later check sees only what the press
    /// itself did.
    /// </summary>
    static GladeScene Glade(int age)
    {
        GladeScene scene = GladeScene.Build();
        Frames(1);
        scene.PressOk();
        scene.gv.pet.petAge = age;
        Frames(1);
        Events.events.Clear();
        PlayerPrefs.DeleteAll();
        return scene;
    }

    // A button whose flag is set, as the scene wires it, pressed.
    static void Press<T>(string flag) where T : MonoBehaviour, new()
    {
        // The flag must be a public field of T. Otherwise GetField returns null and SetValue
        // throws, and the same applies to GoToApplication.
        T button = new GameObject("btn_" + flag).AddComponent<T>();
        typeof(T).GetField(flag).SetValue(button, true);
        typeof(T).GetMethod("GoToApplication").Invoke(button, null);
    }

    static string Event()
    {
        // Fails unless exactly one event with exactly one parameter was sent, then renders it as
        // key -> value.
        KeyValuePair<string, IDictionary<string, object>> e = Assert.Single(Events.events);
        Assert.Equal("ToScene", e.Key);
        KeyValuePair<string, object> arg = Assert.Single(e.Value);
        return arg.Key + " -> " + arg.Value;
    }

    [Fact]
    public void SceneButtonSavesThenGoesToItsScene()
    {
        GladeScene scene = Glade(2);
        scene.gv.itemsInventory.LoadItem(1000, 3, 0f, 0);

        Press<GUI_GoToScene>("need_go_forest");

        Assert.Equal(new[] { "forest" }, Host.ScenesAsked);
        Assert.Equal("fromGlade -> forest", Event());
        // The press saves the pet and inventory before leaving, so the keys read here exist only
        // because of it.
        Assert.Equal(2, PlayerPrefs.GetInt("petage"));
        Assert.Equal((int)PetType.fox, PlayerPrefs.GetInt("pettype"));
        Assert.Equal(3, PlayerPrefs.GetInt("itemID_1000"));
    }

    [Fact]
    public void SubGameButtonSavesThenGoesToItsGame()
    {
        Glade(2);
        Press<GUI_GoToSubGame>("need_go_2048_game");
        Assert.Equal(new[] { "subgame_2048" }, Host.ScenesAsked);
        // Mini-game buttons report glade as the destination rather than the game.
        Assert.Equal("fromGlade -> glade", Event());
        Assert.Equal(2, PlayerPrefs.GetInt("petage"));
    }

    [Theory]
    [InlineData("need_go_instagram", "instagram", "instagram")]
    [InlineData("need_go_map", "map", "map")]
    [InlineData("need_go_beauty_contest", "contest_beauty", "contest_beauty")]
    [InlineData("need_go_fastfeed_game", "subgame_fast_feed", "subgame_fast_feed")]
    [InlineData("need_go_tapbug_game", "subgame_tap_bug", "subgame_tap_bug")]
    [InlineData("need_go_waterfall", "waterfall", "waterfall")]
    [InlineData("need_go_marketplace", "marketplace", "marketplace")]
    [InlineData("need_go_shop", "shop_inside", "shop")]
    [InlineData("need_go_beach", "beach", "beach")]
    [InlineData("need_go_home", "home", "home")]
    [InlineData("need_go_laboratory", "laboratory", "laboratory")]
    [InlineData("need_go_m3game", "m3_map", "m3_map")]
    public void EachSceneFlagLoadsItsScene(string flag, string loaded, string eventTo)
    {
        Glade(3);
        Press<GUI_GoToScene>(flag);
        Assert.Equal(new[] { loaded }, Host.ScenesAsked);
        Assert.Equal("fromGlade -> " + eventTo, Event());
    }

    [Theory]
    [InlineData("need_go_bug_game", "subgame_bug_runner")]
    [InlineData("need_go_trexrun_game", "subgame_trex_runner")]
    [InlineData("need_go_doggyrun_game", "subgame_doggy_runner")]
    [InlineData("need_go_memory_game", "subgame_memory")]
    [InlineData("need_go_jump_up_game", "subgame_jump_up")]
    [InlineData("need_go_jump_run_game", "subgame_jump_run")]
    [InlineData("need_go_jump_long_game", "subgame_jump_long")]
    public void EachSubGameFlagLoadsItsGame(string flag, string loaded)
    {
        Glade(3);
        Press<GUI_GoToSubGame>(flag);
        Assert.Equal(new[] { loaded }, Host.ScenesAsked);
        Assert.Equal("fromGlade -> glade", Event());
    }

    // An egg (age 1) or no pet (age 0) keeps the player in the glade; the mini-games do not ask.
    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, false, false)]
    [InlineData(1, true, true)]
    [InlineData(4, false, true)]
    public void OnlyAHatchedPetLeavesTheGladeButTheGameIsSavedAlways(int age, bool subGame, bool leaves)
    {
        Glade(age);
        if (subGame) Press<GUI_GoToSubGame>("need_go_memory_game");
        else Press<GUI_GoToScene>("need_go_map");
        // Age 0, or age 1 with a scene button, asks for no scene and sends no event. The memory
        // game still leaves at age 1.
        Assert.Equal(leaves ? 1 : 0, Host.ScenesAsked.Count);
        Assert.Equal(leaves ? 1 : 0, Events.events.Count);
        // The -1 default proves petage was written by the press on every path, since Glade cleared
        // the prefs.
        Assert.Equal(age, PlayerPrefs.GetInt("petage", -1));
    }
}
