/*
 * Game data that maps integer IDs to general interactions; the map starts empty.
 */
using System.Collections.Generic;

public class MapInteractionGameData : BaseGameData
{
	public Dictionary<int, GeneralInteraction> GeneralInteractionMap = new Dictionary<int, GeneralInteraction>();
}
