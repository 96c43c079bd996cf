/*
 * A stack of one mob kind with its level, experience and count; the bool constructor registers the
 * stack in MobItemManager's shared list under a fresh id.
 */
using System;

[Serializable]
public class MobItem
{
	public string _name;
	public int level;//текущий уровень существа
	public int exp;
	public int count;
	
	public int article_id = -1;//идентификатор для выбора из глобального списка
	public int mobID = -1;
	
	/// <summary>
	/// Creates an unregistered item that keeps article_id -1.
	/// </summary>
	public MobItem()
	{
	}
	public MobItem(bool _dummy)
	{
		article_id = MobItemManager.Instance.GetID();
		MobItemManager.Instance.items.Add(this);
		Rename();
	}
	public void RemoveGlobalList()
	{
		MobItemManager.Instance.items.Remove(this);
	}
	/// <summary>
	/// AddMob and level changes do not update _name; call this afterwards to refresh it.
	/// </summary>
	public void Rename()
	{
		_name = "mobitem_" + mobID.ToString() + "_" + article_id.ToString() + "_level_" + level.ToString() + "_count_" + count.ToString();
	}
	public void AddMob(int _count)
	{
		count += _count;
	}
}
