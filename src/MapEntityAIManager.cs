/// <summary>
/// What the map entities' AI has pending: flags that a social event has happened.
/// </summary>
public class MapEntityAIManager : Singleton<MapEntityAIManager>
{
	public AIFlag mAIFlag;
}
