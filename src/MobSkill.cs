using System;

[Serializable]
public class MobSkill
{
	public int id;
	public string name;
	public SkillType type;
}
