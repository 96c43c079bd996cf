using System;

[Serializable]
public class ItemPack
{
	public int itemID;
	public int count;
}
