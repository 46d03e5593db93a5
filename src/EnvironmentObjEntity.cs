/// <summary>
/// A thing standing on the map.
/// </summary>
public class EnvironmentObjEntity : MapEntityData
{
	public EnvironmentObjData EnvironmentObj = new EnvironmentObjData();

	protected override object GetTargetObject()
	{
		return EnvironmentObj;
	}
}
