/// <summary>
/// Goods a point store exchanges: the item, its stock, its price in points or as a formula, the
/// quality range, and for goods made by a trigger the trigger run on exchange and its message.
/// </summary>
public class ExchangeGoods
{
	public bool CreateByTrigger;

	public string ItemInfoID;

	public int Stock;

	public int Point;

	public string PointFormula;

	public int MinQuality;

	public int MaxQuality;

	public string TriggerID;

	public string Msg;
}
