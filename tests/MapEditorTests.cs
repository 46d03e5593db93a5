/*
 * Drives the map editor panel through cells, menu items, buttons and simulated keys. It then
 * checks region data in MapModel, entities in MapEntityModel, and files saved under the user path.
 * OpenEditor starts a new game, closes every panel, opens the editor and loads the first listed
 * map; all lookups go by transform path under the topmost panel. Tests that save delete the
 * directories listed in DeleteSaved in a finally block, so every later test loads the shipped map
 * again.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The map editor (PanelEditorMapOverview) on data/Map/editmap, driven through its buttons, cells
/// and keys: gate (0,0) links hall (0,1) and yard (1,0, one entity); pond (1,1) and well (-3,-3) stand alone.
/// </summary>
public class MapEditorTests
{
	static UIManager UI => UIManager.Instance;

	static RegionInfo Region(string id) => MapModel.Instance.GetRegionInfo("editmap", id);

	static PanelBase Top => UI.OpenPanels[UI.OpenPanels.Count - 1];

	static Transform Find(string path) => TransformContainer.FindExisting(Top.transform, path);

	/// <summary>
	/// The grid is 11 by 11 and covers -5 to 5 on each axis. The index is (x + 5) * 11 + y + 5, so
	/// (0,0) is RegionList/60, (1,0) is 66 and (-3,-3) is 24.
	/// </summary>
	static string Cell(int x, int y) => "RegionList/" + ((x + 5) * 11 + y + 5);

	static void Click(string path) => Find(path).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());

	static string Text(string path) => Find(path).GetComponent<TMP_Text>().text;

	/// <summary>
	/// The panel reads keys in its update, so each press is followed by one engine step.
	/// </summary>
	static void Key(KeyCode key)
	{
		Input.Press(key);
		EngineLoop.Step(0.1f);
	}

	/// <summary>
	/// Holding Control makes the clicks in between add to the selection instead of replacing it.
	/// </summary>
	static void Ctrl(bool down)
	{
		if (down)
			Input.Hold(KeyCode.LeftControl);
		else
			Input.Release(KeyCode.LeftControl);
		EngineLoop.Step(0.1f);
	}

	/// <summary>
	/// In these tests, menu item 1 moves, 2 connects, 3 disconnects, 4 lists entities and 5
	/// deletes.
	/// </summary>
	static void Menu(int x, int y, int item)
	{
		Click(Cell(x, y));
		Click("MenuList/" + item);
	}

	/// <summary>
	/// Setting text does not fire end-edit listeners, so onEndEdit is invoked by hand to make the
	/// form take the value.
	/// </summary>
	static void Type(string path, string text)
	{
		var field = Find(path).GetComponent<TMP_InputField>();
		field.text = text;
		field.onEndEdit.Invoke(text);
	}

	/// <summary>
	/// Only active lines are counted, so the result equals the number of links drawn.
	/// </summary>
	static int Lines() => Find("LineList").Cast<Transform>().Count(line => line.gameObject.activeSelf);

	static PanelBase OpenEditor()
	{
		TestGame.NewGame();
		foreach (var panel in UI.OpenPanels.ToArray())
			UI.Close(panel);
		var editor = UI.OpenUnique(PanelEnum.EditorMapOverview);
		Click("EditorPanel/读取");
		Click("MapList/0");
		// Return confirms the chosen map.
		Key(KeyCode.Return);
		return editor;
	}

	[Fact]
	public void LoadShowsEveryRegionAndTheLinks()
	{
		OpenEditor();
		Assert.Equal(("山门", "gate"), (Text(Cell(0, 0) + "/Name"), Text(Cell(0, 0) + "/ID")));
		Assert.Equal(("庭院", "1"), (Text(Cell(1, 0) + "/Name"), Text(Cell(1, 0) + "/Amount")));
		Assert.False(Find(Cell(0, 1) + "/AmountRoot").gameObject.activeSelf);
		Assert.True(Find(Cell(-3, -3) + "/Undiscovered").gameObject.activeSelf);
		Assert.True(Find(Cell(2, 2) + "/EmptyRoot").gameObject.activeSelf);
		// The two lines are the gate's links to the hall and to the yard.
		Assert.Equal(2, Lines());
	}

	[Fact]
	public void SaveWritesMapTextsAndEntitiesThatLoadAgain()
	{
		OpenEditor();
		// The name is set on the language data directly, and the save writes it into the
		// localization files.
		Region("pond").GetLanguageData().SetText("Name", "鱼塘");
		Click(Cell(1, 0));
		Click("MenuList/4");
		Click("CatalogTree/1");
		Click("CloseBtn");
		Click("EditorPanel/保存");
		try
		{
			Assert.True(File.Exists(Path.Combine(DataManager.UserPath, "Game/Map/editmap/editmap.json")));
			MapModel.Instance.LoadMapByEditor("editmap");
			MapEntityModel.Instance.LoadEntitiesByEditor("editmap");
			// After save and reload the gate's coordinate reads (1,1), although the grid showed it
			// at (0,0).
			Assert.Equal(new Vector2Int(1, 1), Region("gate").GetCoord());
			Assert.Equal(("鱼塘", "弟子练功的庭院。"), (Region("pond").GetName(), Region("yard").GetDesc()));
			Assert.Equal(new[] { "editmap_guard", "monk_0" }, Region("yard").EntityIDList);
			Assert.Equal(("yard", 2), (MapEntityModel.Instance.GetOriginData("monk_0").RegionID, Region("gate").ExitInfoList.Count));
			// A new game after the save places monk_0 on editmap, so saved entities take part in a
			// new game.
			TestGame.NewGame();
			Assert.Equal("editmap", MapEntityModel.Instance.GetEntityData("monk_0").LocationID);
		}
		finally
		{
			DeleteSaved();
		}
	}

	static void DeleteSaved()
	{
		foreach (string dir in new[] { "Map/editmap", "Localization/5", "MapEntityData" })
			Singleton<DataManager>.Instance.DeleteDir(dir, DataType.Game);
	}

	[Fact]
	public void ConnectAfterSaveLinksTheRegionsAsShown()
	{
		OpenEditor();
		Click("EditorPanel/保存");
		try
		{
			// After a save the coordinates are shifted by (1,1). So (1,2) is the hall and (2,2) is
			// the pond, and this connects them.
			Menu(1, 2, 2);
			Click(Cell(2, 2));
			Click("EditorPanel/保存");
			MapModel.Instance.LoadMapByEditor("editmap");
			Assert.Equal(new[] { "gate", "pond" }, Region("hall").ExitInfoList.Select(exit => exit.RegionID));
			Assert.Equal("hall", Region("pond").ExitInfoList.Single().RegionID);
		}
		finally
		{
			DeleteSaved();
		}
	}

	[Fact]
	public void EditWritesTheFormToEverySelectedRegion()
	{
		OpenEditor();
		Ctrl(true);
		Click(Cell(0, 1));
		Click(Cell(1, 1));
		Ctrl(false);
		// Flag marks a selected cell, and Control-clicks select both the hall and the pond.
		Assert.True(Find(Cell(1, 1) + "/Flag").gameObject.activeSelf);
		Click("EditorPanel/编辑");
		Assert.Equal("大殿", Find("NameInput").GetComponent<TMP_InputField>().text);
		// The form opens with the first selected region's name. On Return its values are written
		// to every selected region.
		Type("NameInput", "偏殿");
		Click("AttributeList/1");
		Type("PropertyList/0/InputField", "50");
		Type("PropertyList/1/InputField", "99");
		Key(KeyCode.Return);
		foreach (var region in new[] { Region("hall"), Region("pond") })
		{
			Assert.Equal(("偏殿", RegionAttributes.NeedExplore | RegionAttributes.Safe), (region.GetName(), region.Attributes));
			Assert.Equal((50, 0), (region.PropertyMap[0], region.PropertyMap[1]));
		}
		Assert.Equal("偏殿", Text(Cell(1, 1) + "/Name"));
	}

	[Fact]
	public void CreateFromTemplateAndDeleteOneOrMany()
	{
		var editor = OpenEditor();
		// Clicking an empty cell offers templates. The region made from template 0 gets the ID
		// editmap_5 and takes the clicked X coordinate.
		Click(Cell(-1, 0));
		Click("TemplateList/0");
		var created = Region("editmap_5");
		Assert.Equal(("山洞", -1, RegionAttributes.NeedExplore), (created.GetName(), created.CoordX, created.Attributes));
		// A region holding entities cannot be deleted. The dialog's Yes only closes it, and the
		// yard remains.
		Menu(1, 0, 5);
		Assert.Equal("区域存在实体，无法删除。", Text("Content"));
		Click("YesBtn");
		Assert.NotNull(Region("yard"));
		// The empty, unlinked well is deleted at once, with no dialog.
		Menu(-3, -3, 5);
		Assert.Null(Region("well"));
		Ctrl(true);
		// The five selected cells include the yard, which survives the group delete because of its
		// entity. It becomes the map centre and loses all its exits.
		foreach (var (x, y) in new[] { (0, 0), (0, 1), (1, 1), (-1, 0), (1, 0) })
			Click(Cell(x, y));
		Ctrl(false);
		Click("EditorPanel/删除");
		Assert.Equal(new[] { "yard" }, MapModel.Instance.GetMapInfo("editmap").RegionDataDict.Keys);
		Assert.Equal(("yard", 0), (MapModel.Instance.GetMapInfo("editmap").MapCenterID, Region("yard").ExitInfoList.Count));
		// With its entities cleared, the yard is the last region. Deleting it neither removes it
		// nor opens a dialog.
		Region("yard").EntityIDList.Clear();
		Menu(1, 0, 5);
		Assert.Same(editor, Top);
		Assert.NotNull(Region("yard"));
	}

	[Fact]
	public void ConnectDisconnectAndDeleteALink()
	{
		OpenEditor();
		// Connect mode flags candidate cells: the unlinked pond is flagged and the already-linked
		// gate is not. Linking hall and pond adds hall exit 4 and pond exit 3, making three lines.
		Menu(0, 1, 2);
		Assert.True(Find(Cell(1, 1) + "/Flag").gameObject.activeSelf);
		Assert.False(Find(Cell(0, 0) + "/Flag").gameObject.activeSelf);
		Click(Cell(1, 1));
		Assert.Equal(("pond", 3), (Region("hall").GetExitInfo(4).RegionID, Region("pond").ExitInfoList.Single().Direction));
		Assert.Equal(3, Lines());
		// Disconnect removes the link on both sides: hall exit 6 and gate exit 1.
		Menu(0, 1, 3);
		Click(Cell(0, 0));
		Assert.Null(Region("hall").GetExitInfo(6));
		Assert.Null(Region("gate").GetExitInfo(1));
		// Selecting a line and pressing Delete removes that link from both regions, leaving only
		// the hall–pond line.
		Click("LineList/0");
		Key(KeyCode.Delete);
		Assert.Equal(1, Lines());
		Assert.Equal((0, 0, 1), (Region("gate").ExitInfoList.Count, Region("yard").ExitInfoList.Count, Region("pond").ExitInfoList.Count));
	}

	[Fact]
	public void MoveAConnectedGroupAndShiftTheMap()
	{
		OpenEditor();
		// Move mode takes the clicked gate and hall. The cell clicked next sets the offset, here
		// (-2,-1).
		Menu(0, 0, 1);
		Click(Cell(0, 0));
		Click(Cell(0, 1));
		Assert.Equal(new Vector2Int(0, 0), Region("gate").GetCoord());
		// The yard moves with them because it is linked to the gate. The unlinked pond stays at
		// (1,1).
		Click(Cell(-2, -1));
		Assert.Equal((new Vector2Int(-2, -1), new Vector2Int(-2, 0), new Vector2Int(-1, -1)), (Region("gate").GetCoord(), Region("hall").GetCoord(), Region("yard").GetCoord()));
		Assert.Equal(("山门", new Vector2Int(1, 1)), (Text(Cell(-2, -1) + "/Name"), Region("pond").GetCoord()));
		// Arrow keys shift the whole map by one cell per press. Up and then Right take the gate
		// from (-2,-1) to (-1,0) and the well from (-3,-3) to (-2,-2).
		Key(KeyCode.UpArrow);
		Key(KeyCode.RightArrow);
		Assert.Equal((new Vector2Int(-1, 0), new Vector2Int(-2, -2)), (Region("gate").GetCoord(), Region("well").GetCoord()));
		Assert.Equal("山门", Text(Cell(-1, 0) + "/Name"));
	}

	[Fact]
	public void RegionEntitiesAreListedAddedEditedAndDeleted()
	{
		OpenEditor();
		// The yard's entity list opens with its one guard. The name filter leaves the monk
		// category and its single entry in the catalog tree.
		Menu(1, 0, 4);
		Assert.Equal(("守卫", "editmap_guard"), (Text("EntityList/0/Name"), Text("EntityList/0/EntityID")));
		Type("FilterNameInput", "和");
		Assert.Equal(new[] { "僧人", "  和尚" }, Enumerable.Range(0, 2).Select(i => Text("CatalogTree/" + i + "/Text")));
		Assert.Null(Find("CatalogTree/2"));
		Click("CatalogTree/1");
		Click("CatalogToggleItemList/3");
		Ctrl(true);
		Click("CatalogTree/3");
		Ctrl(false);
		Type("Input", "30");
		Key(KeyCode.Return);
		// The yard's IDs come out in string order: bun_9 at 19, then the guard and monk_0.
		Assert.Equal(22, Region("yard").EntityIDList.Count);
		Assert.Equal(("bun_9", "editmap_guard", "monk_0"), (Region("yard").EntityIDList[19], Region("yard").EntityIDList[20], Region("yard").EntityIDList[21]));
		// Under another mod ID the guard counts as a system entity and cannot be edited. The
		// finally block resets the ID for the following steps and tests.
		Custom.Distribution.ModManager.CurModID = 7;
		try
		{
			Click("EntityList/20/EditBtn");
			Assert.Equal("系统实体无法修改。", Text("Content"));
			Click("YesBtn");
		}
		finally
		{
			Custom.Distribution.ModManager.CurModID = 0;
		}
		Click("EntityList/21/EditBtn");
		// The edit view's text starts with the ID, the name and map/region.
		Assert.StartsWith("monk_0 和尚 editmap/yard", Text("Text"));
		Click("CloseBtn");
		Click("EntityList/21/DeleteBtn");
		// No keeps the entity. Yes deletes its origin data and lowers both the list count and the
		// cell's amount to 21.
		Click("NoBtn");
		Click("EntityList/21/DeleteBtn");
		Click("YesBtn");
		Assert.Null(MapEntityModel.Instance.GetOriginData("monk_0"));
		Assert.Equal(21, Region("yard").EntityIDList.Count);
		Click("CloseBtn");
		Assert.Equal("21", Text(Cell(1, 0) + "/Amount"));
	}

	/// <summary>
	/// Deletes the yard's only entity, the guard, and closes the list.
	/// </summary>
	static void DeleteGuard()
	{
		Menu(1, 0, 4);
		Assert.Equal("editmap_guard", Text("EntityList/0/EntityID"));
		Click("EntityList/0/DeleteBtn");
		Click("YesBtn");
		Click("CloseBtn");
	}

	[Fact]
	public void ADeletedEntityLeavesTheFilesOnlyWhenTheMapIsSaved()
	{
		OpenEditor();
		DeleteGuard();
		// Escape with changes asks whether to save, and No closes without writing. Reopening
		// reloads the shipped map, so the guard is back.
		Key(KeyCode.Escape);
		Click("NoBtn");
		// This time the deletion is saved, and a new game then has neither the guard nor any
		// entity in the yard.
		OpenEditor();
		DeleteGuard();
		Click("EditorPanel/保存");
		try
		{
			MapModel.Instance.LoadMapByEditor("editmap");
			TestGame.NewGame();
			Assert.Empty(Region("yard").EntityIDList);
			Assert.Null(MapEntityModel.Instance.GetEntityData("editmap_guard"));
		}
		finally
		{
			DeleteSaved();
		}
	}

	[Fact]
	public void HoverShowsTheRegionAndEscapeLeavesAModeThenAsksToSave()
	{
		var editor = OpenEditor();
		var tip = Find(Cell(1, 0)).GetComponent<ToolTip>();
		// The tooltip lists the description and each entity. An unexplored region adds a green
		// line in place of entities.
		tip.OnPointerEnter(null);
		Assert.Equal("弟子练功的庭院。\n·守卫\n", Text("Text"));
		tip.OnPointerExit(null);
		Find(Cell(-3, -3)).GetComponent<ToolTip>().OnPointerEnter(null);
		Assert.Equal("一口古井。\n<color=#00ff00>·需要探索</color>\n", Text("Text"));
		UI.Close(Top);
		// After the last tooltip is closed, hovering an empty cell opens nothing, and the editor
		// stays on top.
		Find(Cell(2, 2)).GetComponent<ToolTip>().OnPointerEnter(null);
		Assert.Same(editor, Top);
		Menu(0, 1, 2);
		// The first Escape only leaves connect mode and clears the flags. The second asks about
		// saving, and No closes the editor with no file written.
		Key(KeyCode.Escape);
		Assert.False(Find(Cell(1, 1) + "/Flag").gameObject.activeSelf);
		Key(KeyCode.Escape);
		Assert.Equal("关闭前是否保存当前地图？", Text("Content"));
		Click("NoBtn");
		Assert.False(editor.isOpen);
		Assert.False(File.Exists(Path.Combine(DataManager.UserPath, "Game/Map/editmap/editmap.json")));
	}
}
