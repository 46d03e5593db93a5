/*
 * Checks modifier definitions loaded by a new game. The tests cover their texts and short names,
 * generated descriptions, flag tests, triggers, editing of effect lists, colours, and how
 * modifiers on a character change its stats over time and across a save and load. Info looks a
 * definition up by ID and returns null for an unknown ID. Each test starts a new game; the trigger
 * edit is still undone within its test.
 */
using System.Text;
using UnityEngine;
using Xunit;

public class ModifierTests
{
	static ModifierInfo Info(string id) => ModifierModel.Instance.GetModifierInfoByID(id);

	[Fact]
	public void ModifiersLoadWithTheirTextAndShortNames()
	{
		TestGame.NewGame();
		Assert.Equal(("力大无穷", "气力大增"), (Info("strong").GetText("Name"), Info("strong").GetText("Desc")));
		Assert.Equal(("力大无穷", "郁闷", "哀悼"), (Info("strong").GetShortName(), Info("gloomy").GetShortName(), Info("mourning").GetShortName()));
		// SetShortName keeps the first four characters, so the five-character name is cut to four.
		Info("mourning").SetShortName("长长的哀悼");
		Assert.Equal("长长的哀", Info("mourning").GetShortName());
		Assert.Null(Info("none"));
		// Static modifiers are looked up by a fixed key, here RelativeDie.
		Assert.Equal("mourning", ModifierModel.Instance.GetStaticModifierID("RelativeDie"));
	}

	[Fact]
	public void DescriptionsListPropertiesStatesAndImmunities()
	{
		TestGame.NewGame();
		// With a duration of 3 and false, the lead-in states the duration and the extra line
		// follows. With 0 and true, the lead-in is the battle-start text and the name is coloured
		// red.
		Assert.Equal("·<indent=1em>3分钟内获得[<color=#00ffff>力大无穷</color>]效果：\n更强\n气血+10\n内力-5", Info("strong").GetPropertyDesc("更强", 3, false));
		Assert.Equal("·<indent=1em>进入战斗后获得[<color=#ff0000>郁郁寡欢的样子</color>]效果：\n心情-20", Info("gloomy").GetPropertyDesc("", 0, true));
		// GetDetails replaces the builder's content rather than appending, since the second result
		// holds only gloomy's text.
		var sb = new StringBuilder();
		Info("strong").GetDetails(sb);
		Assert.Equal("增加气血10，减少内力5，附带[无法连击]效果", sb.ToString());
		Info("gloomy").GetDetails(sb);
		Assert.Equal("减少心情20，不受[免暴击]影响，免疫<color=#FF00A5>力大无穷</color>效果", sb.ToString());
	}

	[Fact]
	public void FlagChecksNeedEveryBitAsked()
	{
		TestGame.NewGame();
		var strong = Info("strong");
		// These checks need every asked bit. A mask with one more bit than the modifier has fails.
		Assert.True(strong.CheckRefreshType(ModifierRefreshType.HPChanged));
		Assert.False(strong.CheckRefreshType(ModifierRefreshType.HPChanged | ModifierRefreshType.MPChanged));
		Assert.True(strong.HasFlag(ModifierFlags.IsBuff) && !strong.HasFlag(ModifierFlags.Poison));
		Assert.True(strong.ContainStates(ModifierState.CannotCombo) && !strong.ContainStates(ModifierState.CannotCombo | ModifierState.CannotCrit));
		Assert.True(Info("gloomy").IsStateAvoided(ModifierState.AvoidCrit) && !Info("gloomy").IsStateAvoided(ModifierState.CannotCrit));
	}

	[Fact]
	public void ModifierTriggersRunByKeyAndByEventType()
	{
		TestGame.NewGame();
		var context = ContextModel.Instance.GetContext();
		// Triggers run by name or by event type. Cursed's OnAdd moves to the street and its
		// game-start trigger back to the inn, while strong's OnAdd moves nothing.
		Info("cursed").TriggerEvent("OnAdd", context);
		Assert.Equal("street", MapModel.Instance.mUserData.CurRegionID);
		Info("cursed").TriggerEvent(CustomFunctionType.GameStartEvent, context);
		Assert.Equal("inn", MapModel.Instance.mUserData.CurRegionID);
		Info("strong").TriggerEvent("OnAdd", context);
		Assert.Equal("inn", MapModel.Instance.mUserData.CurRegionID);
	}

	[Fact]
	public void EditorEditsEffectsIDsAndTriggerChecks()
	{
		TestGame.NewGame();
		var info = new ModifierInfo { ID = "edited" };
		// Effect IDs count up from 0 within each list.
		info.AddAttackEffect();
		info.AddAttackEffect();
		info.AddDefenceEffect();
		Assert.Equal(new[] { 0, 1 }, info.AttackEffectList.ConvertAll(e => e.ID));
		info.AttackEffectList[1].ModifierID = "strong";
		info.DefenceEffectList[0].ModifierID = "strong";
		// The rename reports true when it changed a reference, so the second call, with nothing
		// left to rename, returns false.
		Assert.True(info.UpdateModifierID("strong", "mighty"));
		Assert.False(info.UpdateModifierID("strong", "mighty"));
		Assert.Equal(("mighty", "mighty"), (info.AttackEffectList[1].ModifierID, info.DefenceEffectList[0].ModifierID));
		// After effect 0 is removed, the next effect gets ID 2 rather than reusing 0.
		info.RemoveAttackEffect(0);
		info.AddAttackEffect();
		Assert.Equal(new[] { 1, 2 }, info.AttackEffectList.ConvertAll(e => e.ID));
		info.RemoveAttackEffect(0);
		info.RemoveAttackEffect(0);
		info.RemoveDefenceEffect(0);
		// Removing the last effect leaves the list null, not empty.
		Assert.Null(info.AttackEffectList);
		Assert.Null(info.DefenceEffectList);
		info.Properties = new System.Collections.Generic.List<AdditionalProperty> { new AdditionalProperty { Value = new VariableValue { Type = VariableValueType.Formular, value = "f1" } } };
		Assert.True(info.UpdateFormualrID("f1", "f2"));
		Assert.Equal("f2", info.Properties[0].Value.value);
		Assert.True(Info("cursed").ValidateTriggers());
		// An unknown function name makes validation fail and sets NeedFix. The name is set back so
		// the shared definition stays valid.
		Info("cursed").TriggerMap["OnAdd"].mActions[0].FuncType = "NoSuchFunction";
		Assert.False(Info("cursed").ValidateTriggers());
		Assert.True(Info("cursed").NeedFix);
		Info("cursed").TriggerMap["OnAdd"].mActions[0].FuncType = "Teleport";
	}

	[Fact]
	public void ColoursFollowTheFirstFlagInOrder()
	{
		TestGame.NewGame();
		// Each modifier's colour and text colour are chosen by the first of its flags in a fixed
		// order.
		Assert.Equal((new Color(0, 0.7058824f, 0.7058824f), Color.black), (Info("strong").GetModifierColor(), Info("strong").GetModifierTextColor()));
		Assert.Equal((new Color(0, 0.5882353f, 0), Color.white), (Info("cursed").GetModifierColor(), Info("cursed").GetModifierTextColor()));
		Assert.Equal((new Color(0.8196079f, 0.6196079f, 0.1490196f), Color.black), (Info("gloomy").GetModifierColor(), Info("gloomy").GetModifierTextColor()));
	}

	[Fact]
	public void CharacterStatsFollowItsModifiersWhileTheyLast()
	{
		TestGame.NewGame();
		var chr = CharacterModel.Instance.GetChrByID(105);
		// The base HP is 100, and each strong stack adds 10.
		chr.BaseValueMap[CharacterPropertyType.HP] = 100;
		// Two strong entries give 120.
		chr.AddModifier("strong", 30, 1);
		chr.AddModifier(0, "strong", 0, 5, 2);
		Assert.Equal(120, chr.GetMaxValue(CharacterPropertyType.HP));
		// A third strong entry leaves HP at 120.
		chr.AddModifier("strong", 30, 5);
		Assert.Equal(120, chr.GetMaxValue(CharacterPropertyType.HP));
		// Gloomy brings mood to -20.
		chr.AddModifier("gloomy", 15, 1);
		var list = new System.Collections.Generic.List<string>();
		chr.GetAllModifierInfoIDList(list);
		Assert.Equal(new[] { "strong", "gloomy" }, list);
		Assert.Equal(-20, chr.GetMaxValue(CharacterPropertyType.Mood));
		// One wait later gloomy is gone while HP stays at 120.
		TestGame.Wait(1);
		Assert.Equal(new[] { 120, 0 }, new[] { chr.GetMaxValue(CharacterPropertyType.HP), chr.GetMaxValue(CharacterPropertyType.Mood) });
		// After the second wait both strong entries are gone, HP is back to 100, and the modifier
		// list is empty.
		TestGame.Wait(1);
		Assert.Equal(new[] { 100, 0 }, new[] { chr.GetMaxValue(CharacterPropertyType.HP), chr.GetMaxValue(CharacterPropertyType.Mood) });
		Assert.Empty(chr.ModifierIDList);
	}

	[Fact]
	public void ModifierStatsComeBackWithALoadedSave()
	{
		TestGame.NewGame();
		IModel characters = CharacterModel.Instance, modifiers = ModifierModel.Instance;
		// One strong entry is saved, so after the new game and the load HP reads 110, which is 100
		// plus the restored 10.
		CharacterModel.Instance.GetChrByID(105).AddModifier("strong", 30, 1);
		characters.SaveGame("slot");
		modifiers.SaveGame("slot");
		TestGame.NewGame();
		var mods = new System.Collections.Generic.List<ulong>();
		// Modifiers are loaded before characters, and AfterLoadUserData runs last, after both.
		modifiers.LoadUserData("slot", mods, mods);
		characters.LoadUserData("slot", mods, mods);
		characters.AfterLoadUserData();
		Assert.Equal(110, CharacterModel.Instance.GetChrByID(105).GetMaxValue(CharacterPropertyType.HP));
	}

	[Fact]
	public void DiscipleToolTipShowsStatsWhereaboutsDutyRankAndNotes()
	{
		TestGame.NewGame();
		var chr = CharacterModel.Instance.GetChrByID(105);
		CharacterModel.Instance.mUserData.PlayerChrIDList.Add(105);
		// Raw stamina 45000 shows as "45", hunger 80 as "8", and mood 40 as "40". Martial level
		// 320 gives the rank shown.
		chr.SetStatRawValue(CharacterPropertyType.Stamina, 45000);
		chr.SetStatRawValue(CharacterPropertyType.Hunger, 80);
		chr.SetStatRawValue(CharacterPropertyType.Mood, 40);
		chr.MartialSkills["basic1"] = new MartialSkillData { Lvl = 320 };
		SchoolModel.Instance.GetWorkData(105).Dispatch = DispatchType.Introspection;
		var panel = UIManager.Instance.OpenUnique(PanelEnum.DiscipleToolTip, chr, true, false);
		string Text(string path) => panel.mContainer[path].TextMeshProUGUI.text;
		Assert.Equal(new[] { "和尚", "45", "8", "40", "小镇客栈", "闭关", "二流" }, new[] { Text("ChrNameText"), Text("StaminaText"), Text("FoodText"), Text("MoodText"), Text("PosText"), Text("StatusText"), Text("RankText") });
		Assert.Equal((false, false, true, false), (panel.mContainer["Root/ExtraRoot"].Active, panel.mContainer["InjuryTip"].Active, panel.mContainer["ClickTip1"].Active, panel.mContainer["ClickTip2"].Active));
		chr.InjuryMap = new System.Collections.Generic.Dictionary<string, InjuryData> { { "cut", new InjuryData { Status = InjuryStatus.Injury } } };
		chr.AddModifier("gloomy", 60, 1);
		chr.AddModifier("strong", 60, 1);
		// With the entity's location set to "hidden", the whereabouts label shows the
		// unknown-location text.
		MapEntityModel.Instance.GetEntityData("monk").LocationID = "hidden";
		// OpenUnique reuses the open tooltip, so the earlier panel variable reads the new state.
		// Mood drops from 40 to 20 through gloomy's -20.
		UIManager.Instance.OpenUnique(PanelEnum.DiscipleToolTip, chr, false, true);
		Assert.Equal(("下落不明", "20"), (Text("PosText"), Text("MoodText")));
		Assert.Equal((true, true, true, true), (panel.mContainer["Root/ExtraRoot"].Active, panel.mContainer["InjuryTip"].Active, panel.mContainer["MoodTip"].Active, panel.mContainer["ClickTip2"].Active));
		Assert.Equal("郁郁寡欢的样子", Text("MoodModifierNameList/0"));
		// Only gloomy is listed as a mood modifier; strong has no mood property.
		Assert.Equal(1, ((PanelDiscipleToolTip)panel).MoodModifierNameList.Count);
		// This class has no Dispose, so the test destroys the UI root itself.
		UnityEngine.Object.Destroy(UIManager.Instance.gameObject);
	}
}
