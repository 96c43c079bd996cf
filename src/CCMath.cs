/*
 * Static formulas for creature progression: stats that grow by a fixed step per level, a table
 * that turns accumulated experience into a level capped by rarity, and the item packs charged for
 * upgrading and evolving. CurrentLevel and MinExpinLevel read the same thresholds in opposite
 * directions, so an edit to one must be mirrored in the other. UpgradePearlCost chains
 * CurrentLevel, MaxLvL and MinExpinLevel to price the gap to the next level. The two Distinct
 * helpers remove repeated enum values while keeping first-seen order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Element Mathematic Equitations
/// </summary>

public class CCMath {

	//math equitations

	public static float MaxHP(int base_level, float baseparam, float d_param)
	{
		// Stats grow linearly from the base as base + floor((level - 1) * per-level step). The
		// result is cut to a whole number and is never below 1. Example: base 100, step 10, level
		// 5 gives 100 + 40 = 140.
		// The int cast also drops any fraction in the base, so base 10.7 at level 1 gives 10. A
		// level of 0 or below subtracts: base 100, step 10, level 0 gives 90.
		float _hp = (int)(baseparam + Mathf.Floor((base_level-1) * d_param));
		// The floor also catches a base below 1 or a negative total, e.g. base 5, step 10, level
		// -1 gives 5 - 20 = -15, which is returned as 1.
		if(_hp <= 1f) { _hp = 1f;}
		return (_hp);
	}
	/// <summary>
	/// Same formula and floor of 1 as MaxHP, applied to attack: base 20, step 2, level 3 gives 20 +
	/// 4 = 24.
	/// </summary>
	public static float Atk(int base_level, float baseparam, float d_param)
	{
		float _param = (int)(baseparam + Mathf.Floor((base_level-1) * d_param));
		if(_param <= 1f) { _param = 1f;}
		return (_param);
	}
	/// <summary>
	/// Same formula as MaxHP for defence; with a step of 0 every level returns the truncated base,
	/// still at least 1, so base 0.5 gives 1.
	/// </summary>
	public static float Def(int base_level, float baseparam, float d_param)
	{
		float _param = (int)(baseparam + Mathf.Floor((base_level-1) * d_param));
		if(_param <= 1f) { _param = 1f;}
		return (_param);
	}
	/// <summary>
	/// Maps total experience to a level from 1 to 99 by testing every half-open range [low, high).
	/// The ranges touch end to end, so exactly one matches and the starting 0 is always replaced;
	/// any value below 10, negatives included, is level 1. The result is then capped by MaxLvL: 300
	/// exp is level 10 for any rarity, while 5000 exp is 29 but a common mob gets 20.
	/// </summary>
	public static int CurrentLevel(int _exp, MobRarity _rarity)
	{
		int _level = 0;
		if(_exp < 10) { _level = 1;}
		if(_exp >= 10 && _exp < 15) { _level = 2;}
		if(_exp >= 15 && _exp < 25) { _level = 3;}
		if(_exp >= 25 && _exp < 35) { _level = 4;}
		if(_exp >= 35 && _exp < 75) { _level = 5;}
		if(_exp >= 75 && _exp < 115) { _level = 6;}
		if(_exp >= 115 && _exp < 150) { _level = 7;}
		if(_exp >= 150 && _exp < 200) { _level = 8;}
		if(_exp >= 200 && _exp < 255) { _level = 9;}
		if(_exp >= 255 && _exp < 320) { _level = 10;}
		if(_exp >= 320 && _exp < 385) { _level = 11;}
		if(_exp >= 385 && _exp < 490) { _level = 12;}
		if(_exp >= 490 && _exp < 585) { _level = 13;}
		if(_exp >= 585 && _exp < 700) { _level = 14;}
		if(_exp >= 700 && _exp < 830) { _level = 15;}
		if(_exp >= 830 && _exp < 970) { _level = 16;}
		if(_exp >= 970 && _exp < 1120) { _level = 17;}
		if(_exp >= 1120 && _exp < 1260) { _level = 18;}
		if(_exp >= 1260 && _exp < 1420) { _level = 19;}
		if(_exp >= 1420 && _exp < 1620) { _level = 20;}
		if(_exp >= 1620 && _exp < 1860) { _level = 21;}
		if(_exp >= 1860 && _exp < 2000) { _level = 22;}
		if(_exp >= 2000 && _exp < 2250) { _level = 23;}
		if(_exp >= 2250 && _exp < 2500) { _level = 24;}
		if(_exp >= 2500 && _exp < 3000) { _level = 25;}
		if(_exp >= 3000 && _exp < 3500) { _level = 26;}
		if(_exp >= 3500 && _exp < 4000) { _level = 27;}
		if(_exp >= 4000 && _exp < 4500) { _level = 28;}
		if(_exp >= 4500 && _exp < 7000) { _level = 29;}
		if(_exp >= 7000 && _exp < 8000) { _level = 30;}
		if(_exp >= 8000 && _exp < 9000) { _level = 31;}
		if(_exp >= 9000 && _exp < 10500) { _level = 32;}
		if(_exp >= 10500 && _exp < 11500) { _level = 33;}
		if(_exp >= 11500 && _exp < 14000) { _level = 34;}
		if(_exp >= 14000 && _exp < 15500) { _level = 35;}
		if(_exp >= 15500 && _exp < 17500) { _level = 36;}
		if(_exp >= 17500 && _exp < 19500) { _level = 37;}
		if(_exp >= 19500 && _exp < 22000) { _level = 38;}
		if(_exp >= 22000 && _exp < 31000) { _level = 39;}
		if(_exp >= 31000 && _exp < 35000) { _level = 40;}
		if(_exp >= 35000 && _exp < 39000) { _level = 41;}
		if(_exp >= 39000 && _exp < 43000) { _level = 42;}
		if(_exp >= 43000 && _exp < 47000) { _level = 43;}
		if(_exp >= 47000 && _exp < 54000) { _level = 44;}
		if(_exp >= 54000 && _exp < 59000) { _level = 45;}
		if(_exp >= 59000 && _exp < 65000) { _level = 46;}
		if(_exp >= 65000 && _exp < 70000) { _level = 47;}
		if(_exp >= 70000 && _exp < 76000) { _level = 48;}
		if(_exp >= 76000 && _exp < 103000) { _level = 49;}
		if(_exp >= 103000 && _exp < 116000) { _level = 50;}
		if(_exp >= 116000 && _exp < 129000) { _level = 51;}
		if(_exp >= 129000 && _exp < 143000) { _level = 52;}
		if(_exp >= 143000 && _exp < 158000) { _level = 53;}
		if(_exp >= 158000 && _exp < 179000) { _level = 54;}
		if(_exp >= 179000 && _exp < 197000) { _level = 55;}
		if(_exp >= 197000 && _exp < 216000) { _level = 56;}
		if(_exp >= 216000 && _exp < 235000) { _level = 57;}
		if(_exp >= 235000 && _exp < 256000) { _level = 58;}
		if(_exp >= 256000 && _exp < 340000) { _level = 59;}
		if(_exp >= 340000 && _exp < 370000) { _level = 60;}
		if(_exp >= 370000 && _exp < 410000) { _level = 61;}
		if(_exp >= 410000 && _exp < 450000) { _level = 62;}
		if(_exp >= 450000 && _exp < 490000) { _level = 63;}
		if(_exp >= 490000 && _exp < 540000) { _level = 64;}
		if(_exp >= 540000 && _exp < 590000) { _level = 65;}
		if(_exp >= 590000 && _exp < 640000) { _level = 66;}
		if(_exp >= 640000 && _exp < 690000) { _level = 67;}
		if(_exp >= 690000 && _exp < 750000) { _level = 68;}
		if(_exp >= 750000 && _exp < 930000) { _level = 69;}
		if(_exp >= 930000 && _exp < 1480000) { _level = 70;}
		if(_exp >= 1480000 && _exp < 1600000) { _level = 71;}
		if(_exp >= 1600000 && _exp < 1720000) { _level = 72;}
		if(_exp >= 1720000 && _exp < 1850000) { _level = 73;}
		if(_exp >= 1850000 && _exp < 1990000) { _level = 74;}
		if(_exp >= 1990000 && _exp < 2240000) { _level = 75;}
		if(_exp >= 2240000 && _exp < 2390000) { _level = 76;}
		if(_exp >= 2390000 && _exp < 2550000) { _level = 77;}
		if(_exp >= 2550000 && _exp < 2720000) { _level = 78;}
		if(_exp >= 2720000 && _exp < 3210000) { _level = 79;}
		if(_exp >= 3210000 && _exp < 3681024) { _level = 80;}
		if(_exp >= 3681024 && _exp < 4022472) { _level = 81;}
		if(_exp >= 4022472 && _exp < 4377024) { _level = 82;}
		if(_exp >= 4377024 && _exp < 4744680) { _level = 83;}
		if(_exp >= 4744680 && _exp < 5125440) { _level = 84;}
		if(_exp >= 5125440 && _exp < 5767272) { _level = 85;}
		if(_exp >= 5767272 && _exp < 6204000) { _level = 86;}
		if(_exp >= 6204000 && _exp < 6655464) { _level = 87;}
		if(_exp >= 6655464 && _exp < 7121664) { _level = 88;}
		if(_exp >= 7121664 && _exp < 7602600) { _level = 89;}
		if(_exp >= 7602600 && _exp < 9738720) { _level = 90;}
		if(_exp >= 9738720 && _exp < 11649960) { _level = 91;}
		if(_exp >= 11649960 && _exp < 13643520) { _level = 92;}
		if(_exp >= 13643520 && _exp < 18339300) { _level = 93;}
		if(_exp >= 18339300 && _exp < 23836800) { _level = 94;}
		if(_exp >= 23836800 && _exp < 35658000) { _level = 95;}
		if(_exp >= 35658000 && _exp < 48687000) { _level = 96;}
		if(_exp >= 48687000 && _exp < 58135000) { _level = 97;}
		if(_exp >= 58135000 && _exp < 99999999) { _level = 98;}
		if(_exp >= 99999999) { _level = 99;}
		// Because of this cap the returned level can sit below what the experience alone reaches,
		// so MinExpinLevel(level + 1) may be lower than the current experience.
		if(_level > MaxLvL(_rarity)) { _level = MaxLvL(_rarity);}
		return (_level);
	}
	/// <summary>
	/// Inverse of CurrentLevel: the lowest experience that reaches the given level, using the same
	/// numbers that start each range there, e.g. level 10 gives 255. Level 1 and any level outside
	/// 1 to 99, such as 0 or 100, return 0.
	/// </summary>
	public static int MinExpinLevel(int _level)
	{
		int _exp = 0;
		if(_level == 1) { _exp = 0;}
		if(_level == 2) { _exp = 10;}
		if(_level == 3) { _exp = 15;}
		if(_level == 4) { _exp = 25;}
		if(_level == 5) { _exp = 35;}
		if(_level == 6) { _exp = 75;}
		if(_level == 7) { _exp = 115;}
		if(_level == 8) { _exp = 150;}
		if(_level == 9) { _exp = 200;}
		if(_level == 10) { _exp = 255;}
		if(_level == 11) { _exp = 320;}
		if(_level == 12) { _exp = 385;}
		if(_level == 13) { _exp = 490;}
		if(_level == 14) { _exp = 585;}
		if(_level == 15) { _exp = 700;}
		if(_level == 16) { _exp = 830;}
		if(_level == 17) { _exp = 970;}
		if(_level == 18) { _exp = 1120;}
		if(_level == 19) { _exp = 1260;}
		if(_level == 20) { _exp = 1420;}
		if(_level == 21) { _exp = 1620;}
		if(_level == 22) { _exp = 1860;}
		if(_level == 23) { _exp = 2000;}
		if(_level == 24) { _exp = 2250;}
		if(_level == 25) { _exp = 2500;}
		if(_level == 26) { _exp = 3000;}
		if(_level == 27) { _exp = 3500;}
		if(_level == 28) { _exp = 4000;}
		if(_level == 29) { _exp = 4500;}
		if(_level == 30) { _exp = 7000;}
		if(_level == 31) { _exp = 8000;}
		if(_level == 32) { _exp = 9000;}
		if(_level == 33) { _exp = 10500;}
		if(_level == 34) { _exp = 11500;}
		if(_level == 35) { _exp = 14000;}
		if(_level == 36) { _exp = 15500;}
		if(_level == 37) { _exp = 17500;}
		if(_level == 38) { _exp = 19500;}
		if(_level == 39) { _exp = 22000;}
		if(_level == 40) { _exp = 31000;}
		if(_level == 41) { _exp = 35000;}
		if(_level == 42) { _exp = 39000;}
		if(_level == 43) { _exp = 43000;}
		if(_level == 44) { _exp = 47000;}
		if(_level == 45) { _exp = 54000;}
		if(_level == 46) { _exp = 59000;}
		if(_level == 47) { _exp = 65000;}
		if(_level == 48) { _exp = 70000;}
		if(_level == 49) { _exp = 76000;}
		if(_level == 50) { _exp = 103000;}
		if(_level == 51) { _exp = 116000;}
		if(_level == 52) { _exp = 129000;}
		if(_level == 53) { _exp = 143000;}
		if(_level == 54) { _exp = 158000;}
		if(_level == 55) { _exp = 179000;}
		if(_level == 56) { _exp = 197000;}
		if(_level == 57) { _exp = 216000;}
		if(_level == 58) { _exp = 235000;}
		if(_level == 59) { _exp = 256000;}
		if(_level == 60) { _exp = 340000;}
		if(_level == 61) { _exp = 370000;}
		if(_level == 62) { _exp = 410000;}
		if(_level == 63) { _exp = 450000;}
		if(_level == 64) { _exp = 490000;}
		if(_level == 65) { _exp = 540000;}
		if(_level == 66) { _exp = 590000;}
		if(_level == 67) { _exp = 640000;}
		if(_level == 68) { _exp = 690000;}
		if(_level == 69) { _exp = 750000;}
		if(_level == 70) { _exp = 930000;}
		if(_level == 71) { _exp = 1480000;}
		if(_level == 72) { _exp = 1600000;}
		if(_level == 73) { _exp = 1720000;}
		if(_level == 74) { _exp = 1850000;}
		if(_level == 75) { _exp = 1990000;}
		if(_level == 76) { _exp = 2240000;}
		if(_level == 77) { _exp = 2390000;}
		if(_level == 78) { _exp = 2550000;}
		if(_level == 79) { _exp = 2720000;}
		if(_level == 80) { _exp = 3210000;}
		if(_level == 81) { _exp = 3681024;}
		if(_level == 82) { _exp = 4022472;}
		if(_level == 83) { _exp = 4377024;}
		if(_level == 84) { _exp = 4744680;}
		if(_level == 85) { _exp = 5125440;}
		if(_level == 86) { _exp = 5767272;}
		if(_level == 87) { _exp = 6204000;}
		if(_level == 88) { _exp = 6655464;}
		if(_level == 89) { _exp = 7121664;}
		if(_level == 90) { _exp = 7602600;}
		if(_level == 91) { _exp = 9738720;}
		if(_level == 92) { _exp = 11649960;}
		if(_level == 93) { _exp = 13643520;}
		if(_level == 94) { _exp = 18339300;}
		if(_level == 95) { _exp = 23836800;}
		if(_level == 96) { _exp = 35658000;}
		if(_level == 97) { _exp = 48687000;}
		if(_level == 98) { _exp = 58135000;}
		if(_level == 99) { _exp = 99999999;}
		return (_exp);
	}
	/// <summary>
	/// Level ceiling per rarity, from 20 for common up to 99 for epic and legend; a rarity with no
	/// case keeps the starting 99.
	/// </summary>
	public static int MaxLvL(MobRarity _rarity)
	{
		int _level = 99;
		switch(_rarity)
		{
		case MobRarity.common: _level = 20; break;
		case MobRarity.uncommon: _level = 40; break;
		case MobRarity.rare: _level = 60; break;
		case MobRarity.ultrarare: _level = 80; break;
		case MobRarity.epic: _level = 99; break;
		case MobRarity.legend: _level = 99; break;
		}
		return (_level);
	}
	/// <summary>
	/// Prices the experience still needed for the next level as one unit of item 1450 per full 100
	/// points, with integer division dropping the rest and a floor of 10 units. Example: 4500 exp
	/// is level 29, level 30 starts at 7000, and the gap of 2500 costs 25.
	/// </summary>
	public static ItemPack UpgradePearlCost(int _cur_exp, MobRarity _rarity)
	{
		ItemPack _costPack = new ItemPack();
		_costPack.itemID = 1450;
		int _curLevel = CCMath.CurrentLevel(_cur_exp, _rarity);
		// When the level is held at the rarity cap, or is 99, the target can be at or below the
		// current experience. A common mob at 5000 exp is level 20, level 21 starts at 1620, the
		// gap is -3380 and the count is -33. Level 99 asks for MinExpinLevel(100), which is 0.
		int _targetExp = MinExpinLevel(_curLevel+1);
		int _exp = _targetExp - _cur_exp;
		int _count = _exp/100;
		// Small and negative gaps all end at this floor: an uncommon mob at 3000 exp is level 26,
		// level 27 starts at 3500, and the gap of 500 gives 5 units, raised to 10.
		if(_count < 10)
		{ _count = 10;}
		_costPack.count = _count;
		return (_costPack);
	}
	/// <summary>
	/// Returns one unit of an element-specific item; an element with no case leaves the item ID at
	/// -1 while the count is still 1.
	/// </summary>
	public static ItemPack UpgradeOrblCost(MobElement _element)
	{
		ItemPack _costPack = new ItemPack();
		_costPack.itemID = -1;
		switch(_element)
		{
		case MobElement.thunder: _costPack.itemID = 1483; break;
		case MobElement.earth: _costPack.itemID = 1484; break;
		case MobElement.fire: _costPack.itemID = 1482; break;
		case MobElement.water: _costPack.itemID = 1480; break;
		case MobElement.life: _costPack.itemID = 1481; break;
		case MobElement.neutral: _costPack.itemID = 1456; break;
		case MobElement.dark: _costPack.itemID = 1485; break;
		case MobElement.candy: _costPack.itemID = 1782; break;
		}
		_costPack.count = 1;
		return (_costPack);
	}
	/// <summary>
	/// Builds a two-entry list that always holds the element's orb pack first and the rarity's
	/// pearl pack second.
	/// </summary>
	public static List<ItemPack> EvolutionCost(MobRarity _rarity, MobElement _element)
	{
		List<ItemPack> _costPacks = new List<ItemPack>();
		// These starting values are what a legend mob, or any rarity without a case, ends up with:
		// one unit of the element's orb and one unit of item 1450.
		int _orbID = 1456;
		int _orbCost = 1;
		int _pearlID =  1450;
		int _pearlCount = 1;
		// An element with no case keeps orb item 1456, the same ID that neutral sets.
		switch(_element)
		{
		case MobElement.thunder:
			_orbID = 1451; break;
		case MobElement.earth:
			_orbID = 1452; break;
		case MobElement.fire:
			_orbID = 1453; break;
		case MobElement.water:
			_orbID = 1454; break;
		case MobElement.life:
			_orbID = 1455; break;
		case MobElement.dark:
			_orbID = 1457; break;
		case MobElement.neutral:
			_orbID = 1456; break;
		case MobElement.candy:
			_orbID = 1804; break;
		}
		// Common and uncommon pay in large counts of item 1450. Rare, ultrarare and epic each
		// switch to 3 units of a different item per tier, while the orb count rises to 10, 25 and
		// 50.
		switch(_rarity)
		{
		case MobRarity.common: 
			_orbCost = 1;
			_pearlCount = 150;
			_pearlID = 1450;
			break;
		case MobRarity.uncommon:
			_orbCost = 5;
			_pearlCount = 500;
			_pearlID = 1450;
			break;
		case MobRarity.rare:
			_orbCost = 10;
			_pearlCount = 3;
			_pearlID = 1490;
			break;
		case MobRarity.ultrarare:
			_orbCost = 25;
			_pearlCount = 3;
			_pearlID = 1491;
			break;
		case MobRarity.epic:
			_orbCost = 50;
			_pearlCount = 3;
			_pearlID = 1492;
			break;
		case MobRarity.legend: break;
		}
		ItemPack _orbPack = new ItemPack();
		ItemPack _pearlPack = new ItemPack();
		_orbPack.itemID = _orbID;
		_orbPack.count = _orbCost;
		_pearlPack.itemID = _pearlID;
		_pearlPack.count = _pearlCount;
		_costPacks.Add(_orbPack);
		_costPacks.Add(_pearlPack);
		return (_costPacks);
	}
	/// <summary>
	/// Looks up a fixed experience value for a level. Levels 1 to 52 each have an entry, every
	/// level from 53 up gives 7000, and level 0 or below falls through to the starting 1. Example:
	/// level 10 gives 102.
	/// </summary>
	public static int ExpPerMob(int _level)
	{
		int _exp = 1;
		if(_level == 1) { _exp = 3;}
		if(_level == 2) { _exp = 4;}
		if(_level == 3) { _exp = 6;}
		if(_level == 4) { _exp = 10;}
		if(_level == 5) { _exp = 14;}
		if(_level == 6) { _exp = 30;}
		if(_level == 7) { _exp = 46;}
		if(_level == 8) { _exp = 60;}
		if(_level == 9) { _exp = 80;}
		if(_level == 10) { _exp = 102;}
		if(_level == 11) { _exp = 107;}
		if(_level == 12) { _exp = 129;}
		if(_level == 13) { _exp = 164;}
		if(_level == 14) { _exp = 195;}
		if(_level == 15) { _exp = 234;}
		if(_level == 16) { _exp = 208;}
		if(_level == 17) { _exp = 243;}
		if(_level == 18) { _exp = 280;}
		if(_level == 19) { _exp = 315;}
		if(_level == 20) { _exp = 355;}
		if(_level == 21) { _exp = 360;}
		if(_level == 22) { _exp = 372;}
		if(_level == 23) { _exp = 400;}
		if(_level == 24) { _exp = 450;}
		if(_level == 25) { _exp = 500;}
		if(_level == 26) { _exp = 500;}
		if(_level == 27) { _exp = 500;}
		if(_level == 28) { _exp = 572;}
		if(_level == 29) { _exp = 643;}
		if(_level == 30) { _exp = 1000;}
		if(_level == 31) { _exp = 1000;}
		if(_level == 32) { _exp = 1000;}
		if(_level == 33) { _exp = 1050;}
		if(_level == 34) { _exp = 1150;}
		if(_level == 35) { _exp = 1400;}
		if(_level == 36) { _exp = 1550;}
		if(_level == 37) { _exp = 1750;}
		if(_level == 38) { _exp = 1950;}
		if(_level == 39) { _exp = 2200;}
		if(_level == 40) { _exp = 2215;}
		if(_level == 41) { _exp = 2334;}
		if(_level == 42) { _exp = 2600;}
		if(_level == 43) { _exp = 2867;}
		if(_level == 44) { _exp = 3134;}
		if(_level == 45) { _exp = 3600;}
		if(_level == 46) { _exp = 3934;}
		if(_level == 47) { _exp = 4334;}
		if(_level == 48) { _exp = 4667;}
		if(_level == 49) { _exp = 5067;}
		if(_level == 50) { _exp = 5723;}
		if(_level == 51) { _exp = 5800;}
		if(_level == 52) { _exp = 6450;}
		if(_level >= 53) { _exp = 7000;}
		return (_exp);
	}
	/// <summary>
	/// Converts an element to the gem of the same name; neutral has no case, so it and any unlisted
	/// element map to GemType.none.
	/// </summary>
	public static GemType ElementSwitcher(MobElement _element)
	{
		GemType _gem = GemType.none;
		switch(_element)
		{
		case MobElement.fire: _gem = GemType.fire; break;
		case MobElement.water: _gem = GemType.water; break;
		case MobElement.thunder: _gem = GemType.thunder; break;
		case MobElement.life: _gem = GemType.life; break;
		case MobElement.earth: _gem = GemType.earth; break;
		case MobElement.dark: _gem = GemType.dark; break;
		case MobElement.candy: _gem = GemType.candy; break;
		}
		return (_gem);
	}
	/// <summary>
	/// Builds a new list holding each element once, in the order it first appears, by scanning the
	/// result list for every input item, so the work grows with the square of the length. Example:
	/// fire, water, fire, dark becomes fire, water, dark. An empty input gives an empty list, and a
	/// null input throws as soon as foreach starts.
	/// </summary>
	public static List<MobElement> ElementDistinct(List<MobElement> _elements)
	{
		List<MobElement> _newList = new List<MobElement>();
		foreach(MobElement _element in _elements)
		{
			bool _dublicate = false;
			// The scan does not stop at the first match; the flag only needs to be set once for
			// the item to be skipped.
			foreach(MobElement _newElement in _newList)//search for unique
			{
				if(_element == _newElement)
				{
					_dublicate = true;
				}
			}
			if(!_dublicate)//add unique element
			{
				_newList.Add(_element);
			}
		}
		return (_newList);
	}
	/// <summary>
	/// Same first-seen-order de-duplication as ElementDistinct, applied to gem types, e.g. none,
	/// fire, none gives none, fire.
	/// </summary>
	public static List<GemType> GemDistinct(List<GemType> _elements)
	{
		List<GemType> _newList = new List<GemType>();
		foreach(GemType _element in _elements)
		{
			bool _dublicate = false;
			foreach(GemType _newElement in _newList)//search for unique
			{
				if(_element == _newElement)
				{
					_dublicate = true;
				}
			}
			if(!_dublicate)//add unique element
			{
				_newList.Add(_element);
			}
		}
		return (_newList);
	}
		
}
