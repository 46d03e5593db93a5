using TMPro;

/// <summary>
/// The region the player stands in, open while playing: its name, a UIRegionItem button for each
/// direction with a passable exit (a click goes through it, hovering previews it), and a button
/// for each entity in the region (a click deals with it). A click on an explored cell of the small
/// map moves the player there.
/// </summary>
public class PanelRegion : PanelBase
{
	/// <summary>
	/// The direction buttons' labels, by MapGameData.DirectionArray index.
	/// </summary>
	private static readonly string[] DirectionTexts = { "↖", "↑", "↗", "←", "→", "↙", "↓", "↘" };

	public TextMeshProUGUI NameText;

	public ItemList DirectionList;

	public ItemList EntityList;

	public override void Init(params object[] args)
	{
		DirectionList.m_template.gameObject.AddComponent<UIRegionItem>();
		EventDispatcher.AddListener<SmallMapUIItem>("SmallMap.OnRegionClicked", OnRegionClicked);
	}

	public override void Show(params object[] args)
	{
		var mapModel = SingletonMonoBehaviour<MapModel>.Instance;
		var region = mapModel.GetCurRegionInfo();
		DirectionList.Init();
		EntityList.Init();
		// The game opens it just before the player enters the first map.
		if (region == null)
			return;
		NameText.text = region.GetName();

		for (int direction = 0; direction < DirectionTexts.Length; direction++)
		{
			var exitInfo = region.GetPassableExitInfo(direction, null);
			if (exitInfo == null)
				continue;
			var item = mContainer[DirectionList.InstantiateItem()];
			item["Text"].TextMeshProUGUI.text = DirectionTexts[direction];
			var regionItem = item.GetComponent<UIRegionItem>();
			regionItem.Direction = direction;
			regionItem.mOnPointerClick = (go, eventData) => mapModel.MoveTo(exitInfo.LocationID, exitInfo.RegionID);
		}

		mapModel.TryGetMapData(mapModel.mUserData.CurMapID, out var mapData);
		foreach (var entityID in mapData.RegionDataDict[region.ID].EntityIDList)
		{
			var entity = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityData(entityID);
			var item = mContainer[EntityList.InstantiateItem()];
			item["Name"].TextMeshProUGUI.text = entity.GetFullName();
			item.SetButtonOnClick(() => mapModel.InteractWith(entity));
		}
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	public override void UnInit()
	{
		EventDispatcher.RemoveListener<SmallMapUIItem>("SmallMap.OnRegionClicked", OnRegionClicked);
	}

	/// <summary>
	/// It stays up while playing.
	/// </summary>
	public override void OnCancel()
	{
	}

	private void OnRegionClicked(SmallMapUIItem item)
	{
		var mapModel = SingletonMonoBehaviour<MapModel>.Instance;
		if (mapModel.IsRegionExplored(item.MapID, item.RegionID))
			mapModel.MoveTo(item.MapID, item.RegionID);
	}
}
