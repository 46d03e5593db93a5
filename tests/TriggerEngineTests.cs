/*
 * Exercises the runtime side of TriggerModel against the test game's data. Covered are loading
 * triggers and variable names (including from a local mod folder), firing events, time-based
 * triggers advanced with TestGame.Wait, and conditions that report failure text. Also covered are
 * state switches, delay triggers, dynamic triggers, variables, flags and the cache, and save and
 * load. Every test begins with TestGame.NewGame, and each evaluation takes a new Context from
 * ContextModel.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using Xunit;

public class TriggerEngineTests
{
	static TriggerModel Model => TriggerModel.Instance;

	static Context NewContext() => ContextModel.Instance.GetContext();

	[Fact]
	public void TriggersAndVariablesLoadAtStartWithTheirText()
	{
		TestGame.NewGame();
		Assert.Contains("QuarterTwo", Model.GetAllTriggers().Keys);
		Assert.Equal("需要标记", Model.GetTrigger("NeedsFlag").GetText("Name"));
		Assert.Equal("金钱", Model.GetVariableName("Gold"));
		var list = new List<string>();
		Model.GetTriggersByCatalog(list, "时间", 0);
		Assert.Equal(new[] { "QuarterTwo", "AfterThree" }, list);

		// The mod folder is named by the mod's Id under the user path. Loading it adds the names
		// from its DefinedVariableMap.
		string modDir = Path.Combine(DataManager.UserPath, "Mods", "7");
		Directory.CreateDirectory(modDir);
		File.WriteAllText(Path.Combine(modDir, "Trigger.json"), "{\"DefinedVariableMap\":{\"Fame\":\"名望\"}}");
		Model.LoadModGameData(new Custom.Distribution.ModInfo { Id = 7, IsLocal = true });
		Assert.Equal("名望", Model.GetVariableName("Fame"));
	}

	[Fact]
	public void EventFiresEnabledTriggersAndAutoDisableSwitchesThemOff()
	{
		TestGame.NewGame();
		// GameStart fires once. After TriggerEvent returns true the trigger is disabled, so the
		// second event finds nothing enabled and returns false.
		Assert.True(Model.IsTriggerEnabled("GameStart"));
		Assert.True(Model.TriggerEvent(CustomFunctionType.GameStartEvent, NewContext()));
		Assert.False(Model.IsTriggerEnabled("GameStart"));
		Assert.False(Model.TriggerEvent(CustomFunctionType.GameStartEvent, NewContext()));
	}

	[Fact]
	public void TimeEventFiresAtItsQuarterAndNotBefore()
	{
		TestGame.NewGame();
		// Waiting 1.5 completes exactly one quarter, as the assert shows, so QuarterTwo has not
		// fired yet. One more unit reaches quarter two and the trigger switches off.
		TestGame.Wait(1.5f);
		Assert.Equal(1, TimeModel.Instance.TotalQuarters);
		Assert.True(Model.IsTriggerEnabled("QuarterTwo"));
		TestGame.Wait(1f);
		Assert.False(Model.IsTriggerEnabled("QuarterTwo"));
	}

	[Fact]
	public void NeedsFlagFailsWithItsTextUntilTheCountdownFlagIsSet()
	{
		TestGame.NewGame();
		int before = RecordModel.Instance.RecordList.Count;
		// With the second argument false, a failing condition leaves RecordList unchanged. With
		// true, it appends the trigger's failure text.
		Assert.False(Model.CheckCondition("NeedsFlag", false, NewContext()));
		Assert.Equal(before, RecordModel.Instance.RecordList.Count);
		Assert.False(Model.CheckCondition("NeedsFlag", true, NewContext()));
		Assert.Contains("[PLAYER]还没有这个标记", RecordModel.Instance.RecordList[before].Value);
		// ExecuteIgnoreEvent returns true even though the condition check above failed, and a null
		// trigger counts as a passing condition.
		Assert.True(Model.ExecuteIgnoreEvent("NeedsFlag", false, NewContext(), true));
		Assert.True(Model.CheckCondition((Trigger)null, true, NewContext()));
		// A countdown of 2 satisfies NeedsFlag until two units of waiting run it out.
		Model.SetCountdownFlag("Secret", 2);
		Assert.Equal(2, Model.GetCountdownValue("Secret"));
		Assert.True(Model.CheckCondition("NeedsFlag", true, NewContext()));
		TestGame.Wait(2f);
		Assert.False(Model.CheckCondition("NeedsFlag", false, NewContext()));
	}

	[Fact]
	public void SwitchesApplyNowOrDeferredAndDelayTriggersSwitchAtTheirQuarter()
	{
		TestGame.NewGame();
		// While GameStart is switched off it ignores its event. The second call turns it back on
		// before the check.
		Model.SetTriggerState("GameStart", false, true);
		Assert.False(Model.TriggerEvent(CustomFunctionType.GameStartEvent, NewContext()));
		Model.SetTriggerState("GameStart", true, false);
		Assert.True(Model.IsTriggerEnabled("GameStart"));
		// With the arguments 1 and 2 used here, NeedsFlag is still off after one unit of waiting
		// and on after two.
		Model.AddDelayTrigger(1, 2, "NeedsFlag", true);
		TestGame.Wait(1f);
		Assert.False(Model.IsTriggerEnabled("NeedsFlag"));
		TestGame.Wait(1f);
		Assert.True(Model.IsTriggerEnabled("NeedsFlag"));
		Assert.True(Model.TriggerEvent(CustomFunctionType.GameStartEvent, NewContext()));
	}

	[Fact]
	public void DynamicTriggerFiresOnItsEventAndGoesWithAutoDisable()
	{
		TestGame.NewGame();
		// The dynamic trigger is found by its own ID. It is still present after 2.5 units and gone
		// after 3.5, once its AfterThree event has fired. The second one is removed by hand.
		var dynamic = Model.AddDynamicTrigger(0, "AfterThree", NewContext());
		Assert.Same(dynamic, Model.GetDynamicTrigger(dynamic.ID));
		TestGame.Wait(2.5f);
		Assert.NotNull(Model.GetDynamicTrigger(dynamic.ID));
		TestGame.Wait(1f);
		Assert.Null(Model.GetDynamicTrigger(dynamic.ID));
		var other = Model.AddDynamicTrigger(0, "AfterThree", NewContext());
		TestGame.Wait(1f);
		Assert.NotNull(Model.GetDynamicTrigger(other.ID));
		Model.RemoveDynamicTrigger(other.ID);
		Assert.Null(Model.GetDynamicTrigger(other.ID));
	}

	[Fact]
	public void VariablesFlagsAndCacheKeepTheirValues()
	{
		TestGame.NewGame();
		// The same data object is written three ways: as global Gold, as global Visits, and as
		// Gold scoped to character 5. Reading Gold for character 6 yields 0, so scoped values are
		// kept per character.
		var data = FunctionModel.Instance.GetReturnData();
		data.IntValue = 7;
		data.ObjectValue = new List<int> { 1, 2 };
		Model.SetVariableValue("Gold", data);
		Model.SetVariableValue("Visits", data);
		Model.SetVariableValue(VariableFlag.Character, 5, "Gold", data);
		var read = FunctionModel.Instance.GetReturnData();
		Model.GetVariableValue("Visits", read);
		Assert.Equal(new List<int> { 1, 2 }, read.ObjectValue);
		Model.GetVariableValue(VariableFlag.Character, 6, "Gold", read);
		Assert.Equal(0, read.IntValue);
		Model.GetVariableValue(VariableFlag.Character, 5, "Gold", read);
		Assert.Equal(7, read.IntValue);
		Model.SetCharacterFlag(5, "Brave", 3);
		Assert.Equal(3, Model.GetCharacterFlagValue(5, "Brave"));
		Model.SetEntityFlag("e1", "Seen");
		Model.SetEntityCustomValue("e1", "Count", 4);
		Assert.True(Model.CheckEntityFlag("e1", "Seen"));
		Assert.Equal(4, Model.GetEntityCustomValue("e1", "Count"));
		// CacheObj hands back the very instance it was given.
		Model.CacheObj("k", data);
		Assert.Same(data, Model.GetCacheObj("k"));
	}

	[Fact]
	public void SaveAndLoadBringTheStateBack()
	{
		TestGame.NewGame();
		// Save and load go through the IModel interface. After a fresh NewGame, LoadUserData
		// followed by AfterLoadUserData brings back variables, flags, countdowns, switched-off
		// triggers, pending delay triggers and dynamic triggers, while the object cache comes back
		// empty.
		IModel model = Model;
		var data = FunctionModel.Instance.GetReturnData();
		data.IntValue = 9;
		Model.SetVariableValue("Gold", data);
		Model.SetCharacterFlag(2, "Brave", 1);
		Model.SetEntityFlag("e1", "Seen");
		Model.SetCountdownFlag("Secret", 5);
		Model.SetTriggerState("GameStart", false, true);
		Model.AddDelayTrigger(1, 4, "NeedsFlag", true);
		var dynamic = Model.AddDynamicTrigger(0, "AfterThree", NewContext());
		Model.CacheObj("k", data);
		model.SaveGame("slot");
		TestGame.NewGame();
		model.LoadUserData("slot", new List<ulong>(), new List<ulong>());
		model.AfterLoadUserData();
		var read = FunctionModel.Instance.GetReturnData();
		Model.GetVariableValue("Gold", read);
		Assert.Equal(9, read.IntValue);
		Assert.Equal(1, Model.GetCharacterFlagValue(2, "Brave"));
		Assert.True(Model.CheckEntityFlag("e1", "Seen"));
		Assert.True(Model.HasCountdownFlag("Secret"));
		Assert.False(Model.IsTriggerEnabled("GameStart"));
		Assert.False(Model.TriggerEvent(CustomFunctionType.GameStartEvent, NewContext()));
		Assert.Equal("AfterThree", Model.GetDynamicTrigger(dynamic.ID).TriggerID);
		Assert.Null(Model.GetCacheObj("k"));
		// The delay trigger added before saving still switches NeedsFlag on after the load.
		TestGame.Wait(4f);
		Assert.True(Model.IsTriggerEnabled("NeedsFlag"));
	}

	[Fact]
	public void ExportedTriggerReadsBackTheSameAndValidateRepairsArgs()
	{
		TestGame.NewGame();
		var trigger = Model.GetTrigger("QuarterTwo");
		// A loaded trigger written to JSON, read back and written again must give identical text.
		string json = JsonHooks.ToJson(trigger, false);
		var copy = JsonHooks.ToObject<Trigger>(json);
		Assert.Equal(json, JsonHooks.ToJson(copy, false));
		Assert.Equal(1010102, copy.mEvents[0].GetArg(1).IntValue);
		// When an argument is dropped, Validate rebuilds it with a value other than the removed
		// one. An unknown FuncType makes Validate return false and sets NeedFix.
		copy.mEvents[0].ArgList.RemoveAt(1);
		Assert.True(copy.Validate());
		Assert.Equal(2, copy.mEvents[0].ArgList.Count);
		Assert.Equal(1010100, copy.mEvents[0].GetArg(1).IntValue);
		copy.mEvents[0].FuncType = "NoSuchFunction";
		Assert.False(copy.Validate());
		Assert.True(copy.NeedFix);
	}
}
