/*
 * Checks the mini-map's region cells, the marks they hold, and the region direction buttons.
 * SmallMapUIItem and SmallMapMark objects are built directly and driven with pointer events, and
 * tooltips are read from the newest open panel. The last three tests run scripted input through
 * HostTests.RunHost and match the panel dumps it prints. Game state carries over from one RunHost
 * call to the next within a test, so a second script can continue from where the first left the
 * player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The mini-map's region cells and marks, and the region buttons, driven as the map code drives them.
/// </summary>
public class SmallMapTests : System.IDisposable
{
	/// <summary>
	/// Dispose runs right after NewGame and destroys the UIManager object NewGame left, so each
	/// test begins without its open panels. RegionButtonClicksAndPreviewsExploredNeighbours depends
	/// on this when it asserts that OpenPanels is empty.
	/// </summary>
	public SmallMapTests() { TestGame.NewGame(); Dispose(); }

	public void Dispose() { Object.Destroy(UIManager.Instance.gameObject); }

	/// <summary>
	/// Builds a bare cell for the given map, always in region "street".
	/// </summary>
	static SmallMapUIItem Cell(string mapID)
	{
		var cell = new GameObject("cell").AddComponent<SmallMapUIItem>();
		cell.MapID = mapID;
		cell.RegionID = "street";
		return cell;
	}

	static SmallMapMark Mark(SmallMapMarkType type) { var mark = new GameObject(type.ToString()).AddComponent<SmallMapMark>(); mark.Type = type; return mark; }

	/// <summary>
	/// Hover sends a pointer enter and returns the Text of the newest open panel, which is the
	/// tooltip the enter just opened.
	/// </summary>
	static string Hover(ToolTip tip)
	{
		tip.OnPointerEnter(new PointerEventData());
		var panel = UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
		return panel.mContainer["Text"].TextMeshProUGUI.text;
	}

	[Fact]
	public void CellKeepsMarksSortedPlacedAndSendsLeftClicks()
	{
		var cell = Cell("town");
		// This Quest mark is made but never added, so it must not show up in the cell's list.
		Mark(SmallMapMarkType.Quest);
		var exit = Mark(SmallMapMarkType.Exit);
		var player = Mark(SmallMapMarkType.PlayerPosition);
		var house = Mark(SmallMapMarkType.House);
		cell.AddMapMark(exit);
		cell.AddMapMark(player);
		cell.AddMapMark(house);
		// Marks are kept in type order, not the order they were added.
		Assert.Equal(new[] { player, house, exit }, cell.MapMarks);
		// Marks are placed right to left in steps of 24 with the last at 0, so three marks sit at
		// -48, -24 and 0.
		Assert.Equal(new[] { -48f, -24f, 0f }, cell.MapMarks.ConvertAll(m => ((RectTransform)m.transform).anchoredPosition.x));
		Assert.Same(cell.MapMarkRoot, exit.transform.parent);
		// RemoveMapMark returns the removed mark, or null when the cell has no mark of that type,
		// and the marks still held are placed again.
		Assert.Same(house, cell.RemoveMapMark(SmallMapMarkType.House));
		Assert.Null(cell.RemoveMapMark(SmallMapMarkType.Bounty));
		// With house gone, two marks remain: player moves to -24 and exit stays at 0.
		Assert.Equal(-24f, ((RectTransform)player.transform).anchoredPosition.x);
		// UnExplored mode turns off the cell's ColorTransition.
		cell.SetMode(SmallMapUIItemMode.UnExplored);
		Assert.False(cell.GetComponentInChildren<ColorTransition>().interactable);
		var clicked = new List<SmallMapUIItem>();
		System.Action<SmallMapUIItem> onClick = clicked.Add;
		EventDispatcher.AddListener("SmallMap.OnRegionClicked", onClick);
		// Of the right click on the cell and the left click on its player mark, exactly one region
		// event reaches the listener, and it carries the cell.
		cell.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
		player.OnPointerClick(new PointerEventData());
		EventDispatcher.RemoveListener("SmallMap.OnRegionClicked", onClick);
		Assert.Equal(new[] { cell }, clicked);
	}

	[Fact]
	public void MarkToolTipsSayWhatEachMarkIs()
	{
		var cell = Cell("town");
		var marks = new Dictionary<SmallMapMarkType, SmallMapMark>();
		// One mark of every type is put on one cell so that each kind of tooltip can be read.
		foreach (SmallMapMarkType type in System.Enum.GetValues(typeof(SmallMapMarkType)))
			cell.AddMapMark(marks[type] = Mark(type));
		CharacterModel.Instance.mUserData.LeaderChrID = 105;
		// House 7 is expected to have an owner and house 8 none, which changes the tooltip text.
		marks[SmallMapMarkType.House].HouseId = 7;
		marks[SmallMapMarkType.Bounty].BountyDatas = new List<BountyData> { new BountyData { TargetName = "山贼甲", LastSeen = "客栈", Reward = 50 } };
		RandomQuestModel.Instance.mQuestDataMap[1] = new RandomQuestData { ID = 1, InfoID = "lostcat", TargetChrID = 103, LocationID = "town", RegionID = "inn" };
		marks[SmallMapMarkType.RandomQuest].RandomQuestIds = new List<int> { 1 };
		QuestModel.Instance.SetQuestStage("newgame0", 0);
		marks[SmallMapMarkType.Quest].QuestIds = new List<string> { "newgame0" };
		Assert.Equal("你在这里", Hover(marks[SmallMapMarkType.PlayerPosition]));
		Assert.Equal("房产（主人：掌柜）", Hover(marks[SmallMapMarkType.House]));
		marks[SmallMapMarkType.House].HouseId = 8;
		Assert.Equal("房产（主人：无）", Hover(marks[SmallMapMarkType.House]));
		// Bounty, random-quest and quest tooltips share one layout: a cyan title line, a detail
		// line, then a blank line for each entry.
		Assert.Equal("<color=#00ffff>悬红：山贼甲</color>\n最后出现在客栈，赏金50两\n\n", Hover(marks[SmallMapMarkType.Bounty]));
		Assert.Equal("<color=#00ffff>寻找掌柜的猫</color>\n猫在客栈走失了\n\n", Hover(marks[SmallMapMarkType.RandomQuest]));
		Assert.Equal("<color=#00ffff>开宗立派</color>\n到小镇客栈拜会和尚\n\n", Hover(marks[SmallMapMarkType.Quest]));
		Assert.Equal("通往小镇", Hover(marks[SmallMapMarkType.Exit]));
		// With the SmallMap panel open, clicking an Exit mark switches the panel to the map the
		// exit leads to.
		var smallMap = UIManager.Instance.OpenUnique(PanelEnum.SmallMap);
		marks[SmallMapMarkType.Exit].OnPointerClick(new PointerEventData());
		Assert.Equal("小镇", smallMap.mContainer["MapNameText"].TextMeshProUGUI.text);
	}

	[Fact]
	public void RegionButtonClicksAndPreviewsExploredNeighbours()
	{
		// The player is moved to editmap/gate so that the current region has exits to read.
		MapModel.Instance.MoveTo("editmap", "gate");
		var region = MapModel.Instance.GetCurRegionInfo();
		var button = new GameObject("dir").AddComponent<UIRegionItem>();
		GameObject clicked = null;
		// The click callback receives the button's own GameObject.
		button.mOnPointerClick = (go, data) => clicked = go;
		button.OnPointerClick(new PointerEventData());
		Assert.Same(button.gameObject, clicked);
		var exit = region.ExitInfoList[0];
		button.Direction = exit.Direction;
		var target = MapModel.Instance.GetRegionInfo(exit.LocationID, exit.RegionID);
		// The neighbour needs exploring and the player has not been there yet, so hovering opens
		// no preview.
		target.Attributes |= RegionAttributes.NeedExplore;
		button.OnPointerEnter(new PointerEventData());
		Assert.Empty(UIManager.Instance.OpenPanels);
		// Going to the neighbour and back counts it as explored, and hovering then previews
		// "location region".
		MapModel.Instance.MoveTo(exit.LocationID, exit.RegionID);
		MapModel.Instance.MoveTo("editmap", "gate");
		Assert.Equal(exit.LocationID + " " + exit.RegionID, Hover(button));
		button.OnPointerExit(new PointerEventData());
		Assert.Empty(UIManager.Instance.OpenPanels);
		// Direction -1 matches no exit, so hovering opens nothing.
		button.Direction = -1;
		button.OnPointerEnter(new PointerEventData());
		Assert.Empty(UIManager.Instance.OpenPanels);
	}

	/// <summary>
	/// Host script that creates the school, confirms it, and presses Return twice, so the player
	/// starts in the initial map.
	/// </summary>
	const string NewGame = "open CreateSchool\nclick FinishBtn\nclick ConfirmBtn\nclick YesBtn\nkey Return\nkey Return\n";

	[Fact]
	public void DirectionButtonsMoveThePlayerAndPreviewExploredRegions()
	{
		// Walks out through the first direction and prints the panels with show, then hovers the
		// same direction.
		string printed = HostTests.RunHost(NewGame + "click DirectionList/0\nshow\nhover DirectionList/0\nquit\n");
		Assert.Equal(("town", "street"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
		Assert.Contains("[Region]\n  NameText: 街道\n", printed);
		Assert.Contains("  EntityList/0/Name: 山贼甲\n  EntityList/1\n  EntityList/1/Name: 山贼乙\n  EntityList/2\n  EntityList/2/Name: 尸体\n", printed);
		Assert.Contains("  MapNameText: 小镇\n", printed);
		Assert.Contains("  CellList/0/Name: 街道\n  CellList/0/Mode: Current\n", printed);
		Assert.Contains("  CellList/2/Name: 客栈\n  CellList/2/Mode: UnExplored\n", printed);
		// The hovered direction leads to the unexplored inn, so no preview panel is open.
		Assert.DoesNotContain(UIManager.Instance.OpenPanels, panel => panel.name == "RegionPreview");
		// This run continues from the state the first run left: going there and back explores the
		// inn, so the hover now opens the preview.
		printed = HostTests.RunHost("click DirectionList/0\nclick DirectionList/0\nhover DirectionList/0\nshow\nquit\n");
		Assert.Contains("[RegionPreview]\n  Text: town inn\n", printed);
	}

	[Fact]
	public void MarksShowTheirTipsAndExploredCellsMoveThePlayer()
	{
		// Hovers marks on two cells, hovers a path that does not exist, then clicks cells and an
		// Exit mark on the map shown.
		string printed = HostTests.RunHost(NewGame + "click CellList/0\nhover CellList/0/MapMarkRoot/PlayerPosition\nshow\nleave CellList/0/MapMarkRoot/PlayerPosition\nhover Nope\n"
			+ "hover CellList/1/MapMarkRoot/Exit\nshow\nleave CellList/1/MapMarkRoot/Exit\nclick CellList/1\nclick CellList/1/MapMarkRoot/Exit\nshow\nclick CellList/1\nquit\n");
		Assert.Contains("clicked CellList/0\n", printed);
		// A missing hover target prints a message and nothing throws.
		Assert.DoesNotContain("Exception", printed);
		Assert.Equal("云门山", System.Linq.Enumerable.First(UIManager.Instance.OpenPanels, panel => panel.name == "SmallMap").mContainer["MapNameText"].TextMeshProUGUI.text);
		Assert.Contains("[ToolTip]\n  Text: 你在这里\n", printed);
		Assert.Contains("[ToolTip]\n  Text: 通往小镇\n", printed);
		Assert.Contains("no such object: Nope", printed);
		// Each leave command closes the tooltip that its hover opened.
		Assert.DoesNotContain(UIManager.Instance.OpenPanels, panel => panel.name == "ToolTip");
		// Clicking cells of a map the player has not explored does not move the player away from
		// initialmap0/gate.
		Assert.Equal(("initialmap0", "gate"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
		Assert.Contains("  MapNameText: 小镇\n", printed);
		Assert.Contains("  CellList/0/Name: 街道\n  CellList/0/Mode: UnExplored\n", printed);
		// Once the player has walked into town, clicking the explored street cell moves the player
		// there.
		HostTests.RunHost("click DirectionList/0\nclick DirectionList/0\nclick CellList/0\nquit\n");
		Assert.Equal(("town", "street"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
	}

	[Fact]
	public void EntityButtonOpensItsDetailWhoseInteractionsRun()
	{
		// Reads the quest mark's tooltip, then opens the third entity's detail and picks
		// interactions with the number keys 1, 6 and 3.
		string printed = HostTests.RunHost(NewGame + "click DirectionList/0\nhover CellList/2/MapMarkRoot/Quest\nshow\nleave CellList/2/MapMarkRoot/Quest\n"
			+ "click DirectionList/0\nclick EntityList/2\nshow\nkey Alpha1\nkey Alpha6\nkey Alpha3\nshow\nclick mInteractionList/0\nquit\n");
		Assert.Contains("[ToolTip]\n  Text: <color=#00ffff>开宗立派</color>\n到小镇客栈拜会和尚\n", printed);
		Assert.Contains("  mInteractionList/0/Name: 【任务】请和尚为新门派祈福\n", printed);
		Assert.Contains("  mInteractionList/1/Name: [1].闲聊\n", printed);
		Assert.Contains("  mInteractionList/6/Name: [6].上香\n", printed);
		Assert.Contains("  TitleText: 和尚\n", printed);
		// Stamina is expected to be 5000 after the three key presses.
		Assert.Equal(5000, CharacterModel.Instance.GetLeader().GetCurrentValue(CharacterPropertyType.Stamina));
		// Of the three key presses, the middle one prints a refusal line between two "ok" lines.
		Assert.Contains("ok\n体力不足\nok\n", printed);
		// Key 3 replaces the interaction list with questions, and clicking the first prints the
		// exchange.
		Assert.Contains("  mInteractionList/0/Name: [1].寺里有什么？\n", printed);
		Assert.Contains("你问和尚：寺里有什么？\n和尚说：后山有口井。\n", printed);
	}
}
