/*
 * Tests CCMath's level, cost, stat and experience formulas against fixed values. It also tests the
 * MonoBehaviours around creatures: Mob and Creature_Class reading a MobsLibrary, MobItem
 * registration with MobItemManager, m3_game_element visuals on a board, the egg's tap stages and
 * the pet's idle and tap animation triggers. Piece builds a gem by hand, filling each visual field
 * by reflection with a child of the same name, so Shown can read the active visuals from child
 * names. Library creates the library holding skill 3, which the mobs here refer to. Frames
 * advances the scene, some tests with a 0.1 second step so timers run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Creatures and their math, the match-3 pieces, the egg and the pet's animations.</summary>
public class CreatureTests : SceneTest
{
    /// <summary>
    /// Each name is both a field on m3_game_element and the child's name. A name missing from the
    /// type makes GetField return null, and the SetValue call then throws.
    /// </summary>
    static readonly string[] Visuals = { "_boom", "_shiny", "_red", "_blue", "_green", "_yellow", "_earth", "_dark", "_candy", "_atk", "_hp", "_def", "_skull", "_dummy", "_destroy" };

    static m3_game_element Piece()
    {
        GameObject go = new GameObject("gem");
        m3_game_element e = go.AddComponent<m3_game_element>();
        foreach (string v in Visuals)
            typeof(m3_game_element).GetField(v).SetValue(e, Host.Child(go, v));
        e.anim = go.AddComponent<Animator>();
        return e;
    }

    static string[] Shown(m3_game_element e)
    {
        // Lists active direct children in child order, so the expected arrays below follow the
        // order of Visuals.
        return e.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    static MobsLibrary Library()
    {
        MobsLibrary lib = new GameObject("Mobs").AddComponent<MobsLibrary>();
        lib.skills.Add(new MobSkill { id = 3, name = "bite" });
        return lib;
    }

    [Fact]
    public void CreatureMathGivesLevelsCostsAndGems()
    {
        Assert.Equal(20, CCMath.CurrentLevel(2000, MobRarity.common));
        Assert.Equal(7000, CCMath.MinExpinLevel(30));
        ItemPack pearls = CCMath.UpgradePearlCost(4600, MobRarity.legend);
        Assert.Equal((1450, 24), (pearls.itemID, pearls.count));
        Assert.Equal(new[] { (1453, 10), (1490, 3) }, CCMath.EvolutionCost(MobRarity.rare, MobElement.fire).Select(p => (p.itemID, p.count)));
        Assert.Equal(1482, CCMath.UpgradeOrblCost(MobElement.fire).itemID);
        Assert.Equal(GemType.thunder, CCMath.ElementSwitcher(MobElement.thunder));
        Assert.Equal(GemType.none, CCMath.ElementSwitcher(MobElement.neutral));
        // The distinct helpers drop repeats and keep first-seen order, as the ordered expected
        // arrays require.
        Assert.Equal(new[] { MobElement.fire, MobElement.water }, CCMath.ElementDistinct(new List<MobElement> { MobElement.fire, MobElement.water, MobElement.fire }));
        Assert.Equal(new[] { GemType.hp, GemType.none }, CCMath.GemDistinct(new List<GemType> { GemType.hp, GemType.hp, GemType.none }));
    }

    [Fact]
    public void LevelTableStartsEachLevelWhereItsExperienceBegins()
    {
        // Round trip over the whole legend range. The first exp of a level maps to that level, and
        // one point less maps to the level before. MinExpinLevel(30) is 7000, so 7000 is level 30
        // and 6999 is level 29.
        for (int level = 1; level <= 99; level++)
        {
            Assert.Equal(level, CCMath.CurrentLevel(CCMath.MinExpinLevel(level), MobRarity.legend));
            if (level > 1) Assert.Equal(level - 1, CCMath.CurrentLevel(CCMath.MinExpinLevel(level) - 1, MobRarity.legend));
        }
    }

    [Theory]
    [InlineData(-5, MobRarity.legend, 1)]
    [InlineData(99999999, MobRarity.legend, 99)]
    [InlineData(99999999, MobRarity.ultrarare, 80)]
    [InlineData(35000, MobRarity.uncommon, 40)]
    [InlineData(35000, MobRarity.rare, 41)]
    public void LevelIsCappedByRarity(int exp, MobRarity rarity, int level)
    {
        Assert.Equal(level, CCMath.CurrentLevel(exp, rarity));
    }

    [Theory]
    [InlineData(300, MobRarity.legend, 10)]
    [InlineData(2000, MobRarity.common, 10)]
    [InlineData(99999999, MobRarity.legend, 10)]
    [InlineData(40000, MobRarity.legend, 30)]
    public void UpgradeCostsAtLeastTenPearls(int exp, MobRarity rarity, int count)
    {
        Assert.Equal(count, CCMath.UpgradePearlCost(exp, rarity).count);
    }

    [Theory]
    [InlineData(MobRarity.common, MobElement.thunder, 1451, 1, 1450, 150)]
    [InlineData(MobRarity.uncommon, MobElement.candy, 1804, 5, 1450, 500)]
    [InlineData(MobRarity.epic, MobElement.dark, 1457, 50, 1492, 3)]
    [InlineData(MobRarity.legend, MobElement.neutral, 1456, 1, 1450, 1)]
    public void EvolutionCostsAnOrbThenPearls(MobRarity rarity, MobElement element, int orb, int orbs, int pearl, int pearls)
    {
        Assert.Equal(new[] { (orb, orbs), (pearl, pearls) }, CCMath.EvolutionCost(rarity, element).Select(p => (p.itemID, p.count)));
    }

    [Theory]
    [InlineData(5, 100f, 10f, 140f)]
    [InlineData(0, 100f, 10f, 90f)]
    [InlineData(-20, 100f, 10f, 1f)]
    [InlineData(1, 10.7f, 5f, 10f)]
    public void StatsGrowFromTheBaseAndNeverFallBelowOne(int level, float baseStat, float step, float stat)
    {
        Assert.Equal(stat, CCMath.MaxHP(level, baseStat, step));
        Assert.Equal(stat, CCMath.Atk(level, baseStat, step));
        Assert.Equal(stat, CCMath.Def(level, baseStat, step));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 3)]
    [InlineData(53, 7000)]
    [InlineData(120, 7000)]
    public void BeatenMobGivesExperienceByLevel(int level, int exp)
    {
        Assert.Equal(exp, CCMath.ExpPerMob(level));
    }

    [Fact]
    public void MobGrowsATenthOfItsBaseAndCreatureTakesItsStats()
    {
        MobsLibrary lib = Library();
        // Base stats 200, 50 and 30 give growth per level of one tenth: hp_lvl 20 and atk_lvl 5.
        // The trailing 3 is the skill id looked up in the library, giving "bite".
        Mob mob = new Mob(5, 0, MobType.mob, MobRarity.rare, 0, "Wolf", "icon_wolf", 200f, 50f, 30f, MobElement.fire, MobElement.neutral, 3);
        lib.mobs.Add(mob);
        Assert.Equal(20f, mob.hp_lvl);
        Assert.Equal(5f, mob.atk_lvl);
        Assert.Equal("bite", mob.skill.name);
        // The 5 matches the Wolf's first constructor argument. The stats 180, 45 and 27 are each
        // the base less one growth step. With 99, which matches no mob, maxHP stays 0.
        Creature_Class creature = new Creature_Class(1, 5);
        Assert.Equal((180f, 45f, 27f), (creature.maxHP, creature.maxAtk, creature.maxDef));
        Assert.Equal(0f, new Creature_Class(2, 99).maxHP);
    }

    [Fact]
    public void PetMobTakesTheSavedPetsNameAndIcon()
    {
        // A pet mob ignores its own name and icon and reads petName and pettype from PlayerPrefs,
        // so husky gives the icon asserted below. Its _name is built from the second and first
        // constructor numbers.
        PlayerPrefs.SetString("petName", "Rex");
        PlayerPrefs.SetInt("pettype", (int)PetType.husky);
        Library();
        Mob mob = new Mob(7, 1, MobType.pet, MobRarity.epic, 0, "Pet", "icon_pet", 100f, 10f, 10f, MobElement.life, MobElement.neutral, 3);
        Assert.Equal(("Rex", "icon_healt_huskey"), (mob.name, mob.iconName));
        Assert.Equal("mob_1_pet_7", mob._name);
    }

    [Fact]
    public void MobItemsRegisterUnderNewIdsAndLeaveWhenRemoved()
    {
        // Each MobItem created with true joins the manager's items in creation order with a fresh
        // article_id. Removing one leaves the others, and a later item still gets an id unlike the
        // survivor's.
        MobItemManager manager = new GameObject("MobItems").AddComponent<MobItemManager>();
        MobItem a = new MobItem(true);
        MobItem b = new MobItem(true);
        Assert.NotEqual(a.article_id, b.article_id);
        Assert.Equal(new[] { a, b }, manager.items);
        b.mobID = 4;
        b.AddMob(3);
        b.Rename();
        // Rename builds _name from mobID, article_id, level (still 0) and the count of 3 added by
        // AddMob.
        Assert.Equal("mobitem_4_" + b.article_id + "_level_0_count_3", b._name);
        a.RemoveGlobalList();
        Assert.Equal(new[] { b }, manager.items);
        Assert.NotEqual(b.article_id, new MobItem(true).article_id);
    }

    [Fact]
    public void PieceShowsOneVisualWithItsOverlayAndLosesTheShine()
    {
        // The board exists before the gem's first frame, so the gem registers in board.gems.
        // Destroying the gem removes it again.
        m3_game_Manager board = new GameObject("Board").AddComponent<m3_game_Manager>();
        m3_game_element e = Piece();
        Frames(1);
        Assert.Contains(e, board.gems);
        // The GemType picks the colour visual (fire shows _red), and SwitchType(true) adds the
        // _boom overlay next to it.
        e.SwitchType(GemType.fire);
        e.SwitchType(true);
        Assert.Equal(new[] { "_boom", "_red" }, Shown(e));
        e.SwitchType(false);
        // Type none with true shows _dummy plus the _shiny effect. The shine is still shown after
        // 17 frames of 0.1 s and gone after 20, so it lasts between 1.7 and 2 seconds.
        e.SwitchType(GemType.none, true);
        Assert.Equal(new[] { "_shiny", "_dummy" }, Shown(e));
        Frames(17, 0.1f);
        Assert.Contains("_shiny", Shown(e));
        Frames(3, 0.1f);
        Assert.Equal(new[] { "_dummy" }, Shown(e));
        // With a single entry, the generated type is fixed.
        e.GenerateGem(new List<GemType> { GemType.skull });
        Assert.Equal(new[] { "_skull" }, Shown(e));
        e.GoToHelp();
        Assert.True(e.anim.GetBool("Help"));
        e.GoToIdle();
        Assert.False(e.anim.GetBool("Help"));
        Object.Destroy(e.gameObject);
        Assert.Empty(board.gems);
    }

    [Theory]
    [InlineData(0, "stage_1")]
    [InlineData(1, "stage_2")]
    [InlineData(2, "stage_3")]
    public void EggShowsTheStageOfItsTaps(int taps, string stage)
    {
        new GameObject("GlobalClass");
        Pet_EggController egg = Object.Instantiate(GladeScene.Egg()).GetComponent<Pet_EggController>();
        Frames(1);
        // tap is set after the first frame, and the next frame applies it: 0, 1 and 2 taps select
        // stage_1 to stage_3. Exactly one stage is active, and _current points at it.
        egg.tap = taps;
        Frames(1);
        Assert.Equal(stage, Assert.Single(new[] { egg.stage_1, egg.stage_2, egg.stage_3 }, g => g.activeSelf).name);
        Assert.Equal(stage, egg._current.name);
        // The trigger is read back through the egg animator's triggers list.
        egg.AnimToTap();
        Assert.Equal(new[] { "taptap" }, egg.egg_anim_controller.triggers);
    }

    [Fact]
    public void PetAnimationsIdleAtTheirRhythmAndReactToTaps()
    {
        new GameObject("GlobalClass");
        Pet_PetAnimationsController pac = Object.Instantiate(GladeScene.Stage("big")).GetComponent<Pet_PetAnimationsController>();
        // At 0.1 s per frame, nothing fires in the first 4.9 seconds. Over the next 60 seconds the
        // head fires 6 to 12 idles drawn from the three listed names, and the tail fires 3 to 8.
        // The ranges absorb the random timing.
        Frames(49, 0.1f);
        Assert.Empty(pac.head.triggers);
        Assert.Empty(pac.tail.triggers);
        Frames(600, 0.1f);
        Assert.Subset(new HashSet<string> { "Idle_RND_head", "Idle_RND_left_ear", "Idle_RND_right_ear" }, pac.head.triggers.ToHashSet());
        Assert.InRange(pac.head.triggers.Count, 6, 12);
        Assert.All(pac.tail.triggers, t => Assert.Equal("Idle_RND_tail", t));
        Assert.InRange(pac.tail.triggers.Count, 3, 8);
        // Cleared so the tap check sees only its own triggers.
        pac.head.triggers.Clear();
        pac.tail.triggers.Clear();
        pac.PAC_Tap();
        Assert.Equal(new[] { "Tap_head" }, pac.head.triggers);
        Assert.Equal(new[] { "Tap_tail" }, pac.tail.triggers);
    }
}
