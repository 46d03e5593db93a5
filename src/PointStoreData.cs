using System.Collections.Generic;

/// <summary>
/// A point store's goods in a save.
/// </summary>
public class PointStoreData
{
	public List<ExchangeGoods> GoodsList = new List<ExchangeGoods>();

	public void AddExchangeGoods(ExchangeGoods goods)
	{
		GoodsList.Add(goods);
	}
}
