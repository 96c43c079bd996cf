using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The creatures held, each under an id of its own.
/// </summary>
public class MobItemManager : MonoBehaviour
{
	public static MobItemManager Instance;
	public List<MobItem> items = new List<MobItem>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// One more than the highest id listed, so no listed item has it.
	/// </summary>
	public int GetID()
	{
		int id = 0;
		foreach (MobItem item in items)
		{
			if (item.article_id >= id)
			{
				id = item.article_id + 1;
			}
		}
		return id;
	}
}
