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

	/// <summary>
	/// The MapEntityType as an int.
	/// </summary>
	public int Type;

	/// <summary>
	/// A description of its own that replaces its kind's, or null.
	/// </summary>
	public string Desc;

	public EntityState State;

	public string LocationID;

	public string RegionID;

	public string OriginMapID;

	public string OriginRegionID;

	public Dictionary<EntityTempValue, int> TempValueMap = new Dictionary<EntityTempValue, int>();

	public static MapEntityData Convert(IJsonWrapper input)
	{
		var type = input.TryGetData("Type", out var node) ? (MapEntityType)node.GetInt() : MapEntityType.Character;
		return (MapEntityData)JsonHooks.ToObject(Create(type).GetType(), input);
	}

	/// <summary>
	/// A new entity of the class that stands for the type.
	/// </summary>
	public static MapEntityData Create(MapEntityType type)
	{
		MapEntityData data = type == MapEntityType.Corpse ? new CorpseEntity() : type == MapEntityType.EnvironmentObj ? new EnvironmentObjEntity() : new CharacterEntity();
		data.Type = (int)type;
		return data;
	}

	public MapEntityType GetEntityType()
	{
		return (MapEntityType)Type;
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

	/// <summary>
	/// A character's name, or the name of the entity's kind.
	/// </summary>
	public string GetName()
	{
		var chr = GetTarget<Character>();
		return chr != null ? chr.GetName() : Singleton<LocalizationManager>.Instance.GetText(SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(InfoID)?.Name);
	}

	/// <summary>
	/// The name with a character's title before it.
	/// </summary>
	public string GetFullName()
	{
		var title = GetTarget<Character>()?.CustomTitle;
		return string.IsNullOrEmpty(title) ? GetName() : title + " " + GetName();
	}

	/// <summary>
	/// Its description, or its kind's, with the tags for it and the leader filled.
	/// </summary>
	public string GetDesc()
	{
		var desc = Desc ?? Singleton<LocalizationManager>.Instance.GetText(SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(InfoID)?.Desc) ?? string.Empty;
		return Custom.Util.MatchAndFormatCommonText(desc, GetTarget<Character>(), SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader()).ReplaceParam(FormatParamType.ENTITY.ToString(), GetName());
	}

	/// <summary>
	/// The general interactions its kind offers.
	/// </summary>
	public void GetGeneralInteractions(List<GeneralInteraction> list)
	{
		var info = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(InfoID);
		if (info?.GeneralInteractionList == null)
			return;
		foreach (int id in info.GeneralInteractionList)
		{
			var interaction = SingletonMonoBehaviour<MapInteractionModel>.Instance.GetGeneralInteraction(id);
			if (interaction != null)
				list.Add(interaction);
		}
	}

	/// <summary>
	/// The special interactions its kind offers whose show trigger passes for it.
	/// </summary>
	public void GetSpecialInteractions(List<string> list)
	{
		var info = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(InfoID);
		if (info?.SpecialInteractionList == null)
			return;
		foreach (var id in info.SpecialInteractionList)
			if (SingletonMonoBehaviour<MapInteractionModel>.Instance.GetSpecialInteraction(id)?.IsShown(this) == true)
				list.Add(id);
	}
}
