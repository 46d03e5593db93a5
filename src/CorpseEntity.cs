/// <summary>
/// A corpse on the map.
/// </summary>
public class CorpseEntity : MapEntityData
{
	public CorpseData Corpse = new CorpseData();

	protected override object GetTargetObject()
	{
		return Corpse;
	}
}
