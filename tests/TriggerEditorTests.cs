/*
 * Exercises the editor side of TriggerModel: creating, copying, saving, reloading and packing
 * triggers; renaming a trigger ID across every data model that refers to it; the CustomFunction
 * helpers that build descriptions, filter and replace arguments; and the TreeViewTriggerComponent
 * rows. Each test first calls TestGame.NewGame and then works on the shared singletons. The helper
 * builders make one-argument SetTriggerState calls, so a test can check whether a trigger ID
 * inside an action was rewritten.
 */
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using Xunit;

/// <summary>
/// The trigger editor's calls on TriggerModel, its editing helpers and its tree rows.
/// </summary>
public class TriggerEditorTests
{
	/// <summary>
	/// Every test calls TestGame.NewGame before touching this shared instance.
	/// </summary>
	static TriggerModel Model => TriggerModel.Instance;

	/// <summary>
	/// Builds a string argument at the given parameter slot, with ValueType stored as the enum's
	/// int value.
	/// </summary>
	static FunctionArg Arg(int index, string text) => new FunctionArg { ParamIndex = index, ValueType = (int)FunctionValueType.String, StringValue = text };

	static CustomFunction SetState(string triggerID) => new CustomFunction { FuncType = "SetTriggerState", ArgList = new List<FunctionArg> { Arg(0, triggerID) } };

	/// <summary>
	/// Builds a standalone Trigger that is not registered in the model, with all three component
	/// lists non-null, whose only action sets the state of triggerID. It is placed inside modifier
	/// and move TriggerMaps to check that a rename reaches triggers held there.
	/// </summary>
	static Trigger Holding(string triggerID)
	{
		var trigger = new Trigger { ID = "held", mEvents = new List<CustomFunction>(), mConditions = new List<CustomFunction>(), mActions = new List<CustomFunction>() };
		trigger.AddFunction(TriggerComponentType.Action, SetState(triggerID));
		return trigger;
	}

	[Fact]
	public void CreateCopySaveAndPackWriteTriggersThatLoadAgain()
	{
		TestGame.NewGame();
		var created = Model.CreateTrigger("Fresh", 0);
		// A second create with the same ID returns null. The first create gets a generated default
		// name and starts enabled.
		Assert.Null(Model.CreateTrigger("Fresh", 0));
		Assert.Equal(("未命名触发器0", true), (created.TriggerName, created.Enable));
		created.Catalog = "新";
		created.SetText("Name", "新的");
		created.AddFunction(TriggerComponentType.Action, SetState("GameStart"));
		// The catalog, Name text and action set above are saved; the copy made next is then
		// expected to carry the same Name text.
		Model.SaveTrigger(created);
		var copy = Model.CopyTrigger("Fresh", "FreshCopy", 0, true);
		Assert.Null(Model.CopyTrigger("Fresh", "FreshCopy", 0, true));
		Assert.Equal("新的", copy.GetText("Name"));
		// Removing the copy from the in-memory map makes LoadTriggerByID read it back from stored
		// data. This shows that the action argument and the text survive the round trip.
		Model.GetAllTriggers().Remove("FreshCopy");
		Assert.True(Model.LoadTriggerByID("FreshCopy"));
		Assert.Equal(("GameStart", "新的"), (Model.GetTrigger("FreshCopy").GetFunctions(TriggerComponentType.Action)[0].GetArg(0).StringValue, Model.GetTrigger("FreshCopy").GetText("Name")));
		var list = new List<string>();
		// The catalog lookup lists the IDs in the order they were added, so the original comes
		// before its copy.
		Model.GetTriggersByCatalog(list, "新", 0);
		Assert.Equal(new[] { "Fresh", "FreshCopy" }, list);
		// After SaveByEditor and PackGameData, the packed Trigger/Triggers data must hold one
		// entry per trigger and the text map keyed by ID.
		Model.SaveByEditor();
		Model.PackGameData();
		var pack = Singleton<DataManager>.Instance.Load<BuildPackData<Trigger>>("Trigger/Triggers", DataType.Game);
		Assert.Equal("新的", pack.TextMap["FreshCopy"].GetText("Name"));
		Assert.Equal(Model.GetAllTriggers().Count, pack.DataMap.Count);
	}

	[Fact]
	public void SetTriggerIDRenamesAndRewritesEveryReference()
	{
		TestGame.NewGame();
		Model.CreateTrigger("Old", 0);
		Model.CreateTrigger("Taken", 0);
		var holder = Model.CreateTrigger("Holder", 0);
		// References to "Old" are planted in a registered trigger, a map exit, special
		// interactions, school events, an item attack effect, a modifier, a martial move, a random
		// quest and a quest, so the rename has to reach each kind.
		holder.AddFunction(TriggerComponentType.Action, SetState("Old"));
		var exit = MapModel.Instance.GetMapInfo("town").RegionDataDict["street"].ExitInfoList[0];
		exit.TriggerID = "Old";
		var interaction = new SpecialInteraction { TriggerID = "Old", ConditionTrigger = "Old", ShowTrigger = "Old" };
		MapInteractionModel.Instance.GetAllSpecialInteractions()["renamed"] = interaction;
		var schoolEvent = new SchoolEvent { TriggerID = "Old" };
		SchoolModel.Instance.mGameData.SchoolEvents[1] = new List<SchoolEvent> { schoolEvent };
		ItemModel.Instance.TryGetItemInfo("tiejian", out var sword);
		sword.AttackEffectList = new List<AttackEffect> { new AttackEffect { ConditionTrigger = "Old" } };
		var modifier = new ModifierInfo { ID = "calm", TriggerMap = new Dictionary<string, Trigger> { { "OnAdd", Holding("Old") } }, DefenceEffectList = new List<DefenceEffect> { new DefenceEffect { ConditionTrigger = "Old" } } };
		ModifierModel.Instance.ModifierInfoMap["calm"] = modifier;
		var move = new MartialMoveInfo { ID = "cut", TriggerMap = new Dictionary<string, Trigger> { { "OnCast", Holding("Old") } }, PerformInfo = new MovePerformInfo { TriggerID = "Old", PerformEffects = new List<PerformEffect> { new PerformEffect { TriggerID = "Old" } } } };
		var martial = new MartialSkillInfo { ID = "blade", MovesInfoMap = new Dictionary<string, MartialMoveInfo> { { "cut", move } } };
		MartialSkillModel.Instance.GetAllMartialSkillInfos()["blade"] = martial;
		RandomQuestModel.Instance.mQuestInfoMap["lostcat"].TriggerList[0].TriggerID = "Old";
		QuestModel.Instance.mQuestInfoMap["newquest"] = new QuestInfo { ID = "newquest", QuestStageMap = new Dictionary<int, QuestStageInfo> { { 0, new QuestStageInfo { MessageList = new List<QuestTriggerData> { new QuestTriggerData { TriggerID = "Old" } } } } } };

		// Renaming onto an existing ID fails. Renaming to a free ID moves the map entry and
		// rewrites all thirteen references listed below, including action arguments inside
		// triggers nested in TriggerMap.
		Assert.False(Model.SetTriggerID("Old", "Taken"));
		Assert.True(Model.SetTriggerID("Old", "New"));
		Assert.Null(Model.GetTrigger("Old"));
		Assert.Equal("New", Model.GetTrigger("New").ID);
		Assert.Equal("New", holder.mActions[0].GetArg(0).StringValue);
		Assert.Equal(new[] { "New", "New", "New", "New", "New", "New", "New", "New", "New", "New", "New", "New", "New" }, new[] {
			exit.TriggerID, interaction.TriggerID, interaction.ConditionTrigger, interaction.ShowTrigger, schoolEvent.TriggerID,
			sword.AttackEffectList[0].ConditionTrigger, modifier.DefenceEffectList[0].ConditionTrigger, modifier.TriggerMap["OnAdd"].mActions[0].GetArg(0).StringValue,
			move.PerformInfo.TriggerID, move.PerformInfo.PerformEffects[0].TriggerID, move.TriggerMap["OnCast"].mActions[0].GetArg(0).StringValue,
			RandomQuestModel.Instance.mQuestInfoMap["lostcat"].TriggerList[0].TriggerID, QuestModel.Instance.mQuestInfoMap["newquest"].QuestStageMap[0].MessageList[0].TriggerID });
		RandomQuestModel.Instance.mQuestInfoMap["lostcat"].TriggerList[0].TriggerID = "ToStreet";
		exit.TriggerID = null;

		// ReplaceTriggerProperty rewrites only trigger function arguments. The registered holder's
		// action becomes "Newer", while the move's PerformInfo still reads "New".
		Model.ReplaceTriggerProperty("Trigger", "New", "Newer", 0);
		Assert.Equal("Newer", holder.mActions[0].GetArg(0).StringValue);
		Assert.Equal("New", move.PerformInfo.TriggerID);
	}

	[Fact]
	public void EditingHelpersBuildTextTreesAndReplaceArgs()
	{
		TestGame.NewGame();
		// InitArgs fills the empty ArgList to the function's three parameters. Once the trigger
		// argument is set, ToDesc renders it, and passing true wraps arguments in link tags.
		var function = new CustomFunction { FuncType = "SetTriggerState", ArgList = new List<FunctionArg>() };
		function.InitArgs();
		Assert.Equal(3, function.ArgList.Count);
		function.GetArg(0).StringValue = "GameStart";
		Assert.Equal("设置触发器GameStart激活False", function.ToDesc());
		Assert.Contains("<link=0>", function.ToDesc(true));
		// ReplaceArg matches on argument type as well as value, so the same text under
		// FunctionArgType.StringValue is not replaced.
		Assert.True(function.ReplaceArg(FunctionArgType.Trigger, "GameStart", "QuarterTwo"));
		Assert.False(function.ReplaceArg(FunctionArgType.StringValue, "QuarterTwo", "x"));
		// The function is nested as an argument of AndCondition, so Filter has to search inside
		// function arguments. A match marks the nested function, which ToDesc with its highlight
		// flag shows in a colour tag, and ResetFilter on the outer function clears that mark.
		var and = new CustomFunction { FuncType = "AndCondition", ArgList = new List<FunctionArg> { new FunctionArg { ParamIndex = 0, FunctionValue = function } } };
		Assert.True(and.Filter("SetTriggerState"));
		Assert.Contains("<color=#00ff80>", function.ToDesc(false, true));
		and.ResetFilter();
		Assert.False(function.Filtered);
		var trigger = Holding("GameStart");
		// Trigger.ReplaceProperty reaches the action inside a standalone trigger and reports true
		// when it changed something.
		Assert.True(trigger.ReplaceProperty("Trigger", "GameStart", "AfterThree"));
		Assert.Equal("AfterThree", trigger.GetFunctions(TriggerComponentType.Action)[0].GetArg(0).StringValue);
	}

	[Fact]
	public void TreeRowsShowNamesIconsAndWarnings()
	{
		TestGame.NewGame();
		// A leaf row for a valid trigger shows its display name, with both the icon and the
		// warning hidden.
		var row = new GameObject("row").AddComponent<TreeViewTriggerComponent>();
		var catalog = new TreeNode<ITreeViewTriggerItem>(new TreeViewTriggerCatalog("时间", true));
		var good = new TreeNode<ITreeViewTriggerItem>(new TreeViewTriggerItem("QuarterTwo", "两刻"));
		catalog.Nodes.Add(good);
		row.SetData(good);
		Assert.Equal(("两刻", false, false), (row.TextAdapter.text, row.Icon.gameObject.activeSelf, row.WarningIcon.gameObject.activeSelf));
		// A registered trigger with an unknown function type makes its row show the warning. The
		// catalog row takes its name as the GameObject name, shows the icon, and still warns while
		// the broken trigger is among its children.
		var broken = Model.CreateTrigger("Broken", 0);
		broken.AddFunction(TriggerComponentType.Action, new CustomFunction { FuncType = "NoSuchFunction", ArgList = new List<FunctionArg>() });
		var bad = new TreeNode<ITreeViewTriggerItem>(new TreeViewTriggerItem("Broken", "坏"));
		catalog.Nodes.Add(bad);
		row.SetData(bad);
		Assert.True(row.WarningIcon.gameObject.activeSelf);
		row.SetData(catalog);
		Assert.Equal(("时间", "时间", true, true), (row.TextAdapter.text, row.name, row.Icon.gameObject.activeSelf, row.WarningIcon.gameObject.activeSelf));
		// This test registered Broken in the shared model, so it removes it here.
		Model.GetAllTriggers().Remove("Broken");
	}
}
