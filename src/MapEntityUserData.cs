/*
 * Saved map entity state: entities by string ID, follower and assistant ID lists, destruction
 * flags and one hostage ID.
 */
using System.Collections.Generic;

public class MapEntityUserData
{
	public Dictionary<string, MapEntityData> EntityMap = new Dictionary<string, MapEntityData>();

	public List<string> FollowerList = new List<string>();

	public List<string> AssistantList = new List<string>();

	public Dictionary<string, bool> DestructionMap = new Dictionary<string, bool>();

	public string HostageID;
}
