using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The small map, open while playing: for the map SetArgs names (the player's map when none), one
/// SmallMapUIItem cell per region at its coordinates, current, explored or not as the player's
/// visits make it, with its marks: the player's position, the quests and random quests where the
/// models place them and, with showExits, a cell of the region each way to another map leads to,
/// carrying the Exit mark. Each cell shows its region's name and its mode as text.
/// </summary>
public class PanelSmallMap : PanelBase
{
	/// <summary>
	/// The distance between neighbouring cells.
	/// </summary>
	private const float CellSize = 100;

	private static string sMapID;

	private static bool sShowExits;

	public TextMeshProUGUI MapNameText;

	public ItemList CellList;

	/// <summary>
	/// What the small map shows when it opens or refreshes next; Show is the only mode, and the
	/// region, where the map would be centred, leaves the text screen alone.
	/// </summary>
	public static void SetArgs(SmallMapMode mode, string mapID, string regionID, bool showExits)
	{
		sMapID = mapID;
		sShowExits = showExits;
	}

	public override void Init(params object[] args)
	{
		CellList.m_template.gameObject.AddComponent<SmallMapUIItem>();
	}

	public override void Show(params object[] args)
	{
		var mapModel = SingletonMonoBehaviour<MapModel>.Instance;
		CellList.Clear(true);
		var mapInfo = mapModel.GetMapInfo(sMapID ?? mapModel.mUserData.CurMapID);
		if (mapInfo == null)
			return;
		MapNameText.text = mapInfo.GetName();
		mapModel.TryGetMapData(mapInfo.ID, out var mapData);
		foreach (var region in mapInfo.RegionDataDict.Values)
		{
			bool current = mapInfo.ID == mapModel.mUserData.CurMapID && region.ID == mapModel.mUserData.CurRegionID;
			var cell = AddCell(mapInfo.ID, region, region.CoordX, region.CoordY, current);
			if (current)
				AddMark(cell, SmallMapMarkType.PlayerPosition);

			var questIds = new List<string>();
			using (ListPool<KeyValuePair<string, int>>.Block(out var quests))
			{
				foreach (var entityID in mapData != null ? mapData.RegionDataDict[region.ID].EntityIDList : region.EntityIDList)
					SingletonMonoBehaviour<QuestModel>.Instance.GetEntityQuestList(entityID, quests);
				foreach (var quest in quests)
					questIds.Add(quest.Key);
			}
			if (questIds.Count > 0)
				AddMark(cell, SmallMapMarkType.Quest).QuestIds = questIds;

			var randomQuestIds = new List<int>();
			foreach (var questData in SingletonMonoBehaviour<RandomQuestModel>.Instance.mQuestDataMap.Values)
				if (questData.LocationID == mapInfo.ID && questData.RegionID == region.ID)
					randomQuestIds.Add(questData.ID);
			if (randomQuestIds.Count > 0)
				AddMark(cell, SmallMapMarkType.RandomQuest).RandomQuestIds = randomQuestIds;

			if (!sShowExits)
				continue;
			foreach (var exitInfo in region.ExitInfoList)
			{
				if (exitInfo.LocationID == mapInfo.ID || region.GetPassableExitInfo(exitInfo.Direction, null) != exitInfo)
					continue;
				var direction = mapModel.mGameData.DirectionArray[exitInfo.Direction];
				var target = mapModel.GetRegionInfo(exitInfo.LocationID, exitInfo.RegionID);
				AddMark(AddCell(exitInfo.LocationID, target, region.CoordX + direction.x, region.CoordY + direction.y, false), SmallMapMarkType.Exit);
			}
		}
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	/// <summary>
	/// It stays up while playing.
	/// </summary>
	public override void OnCancel()
	{
	}

	private SmallMapUIItem AddCell(string mapID, RegionInfo region, int x, int y, bool current)
	{
		var item = mContainer[CellList.InstantiateItem()];
		item.rectTransform.anchoredPosition = new Vector2(x * CellSize, y * CellSize);
		var cell = item.GetComponent<SmallMapUIItem>();
		cell.MapID = mapID;
		cell.RegionID = region.ID;
		cell.SetMode(current ? SmallMapUIItemMode.Current : SingletonMonoBehaviour<MapModel>.Instance.IsRegionExplored(mapID, region.ID) ? SmallMapUIItemMode.Explored : SmallMapUIItemMode.UnExplored);
		item["Name"].TextMeshProUGUI.text = region.GetName();
		item["Mode"].TextMeshProUGUI.text = cell.Mode.ToString();
		return cell;
	}

	private static SmallMapMark AddMark(SmallMapUIItem cell, SmallMapMarkType type)
	{
		var mark = new GameObject(type.ToString()).AddComponent<SmallMapMark>();
		mark.Type = type;
		cell.AddMapMark(mark);
		return mark;
	}
}
