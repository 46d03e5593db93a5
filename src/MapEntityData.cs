using System.Collections.Generic;
using LitJson;

/// <summary>
/// An entity standing on a map: its kind (InfoID), what it stands for (TargetID), where it is and
/// where it belongs. It is read as the subclass its Type names.
/// </summary>
public class MapEntityData
{
	public string ID;

	public string InfoID;

	public int TargetID;

	public MapEntityType Type;

	public EntityState State;

	public string LocationID;

	public string RegionID;

	public string OriginMapID;

	public string OriginRegionID;

	public Dictionary<EntityTempValue, int> TempValueMap = new Dictionary<EntityTempValue, int>();

	public static MapEntityData Convert(IJsonWrapper input)
	{
		var type = input.TryGetData("Type", out var node) ? (MapEntityType)node.GetInt() : MapEntityType.Character;
		return (MapEntityData)JsonHooks.ToObject(type == MapEntityType.Corpse ? typeof(CorpseEntity) : typeof(CharacterEntity), input);
	}

	public MapEntityType GetEntityType()
	{
		return Type;
	}

	public T GetTarget<T>() where T : class
	{
		return GetTargetObject() as T;
	}

	protected virtual object GetTargetObject()
	{
		return null;
	}

	public void SetTemporaryValue(EntityTempValue key, int value)
	{
		TempValueMap[key] = value;
	}

	public void RemoveTemporaryValue(EntityTempValue key)
	{
		TempValueMap.Remove(key);
	}

	public bool TryGetTemporaryValue(EntityTempValue key, out int value)
	{
		return TempValueMap.TryGetValue(key, out value);
	}

	public void SetOriginLocation(string mapID, string regionID)
	{
		OriginMapID = mapID;
		OriginRegionID = regionID;
	}

	/// <summary>
	/// The entity dies: it leaves its map and the game. With preMsg the death is written to the log first.
	/// </summary>
	public void Die(bool preMsg = true)
	{
		if (preMsg)
			SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal, Singleton<LocalizationManager>.Instance.FormatTextID("EntityDied", ID));
		SingletonMonoBehaviour<MapEntityModel>.Instance.RemoveEntity(ID);
	}

	/// <summary>
	/// The mod the entity belongs to (0: the base game).
	/// </summary>
	public ulong ModID;

	[NonSerializedProperty]
	public string OriginLocationID
	{
		get => OriginMapID;
		set => OriginMapID = value;
	}

	/// <summary>
	/// The name of its kind, or its InfoID when that kind is missing.
	/// </summary>
	public string GetEditorName()
	{
		var info = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(InfoID);
		return info == null ? InfoID : info.Name;
	}
}
