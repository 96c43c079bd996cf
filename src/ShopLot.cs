using System;

[Serializable]
public class ShopLot
{
	public int lotID;
	public string lotName;
	public string iconName;
	public LotType lotType;
	public LotSubType lotSubType;
	public int lotprice;
	public int lotdiscount;
	public LotCurrency currency;
}
