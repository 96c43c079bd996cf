using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every creature and skill of the game.
/// </summary>
public class MobsLibrary : MonoBehaviour
{
	public static MobsLibrary Instance;
	public List<Mob> mobs = new List<Mob>();
	public List<MobSkill> skills = new List<MobSkill>();

	void Awake()
	{
		Instance = this;
	}

	public Mob FindItem(int _id)
	{
		foreach (Mob mob in mobs)
		{
			if (mob.article_id == _id)
			{
				return mob;
			}
		}
		return null;
	}

	public MobSkill FindSkill(int _id)
	{
		foreach (MobSkill skill in skills)
		{
			if (skill.id == _id)
			{
				return skill;
			}
		}
		return null;
	}
}
