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
		Info("mourning").SetShortName("长长的哀悼");
		Assert.Equal("长长的哀", Info("mourning").GetShortName());
		Assert.Null(Info("none"));
		Assert.Equal("mourning", ModifierModel.Instance.GetStaticModifierID("RelativeDie"));
	}

	[Fact]
	public void DescriptionsListPropertiesStatesAndImmunities()
	{
		TestGame.NewGame();
		Assert.Equal("·<indent=1em>3分钟内获得[<color=#00ffff>力大无穷</color>]效果：\n更强\nHP+10\nMP-5", Info("strong").GetPropertyDesc("更强", 3, false));
		Assert.Equal("·<indent=1em>进入战斗后获得[<color=#ff0000>郁郁寡欢的样子</color>]效果：\nMood-20", Info("gloomy").GetPropertyDesc("", 0, true));
		var sb = new StringBuilder();
		Info("strong").GetDetails(sb);
		Assert.Equal("增加HP10，减少MP5，附带[无法连击]效果", sb.ToString());
		Info("gloomy").GetDetails(sb);
		Assert.Equal("减少Mood20，不受[免暴击]影响，免疫<color=#FF00A5>力大无穷</color>效果", sb.ToString());
	}

	[Fact]
	public void FlagChecksNeedEveryBitAsked()
	{
		TestGame.NewGame();
		var strong = Info("strong");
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
		info.AddAttackEffect();
		info.AddAttackEffect();
		info.AddDefenceEffect();
		Assert.Equal(new[] { 0, 1 }, info.AttackEffectList.ConvertAll(e => e.ID));
		info.AttackEffectList[1].ModifierID = "strong";
		info.DefenceEffectList[0].ModifierID = "strong";
		Assert.True(info.UpdateModifierID("strong", "mighty"));
		Assert.False(info.UpdateModifierID("strong", "mighty"));
		Assert.Equal(("mighty", "mighty"), (info.AttackEffectList[1].ModifierID, info.DefenceEffectList[0].ModifierID));
		info.RemoveAttackEffect(0);
		info.AddAttackEffect();
		Assert.Equal(new[] { 1, 2 }, info.AttackEffectList.ConvertAll(e => e.ID));
		info.RemoveAttackEffect(0);
		info.RemoveAttackEffect(0);
		info.RemoveDefenceEffect(0);
		Assert.Null(info.AttackEffectList);
		Assert.Null(info.DefenceEffectList);
		info.Properties = new System.Collections.Generic.List<AdditionalProperty> { new AdditionalProperty { Value = new VariableValue { Type = VariableValueType.Formular, value = "f1" } } };
		Assert.True(info.UpdateFormualrID("f1", "f2"));
		Assert.Equal("f2", info.Properties[0].Value.value);
		Assert.True(Info("cursed").ValidateTriggers());
		Info("cursed").TriggerMap["OnAdd"].mActions[0].FuncType = "NoSuchFunction";
		Assert.False(Info("cursed").ValidateTriggers());
		Assert.True(Info("cursed").NeedFix);
		Info("cursed").TriggerMap["OnAdd"].mActions[0].FuncType = "Teleport";
	}

	[Fact]
	public void ColoursFollowTheFirstFlagInOrder()
	{
		TestGame.NewGame();
		Assert.Equal((new Color(0, 0.7058824f, 0.7058824f), Color.black), (Info("strong").GetModifierColor(), Info("strong").GetModifierTextColor()));
		Assert.Equal((new Color(0, 0.5882353f, 0), Color.white), (Info("cursed").GetModifierColor(), Info("cursed").GetModifierTextColor()));
		Assert.Equal((new Color(0.8196079f, 0.6196079f, 0.1490196f), Color.black), (Info("gloomy").GetModifierColor(), Info("gloomy").GetModifierTextColor()));
	}
}
