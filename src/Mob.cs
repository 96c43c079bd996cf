/*
 * Static definition of a mob species: its base stats, elements, rarity and skill. The per-level
 * stat steps are fixed at a tenth of each base stat, and CCMath uses them for growth. Pet-type
 * mobs take their display name and icon from PlayerPrefs instead of the arguments.
 */
using UnityEngine;
using System;

[Serializable]
public class Mob
{
	public string _name;
	public string name;//name
	public MobRarity rarity;//common...legend
	public int skillID;//skill id
	public MobSkill skill;
	public float baseHP;//base HP
	public float baseAtk;//base Atk
	public float baseDef;//base Def
	public MobElement element;//type of element
	public MobElement sub_element;
	public float hp_lvl;//per level to add HP
	public float atk_lvl;//per level to add Atk
	public float def_lvl;//per level to add Def
	public string iconName;
	
	public int article_id = -1;//уникальный номер моба
	public int sort_id = -1;//индекс моба отсортированный
	public MobType type= MobType.mob;//тип моба
	public int mobObjID = -1;//индекс префаба на сцене

	public Mob(int _id)
	{
		article_id = _id;
		// Only the id is set; sort_id stays -1 and type keeps MobType.mob, so id 7 gets the label
		// mob_-1_mob_7.
		_name = "mob_" + sort_id.ToString() + "_" + type.ToString() + "_" + article_id.ToString();
	}
	public Mob(int _id, int _sort_id, MobType _type, MobRarity _rarity, int _mobObjID, string _mobname, string _iconName, float _baseHP, float _baseAtk, float _baseDef, MobElement _element, MobElement _sub_element, int _skillID)
	{
		article_id = _id;
		sort_id = _sort_id;
		type = _type;
		rarity = _rarity;
		name = _mobname;
		mobObjID = _mobObjID;
		iconName = _iconName;
		baseHP = _baseHP;
		baseAtk = _baseAtk;
		baseDef = _baseDef;
		element = _element;
		sub_element = _sub_element;
		skillID = _skillID;
		// Without a library instance, skill stays null and only skillID is kept.
		if(MobsLibrary.Instance != null)
		{
			skill = MobsLibrary.Instance.FindSkill(skillID);
		}
		// Each step is 10% of its base: base HP 200 gives 20 per level, so level 11 reaches 200 +
		// 200 = 400.
		hp_lvl = 0.1f * baseHP;
		atk_lvl = 0.1f * baseAtk;
		def_lvl = 0.1f * baseDef;
		if(type == MobType.pet)
		{
			string _petName = PlayerPrefs.GetString("petName", "Your pet");
			// A stored pet type with no case keeps the icon that was passed in, but the name is
			// replaced either way.
			PetType _petType = (PetType)PlayerPrefs.GetInt("pettype", 2);
			name = _petName;
			switch(_petType)
			{
			case PetType.kitten: iconName = "icon_healt_cat"; break;
			case PetType.fox: iconName = "icon_healt_fox"; break;
			case PetType.husky: iconName = "icon_healt_huskey"; break;
			case PetType.lemur: iconName = "icon_healt_lemur"; break;
			case PetType.piggy: iconName = "icon_healt_piggy"; break;
			case PetType.rabbit: iconName = "icon_healt_rabbit"; break;
			}
		}
		// Built last so the label reflects the final sort_id, type and article_id.
		_name = "mob_" + sort_id.ToString() + "_" + type.ToString() + "_" + article_id.ToString();
	}
}
