/*
 * Holds one owned creature: its inventory id, a link to a mob definition, its level, and max stats
 * derived from that mob.
 */
using System;

[Serializable]
public class Creature_Class
{

	public string _name;
	public string name; //nickname
	public int level;
	public float maxHP;
	public float maxAtk;
	public float maxDef;
	public MobElement element;
	public SkillType skill;
	public int id = -1;//Id of creature in inventory
	public int mobID = -1;//Id of mob

	public Creature_Class(int _id)
	{
		id =_id;
		// mobID is still -1 here, so id 5 is labelled sold_5_-1, and the stats stay 0.
		_name = "sold_" + id.ToString() + "_" + mobID.ToString();
	}
	public Creature_Class(int _id, int _mobID)
	{
		id =_id;
		mobID = _mobID;
		// level is still 0 here, so each stat comes out as base minus one step (base 100, step 10
		// gives 90).
		Primary_Stats_Ini();
		_name = "sold_" + id.ToString() + "_" + mobID.ToString();
	}
	public void Primary_Stats_Ini()
	{
		// Leaves the stats unchanged when there is no library instance or mobID is not found.
		if(MobsLibrary.Instance != null)
		{
			Mob _mob = MobsLibrary.Instance.FindItem(mobID);
			if(_mob != null)
			{
				maxHP = CCMath.MaxHP(level, _mob.baseHP, _mob.hp_lvl);
				maxAtk = CCMath.Atk(level, _mob.baseAtk, _mob.atk_lvl);
				maxDef = CCMath.Def(level, _mob.baseDef, _mob.def_lvl);
			}
		}
	}
}
