/*
 * Tests the battle's attack, defence and terrain effects and the technique detail sheet, all
 * driven by the "taiji" technique config that a new game loads. Each test resets through
 * NewBattle, builds entities with Entity and a context with Ctx that names the caster and the
 * target, and the effects read both roles in CheckCondition and ApplyEffect. Many asserts depend
 * on their order, because applying an effect can start its cooldown, use up a one-time effect or
 * change the entity state that the next check reads.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class BattleEffectTests
{
	/// <summary>
	/// Looked up again on every access, so it always reflects the game that TestGame.NewGame built
	/// most recently.
	/// </summary>
	static MartialSkillInfo Taiji => MartialSkillModel.Instance.GetMartialSkillInfo("taiji");

	static BattleManager Battle => BattleManager.Instance;

	/// <summary>A new game with an empty battlefield.</summary>
	static void NewBattle()
	{
		// A new game comes first, then the battle lists are cleared, so entities and descriptions
		// left by an earlier test never reach exact-match asserts such as the one on
		// BattleDescList.
		TestGame.NewGame();
		Battle.EntityList.Clear();
		Battle.BattleDescList.Clear();
		Battle.TriggerEffectList.Clear();
	}

	/// <summary>An entity with 100 HP and 50 MP at (x, 0), casting taiji's first move, as the battle sets it up.</summary>
	static BattleEntity Entity(int id, int team, int x)
	{
		// The name is the prefix plus the id, so id 1 becomes "侠1", the name the revive
		// description asserts on.
		var chr = new Character { ID = id, Name = "侠" + id };
		chr.BaseValueMap[CharacterPropertyType.HP] = 100;
		chr.BaseValueMap[CharacterPropertyType.MP] = 50;
		// Every entity stands on row 0, so the distance between two entities is just their x
		// difference; the counter test leaves range by moving the caster from x=1 to x=3.
		var entity = new BattleEntity { ID = id, Team = team, Chr = chr, Position = new Vector2Int(x, 0),
			CurrentAction = new BattleAction { ActionType = BattleActionType.Martial, AtkMartialInfo = Taiji, AtkMoveInfo = Taiji.GetMoveInfo("m1") } };
		Battle.EntityList.Add(entity);
		// Registers a bare view under the same id, so every entity created here has an entry in
		// EntityViewMap.
		Battle.EntityViewMap[id] = new GameObject().AddComponent<BattleEntityView>();
		return entity;
	}

	/// <summary>
	/// Takes a context from ContextModel and sets both roles; swapping the arguments swaps who
	/// counts as the attacker.
	/// </summary>
	static Context Ctx(BattleEntity caster, BattleEntity target)
	{
		var ctx = ContextModel.Instance.GetContext();
		ctx.SetObjectArg(ContextArgType.CasterBattleEntity, caster);
		ctx.SetObjectArg(ContextArgType.TargetBattleEntity, target);
		return ctx;
	}

	[Fact]
	public void ConvertReadsEffectsWithTheirDefaults()
	{
		// Enums arrive as numeric codes; TriggerType and CooldownType are absent from the JSON and
		// must come back as the defaults asserted below, while RequireResult [1,2] folds into the
		// flags value Critical | Dodge.
		var attack = AttackEffect.Convert(JsonMapper.ToObject(
			"{\"ID\":3,\"EffectType\":3,\"Cooldown\":2,\"RequireResult\":[1,2],\"RequireAction\":[1],\"EffectValue\":0.25}"));
		Assert.Equal(AttackEffectType.ChangeDamageFactor, attack.EffectType);
		Assert.Equal(AttackEffectTriggerType.OnMoveCast, attack.TriggerType);
		Assert.Equal(EffectCooldownType.Round, attack.CooldownType);
		Assert.Equal(BattleActionResult.Critical | BattleActionResult.Dodge, attack.OptionalResult);
		Assert.Equal(new[] { BattleActionType.Martial }, attack.RequireAction);
		Assert.Equal(0.25f, attack.EffectValue.GetFloatValue(null));

		// Here EffectValue is an object holding Type and a string value, not a bare number, and
		// both forms must parse; the last assert shows that each Convert call, even on "{}", hands
		// out the next unique id.
		var defence = DefenceEffect.Convert(JsonMapper.ToObject(
			"{\"ID\":1,\"EffectValue\":{\"Type\":0,\"value\":\"3\"},\"ChokeTexts\":[\"a\",\"b\"],\"RequireResult\":[2]}"));
		Assert.Equal(BattleDamageType.Special, defence.DamageType);
		Assert.Equal(new[] { "a", "b" }, defence.ChokeTexts);
		Assert.Equal(BattleActionResult.Dodge, defence.OptionalResult);
		Assert.Equal(3, defence.EffectValue.GetValue());
		Assert.Equal(defence.GetUniqueID() + 1, DefenceEffect.Convert(JsonMapper.ToObject("{}")).GetUniqueID());
	}

	[Fact]
	public void AttackEffectsFireByTheirRulesAndChangeTheHit()
	{
		NewBattle();
		BattleEntity self = Entity(1, 0, 0), target = Entity(2, 1, 1);
		var ctx = Ctx(self, target);
		var (power, drain, bind) = (Taiji.AttackEffectList[0], Taiji.AttackEffectList[1], Taiji.AttackEffectList[2]);
		// The second argument alone decides power here: 0 fails and 1 passes. Drain waits for the
		// countdown flag "Secret", and bind waits for a Critical result in result data 2.
		Assert.False(power.CheckCondition(ctx, 0));
		Assert.True(power.CheckCondition(ctx, 1));
		Assert.False(drain.CheckCondition(ctx, -1));
		TriggerModel.Instance.SetCountdownFlag("Secret", 2);
		Assert.True(drain.CheckCondition(ctx, -1));
		Assert.False(bind.CheckCondition(ctx, -1));
		self.GetResultData(2).Result = BattleActionResult.Critical;
		Assert.True(bind.CheckCondition(ctx, -1));

		// Applying power sets the extra waigong factor to 0.5, adds its text to the descriptions
		// and stores the "EffectAction" trigger as CurTrigger in the context; the check with 1
		// then fails, so applying blocks the effect from firing again.
		power.ApplyEffect(self, target, ctx);
		Assert.Equal(0.5f, self.GetResultData(2).ExtraWaigongDamageFactor);
		Assert.Equal(new[] { "劲力暴涨" }, Battle.BattleDescList);
		Assert.Same(TriggerModel.Instance.GetTrigger("EffectAction"), ctx.GetObjectArg<Trigger>(ContextArgType.CurTrigger));
		Assert.False(power.CheckCondition(ctx, 1));
		drain.ApplyEffect(self, target, ctx);
		bind.ApplyEffect(self, target, ctx);
		// Drain costs 10 MP and bind queues exactly one post-target modifier, "buff-undead", with
		// duration 2 and stack 3.
		var modifier = Assert.Single(self.GetResultData(2).PostTargetModifierList);
		Assert.Equal((10, "buff-undead", 2, 3), (self.GetResultData(2).LostMP, modifier.InfoID, modifier.Duration, modifier.Stack));
		// Bind fails once the action is no longer a martial move.
		self.CurrentAction.ActionType = BattleActionType.CommonAction;
		Assert.False(bind.CheckCondition(ctx, -1));
	}

	[Fact]
	public void DefenceEffectsReviveCutDamageAndCounter()
	{
		NewBattle();
		BattleEntity self = Entity(1, 0, 0), caster = Entity(2, 1, 1), ally = Entity(3, 0, 2);
		var ctx = Ctx(caster, self);
		var (revive, soften, counter) = (Taiji.DefenceEffectList[0], Taiji.DefenceEffectList[1], Taiji.DefenceEffectList[2]);
		// Revive only passes on a dead entity; it restores 50 of the 100 HP, writes a description
		// and leaves the "OnRevive" trigger disabled.
		Assert.False(revive.CheckCondition(ctx, -1));
		self.Die(2, false);
		Assert.True(revive.CheckCondition(ctx, -1));
		revive.ApplyEffect(self, caster, ctx);
		Assert.Equal((true, 50), (self.IsAlive, self.Chr.GetCurrentValue(CharacterPropertyType.HP)));
		Assert.Equal(new[] { "侠1复起" }, Battle.BattleDescList);
		Assert.False(TriggerModel.Instance.IsTriggerEnabled("OnRevive"));

		// Soften needs pending damage data and a caster from the other team; with the ally as
		// caster it fails. It cuts 100 damage to 70 and then refuses a second time.
		Assert.False(soften.CheckCondition(ctx, -1));
		self.CurrentDamageData = new ReceivedDamageData { Damage = 100 };
		Assert.False(soften.CheckCondition(Ctx(ally, self), -1));
		Assert.True(soften.CheckCondition(ctx, -1));
		soften.ApplyEffect(self, caster, ctx);
		Assert.Equal(70, self.CurrentDamageData.Damage);
		Assert.False(soften.CheckCondition(ctx, -1));

		// Counter queues the caster with factor 0.5; once the caster moves to x=3 it is out of
		// range and the check fails.
		Assert.True(counter.CheckCondition(ctx, -1));
		counter.ApplyEffect(self, caster, ctx);
		Assert.Equal(new KeyValuePair<BattleEntity, float>(caster, 0.5f), Assert.Single(self.CounterAttackList));
		caster.Position = new Vector2Int(3, 0);
		Assert.False(counter.CheckCondition(ctx, -1));
		self.Die(2, false);
		// A second death is not revived, so revive fires only once per battle.
		Assert.False(revive.CheckCondition(ctx, -1));
	}

	[Fact]
	public void EveryEffectTypeRunsFromItsConfig()
	{
		NewBattle();
		BattleEntity self = Entity(1, 0, 0), target = Entity(2, 1, 1);
		Entity(3, 1, 2);
		// AtkMartialData is set because the effects driven below read the caster's taiji data; a
		// Critical result with 10 move damage and HP lowered to 10 give them their inputs.
		self.CurrentAction.AtkMartialData = new MartialSkillData { ID = "taiji" };
		var result = self.GetResultData(2);
		(result.Result, result.MoveDamage) = (BattleActionResult.Critical, 10);
		self.Chr.SetStatRawValue(CharacterPropertyType.HP, 10);
		var ctx = Ctx(self, target);
		// Builds one attack effect per enum value, all with value 0.5, and applies each one whose
		// check passes; together they must leave the caster at 60 HP and the target dead.
		foreach (AttackEffectType type in System.Enum.GetValues(typeof(AttackEffectType)))
		{
			var effect = new AttackEffect { EffectType = type, TriggerType = AttackEffectTriggerType.OnMoveCast, RequireAction = new List<BattleActionType> { BattleActionType.Martial }, EffectValue = new VariableValue { value = "0.5" } };
			if (effect.CheckCondition(ctx, -1))
				effect.ApplyEffect(self, target, ctx);
		}
		Assert.Equal((60, false), (self.Chr.GetCurrentValue(CharacterPropertyType.HP), target.IsAlive));

		// The target is revived and the context gets an action result of 10 total damage for the
		// defence effects to read.
		target.Revive();
		ctx.SetObjectArg(ContextArgType.BattleActionResult, new BattleActionResultData { TotalDamage = 10 });
		foreach (DefenceEffectType type in System.Enum.GetValues(typeof(DefenceEffectType)))
		{
			// The types from Revive to FatalDamageInvalid only pass on a dead target, so the
			// target is killed first. Damage is reset to 30 each round so every type sees the same
			// hit, and each one must pass and leave the target alive.
			if (type >= DefenceEffectType.Revive && type <= DefenceEffectType.FatalDamageInvalid)
				target.Die(1, false);
			target.CurrentDamageData = new ReceivedDamageData { Damage = 30 };
			var effect = new DefenceEffect { EffectType = type, EffectValue = new VariableValue { value = "3" } };
			Assert.True(effect.CheckCondition(ctx, -1));
			effect.ApplyEffect(target, self, ctx);
			Assert.True(target.IsAlive);
		}
		target.Die(1, false);
		target.CurrentDamageData = null;
		// Without damage data, FatalDamageRedirection refuses, and Dodge refuses when the caster
		// is null.
		Assert.False(new DefenceEffect { EffectType = DefenceEffectType.FatalDamageRedirection }.CheckCondition(ctx, -1));
		Assert.False(new DefenceEffect { EffectType = DefenceEffectType.Dodge }.CheckCondition(Ctx(null, target), -1));
		// The loop leaves exactly one modifier on the target, "buff-undead" with duration 3, and a
		// description of the 30 fatal damage that was cancelled.
		var undead = ModifierModel.Instance.GetModifier(Assert.Single(target.Chr.ModifierIDList));
		Assert.Equal(("buff-undead", 3), (undead.InfoID, undead.Duration));
		Assert.Contains("侠2化解了30点致命伤害", Battle.BattleDescList);
	}

	[Fact]
	public void EffectTextsShowLocksChokepointsAndModifierValues()
	{
		TestGame.NewGame();
		var texts = new List<string>();
		// The third argument is the chokepoint level reached: at 0 the chokepoint line is grey,
		// and at 1 it takes the unlocked colour.
		Taiji.AttackEffectList[0].GetDesc(Taiji, 0, texts);
		Assert.Equal(new[] { "（1重解锁）伤害提高五成，冷却3回合", "<color=#808080>·<indent=1em>突破瓶颈1：更猛</indent></color>" }, texts);
		texts.Clear();
		Taiji.AttackEffectList[0].GetDesc(Taiji, 1, texts);
		Assert.Equal("<color=#A4D2BA>·<indent=1em>突破瓶颈1：更猛</indent></color>", texts[1]);
		// A modifier's custom value "k" fills the defence description, so 3 becomes "减伤3成".
		var modifier = new Modifier { CustomValueMap = new Dictionary<string, VariableValue> { ["k"] = new VariableValue { value = "3" } } };
		Assert.Equal("减伤3成", Taiji.DefenceEffectList[1].GetDesc(modifier));
		// "[Probability]" is replaced by the probability as a percent, 0.25 as 25;
		// SetTempProbability overrides the stored value, so 1 shows as 100.
		var (attack, defence) = (new AttackEffect { Desc = "[Probability]%", Probability = 0.25f }, new DefenceEffect { Desc = "[Probability]%", Probability = 0.3f });
		Assert.Equal(("25%", "30%"), (attack.GetDesc(), defence.GetDesc()));
		attack.SetTempProbability(1f);
		Assert.Equal("100%", attack.GetDesc());
	}

	[Fact]
	public void TerrainEffectsTriggerForTheirTeamsUpToTheirLimit()
	{
		NewBattle();
		CharacterModel.Instance.mUserData.LeaderChrID = 101;
		var fireKey = new CompoundKey { ID = "fire" };
		// The fire template passes trigger validation; the broken template fails it and is flagged
		// NeedFix.
		Assert.True(BattleModel.Instance.TryGetTerrainEffectTemplate(fireKey, out var fire));
		BattleModel.Instance.TryGetTerrainEffectTemplate(new CompoundKey { ID = "broken" }, out var broken);
		Assert.Equal((true, false, true), (fire.ValidateTriggers(), broken.ValidateTriggers(), broken.NeedFix));
		var instance = new TerrainEffectInstance { ID = 7, TemplateID = fireKey, OwnerID = 1 };
		// Custom values are kept per index and name: the int getter gives 2 for the stored 2.7, a
		// separate index keeps its own 9, and an unknown name reads as 0.
		instance.SetCustomValue(0, "burn", 2.7f);
		instance.SetCustomValue(5, "burn", 9);
		Assert.Equal((2, 2.7f, 9, 0), (instance.GetCustomValue(0, "burn"), instance.GetCustomFloatValue(0, "burn"), instance.GetCustomValue(5, "burn"), instance.GetCustomValue(0, "x")));
		Assert.Equal(("烈火", "山贼甲的火，已烧2次", "山贼甲的火，已烧0次"), (fire.GetName(), fire.GetFormatDesc(instance), fire.GetFormatDesc(null)));

		BattleEntity owner = Entity(1, 0, 0), ally = Entity(2, 0, 1), enemy = Entity(3, 1, 2);
		Battle.TerrainEffectList.Add(instance);
		var ctx = Ctx(owner, enemy);
		// An ally entering and an enemy leaving do not count; only the enemy entering triggers, so
		// the count is 1.
		instance.TriggerEvent(TerrainEffectEvent.Enter, ally, ctx);
		instance.TriggerEvent(TerrainEffectEvent.Leave, enemy, ctx);
		instance.TriggerEvent(TerrainEffectEvent.Enter, enemy, ctx);
		Assert.Equal(1, instance.TriggeredCount);
		// An instance whose owner id matches no entity never triggers.
		var ownerless = new TerrainEffectInstance { ID = 8, TemplateID = fireKey, OwnerID = 42 };
		ownerless.TriggerEvent(TerrainEffectEvent.Enter, enemy, ctx);
		Assert.Equal(0, ownerless.TriggeredCount);
		Assert.Single(Battle.TerrainEffectList);
		// The second trigger reaches the template's limit and removes the instance from
		// TerrainEffectList.
		instance.TriggerEvent(TerrainEffectEvent.Enter, enemy, ctx);
		Assert.Empty(Battle.TerrainEffectList);

		// Cell 5 is registered so the cell-targeted spawn can find it; spawns on entity 3 and on
		// cell 5 are recorded, while the one for the absent entity 42 adds nothing.
		Battle.mGrid.CellMap[5] = new GameObject().AddComponent<BattleGridCell>();
		new DelayedEffectSpawnData { ID = 9, IsNativeEffect = true, SpawnOnEntity = true, SpawnTargetID = 3, EffectName = "fire.prefab" }.Spawn();
		new DelayedEffectSpawnData { ID = 9, SpawnTargetID = 5, EffectName = "smoke" }.Spawn();
		new DelayedEffectSpawnData { ID = 9, SpawnOnEntity = true, SpawnTargetID = 42, EffectName = "gone" }.Spawn();
		Assert.Equal(new[] { "fire.prefab", "smoke" }, Battle.TriggerEffectList.Select(kv => kv.Value));
	}

	[Fact]
	public void TechniqueSheetShowsTheTechniqueForACharacter()
	{
		NewBattle();
		var chr = CharacterModel.Instance.GetChrByID(101);
		// The mana cost stats and skill level 5 with chokepoint 1 feed the factor values and the
		// move MP cost shown on the sheet.
		chr.BaseValueMap[CharacterPropertyType.BaseManaCost] = 20;
		chr.BaseValueMap[CharacterPropertyType.MPCostFactor] = 10;
		chr.MartialSkills["taiji"] = new MartialSkillData { ID = "taiji", Lvl = 5, Chokepoint = 1 };
		var ui = new GameObject("Sheet").AddComponent<MartialDetailUI>();
		ui.Init(new TransformContainer(ui.transform));
		ui.ShowInfo(101, Taiji);
		Assert.Equal(("<color=#00ff00>太极拳</color>", "中乘", "拳掌", "刚（克柔，被柔克）"),
			(ui.MartialNameText.text, ui.MartialGradeText.text, ui.MartialTypeText.text, ui.FeatureText.text));
		string Text(ItemList list, int i, string path) => new TransformContainer(list.GetItem(i))[path].TextMeshProUGUI.text;
		Assert.Equal(("3(<color=#80ff80>15</color>)", "200(<color=#80ff80>10%</color>)"), (Text(ui.mFactorList, 0, "Value"), Text(ui.mFactorList, 1, "Value")));
		Assert.Equal(6, ui.EffectRoot.childCount);
		Assert.Equal("伤害提高五成，冷却3回合", Text(ui.InfoItemList, 0, "Desc"));
		Assert.Equal(("<color=#00ffff>揽雀尾</color>", "26", "2"), (Text(ui.MoveItemList, 0, "Name"), Text(ui.MoveItemList, 0, "MP"), Text(ui.MoveItemList, 0, "MoveCoolDown")));
		// Once the character stands on the battlefield and MPCostFactor is 0, a second ShowInfo
		// shows the first move's cost as 24 instead of 26.
		Battle.EntityList.Add(new BattleEntity { ID = 8, Chr = chr });
		chr.BaseValueMap[CharacterPropertyType.MPCostFactor] = 0;
		ui.ShowInfo(101, Taiji);
		Assert.Equal("24", Text(ui.MoveItemList, 0, "MP"));
	}
}
