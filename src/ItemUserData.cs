using System.Collections.Generic;

public class ItemUserData
{
	public Dictionary<int, ItemData> ItemDataMap = new Dictionary<int, ItemData>();

	public int Money;
}
