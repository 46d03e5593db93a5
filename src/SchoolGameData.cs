using System.Collections.Generic;

public class SchoolGameData : BaseGameData
{
	public Dictionary<int, List<SchoolEvent>> SchoolEvents = new Dictionary<int, List<SchoolEvent>>();
}
