/// <summary>
/// When a terrain effect on a cell fires for an entity; keys of TerrainEffectTemplate.TriggerMap.
/// </summary>
public enum TerrainEffectEvent
{
	Enter,
	Leave,
	TurnStart,
	TurnEnd,
}
