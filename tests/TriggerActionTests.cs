/*
 * Runs each trigger action of FunctionModel by building a one-action Trigger and executing it
 * through TriggerModel, ignoring events and conditions. RunIn turns plain C# values into
 * FunctionArg values, so each test reads like the call a trigger would make, and SetVariable
 * stores lists under trigger variable names that "$" arguments refer to. Each test starts a new
 * game with no battle set and checks the entity, map, battle, shop or store state that the action
 * leaves. TestGame.Wait advances time for actions that act later.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The trigger actions of FunctionModel.cs, each run as a trigger's action through TriggerModel.
/// </summary>
public class TriggerActionTests
{
	public TriggerActionTests()
	{
		TestGame.NewGame();
		BattleManager.Instance.Setting = null;
	}

	/// <summary>
	/// Run uses the context that ContextModel.GetContext returns, and RunIn uses one built by the
	/// caller.
	/// </summary>
	public static void Run(string funcType, params object[] args) => RunIn(ContextModel.Instance.GetContext(), funcType, args);

	/// <summary>Runs a trigger whose one action is funcType in context; "$x" names trigger variable x.</summary>
	public static void RunIn(Context context, string funcType, params object[] args)
	{
		var function = new CustomFunction { FuncType = funcType, ArgList = new List<FunctionArg>() };
		for (int i = 0; i < args.Length; i++)
		{
			var arg = new FunctionArg { ParamIndex = i };
			switch (args[i])
			{
				case int n: arg.ValueType = (int)FunctionValueType.Int; arg.IntValue = n; break;
				case float f: arg.ValueType = (int)FunctionValueType.Float; arg.FloatValue = f; break;
				case bool b: arg.ValueType = (int)FunctionValueType.Bool; arg.BoolValue = b; break;
				case CustomFunction nested: arg.ValueType = (int)FunctionValueType.Function; arg.FunctionValue = nested; break;
				case string s when s.StartsWith("$"): arg.ValueType = (int)FunctionValueType.Variable; arg.StringValue = s.Substring(1); break;
				default: arg.ValueType = (int)FunctionValueType.String; arg.StringValue = (string)args[i]; break;
			}
			function.ArgList.Add(arg);
		}
		// The trigger has no events or conditions, so only the action runs, and ExecuteIgnoreEvent
		// must return true.
		var trigger = new Trigger { ID = "Test", mEvents = new List<CustomFunction>(), mConditions = new List<CustomFunction>(), mActions = new List<CustomFunction> { function } };
		Assert.True(TriggerModel.Instance.ExecuteIgnoreEvent(trigger, context));
	}

	static MapEntityData Entity(string id) => MapEntityModel.Instance.GetEntityData(id);

	/// <summary>
	/// The list is wrapped in FunctionModel return data so the variable can hold any object.
	/// </summary>
	static void SetVariable(string id, object list)
	{
		var data = FunctionModel.Instance.GetReturnData();
		data.ObjectValue = list;
		TriggerModel.Instance.SetVariableValue(id, data);
	}

	[Fact]
	public void KillCharacterEntitiesSparesFightersAndQueuesSchoolMembers()
	{
		CharacterModel.Instance.mUserData.PlayerChrIDList.Add(102);
		// A battle is set up with character 101 as an enemy, so 101 is a fighter while the kill
		// actions run.
		MapModel.Instance.SetBattle(BattleType.Kill, "", new List<int> { 101 }, new List<int>(), false, true);
		// A map with no such entities changes nothing.
		Run("KillChrEntityInfoInMap", "nowhere", "bandit");
		Run("KillChrEntityInfoInMap", "town", "bandit");
		// bandit1's character is in the battle and survives, while bandit2 belongs to a player
		// character and is only queued in DestructionMap.
		Assert.NotNull(Entity("bandit1"));
		Assert.True(MapEntityModel.Instance.mUserData.DestructionMap.ContainsKey("bandit2"));
		Run("KillAllChrEntityInRegion", "town/inn");
		Assert.Null(Entity("monk"));
		// A region kill removes the entity and its ID from the region's list.
		Assert.DoesNotContain("monk", MapModel.Instance.mUserData.MapDataMap["town"].RegionDataDict["inn"].EntityIDList);
		// With the battle cleared, bandit1 is no longer spared.
		BattleManager.Instance.Setting = null;
		Run("KillAllChrEntityInMap", "town");
		Run("KillAllChrEntityInMap", "editmap");
		Assert.Null(Entity("bandit1"));
		Assert.Null(Entity("editmap_guard"));
		// Corpses are not character entities, so the map kill leaves corpse1.
		Assert.NotNull(Entity("corpse1"));
		TestGame.Wait(1f);
		// The queued bandit2 is gone after one second.
		Assert.Null(Entity("bandit2"));
	}

	[Fact]
	public void BattleActionsSetTheBattleWithItsRules()
	{
		SetVariable("Visits", new List<int> { 101, 102 });
		SetVariable("Party", new List<string> { "monk" });
		Run("BattleForKill", "duel", "$Visits", "$Party", false, true);
		var setting = BattleManager.Instance.Setting;
		// The log name gets the "0_" prefix, except when it is empty.
		Assert.Equal(("0_duel", BattleType.Kill, true, false), (setting.LogName, setting.Type, setting.NoEscape, setting.NoDeath));
		Assert.Equal(new[] { 101, 102 }, setting.EnemyIDList);
		// The party entity monk is expected to give assistant character 105.
		Assert.Equal(new[] { 105 }, setting.AssistantIDList);
		Assert.True(BattleManager.Instance.IsBattleEntity(105));
		BattleManager.Instance.Setting = null;
		Run("BattleForKillWithoutAssistant", "", "$Visits", "$Party", true, false);
		setting = BattleManager.Instance.Setting;
		Assert.Equal(("", false, true), (setting.LogName, setting.NoEscape, setting.NoDeath));
		Assert.Empty(setting.AssistantIDList);
		BattleManager.Instance.Setting = null;
		Run("BattleForCompete", "bout", 101, "monk", true);
		setting = BattleManager.Instance.Setting;
		Assert.Equal((BattleType.Compete, false), (setting.Type, setting.NoEscape));
		Assert.Equal(new[] { 105 }, setting.AssistantIDList);
	}

	[Fact]
	public void AddBattleActionTargetJoinsTheActingMoveOnce()
	{
		var self = new BattleEntity { ID = 1, CurrentAction = new BattleAction { ActionType = BattleActionType.Martial } };
		var target = new BattleEntity { ID = 2 };
		var manager = BattleManager.Instance;
		manager.EntityList.Clear();
		manager.EntityList.Add(self);
		manager.ActingEntity = self;
		manager.EntityViewMap[1] = new UnityEngine.GameObject().AddComponent<BattleEntityView>();
		var context = ContextModel.Instance.GetContext();
		context.SetObjectArg(ContextArgType.TargetBattleEntity, target);
		var getTarget = new CustomFunction { FuncType = "TargetBattleEntity", ArgList = new List<FunctionArg>() };
		// The acting entity's view is not in the pre-act state, so no target is added.
		RunIn(context, "AddBattleActionTarget", getTarget);
		Assert.Empty(self.CurrentAction.Targets);
		manager.EntityViewMap[1].CurrentState = new BattleEntityStatePreAct();
		// Run takes its context from GetContext, which lacks the target set here, so nothing is
		// added.
		Run("AddBattleActionTarget", getTarget);
		Assert.Empty(self.CurrentAction.Targets);
		self.GetResultData(2).TotalDamage = 9;
		RunIn(context, "AddBattleActionTarget", getTarget);
		// Adding the same target twice keeps one entry, and its earlier damage result is reset to
		// 0.
		RunIn(context, "AddBattleActionTarget", getTarget);
		Assert.Equal(new[] { target }, self.CurrentAction.Targets);
		Assert.Equal(0, self.GetResultData(2).TotalDamage);
		// ActingEntity is shared manager state, so it is cleared for later tests.
		manager.ActingEntity = null;
	}

	[Fact]
	public void PartyAssistantFollowerHostageAndBetrayal()
	{
		var entities = MapEntityModel.Instance;
		Run("SetAssistantEntity", true, "monk");
		Run("SetEntityFollowPlayer", "monk", true);
		Assert.Contains("monk", entities.mUserData.AssistantList);
		Assert.True(entities.IsFollower("monk"));
		// bandit1 becomes the hostage, and the attempt on bandit2 is ignored while bandit1 is
		// still a follower.
		Run("SetEntityTiedUp", true, "bandit1");
		Run("SetEntityTiedUp", true, "bandit2");
		Assert.Equal("bandit1", entities.mUserData.HostageID);
		Assert.Equal(EntityState.Normal, Entity("bandit2").State);
		entities.SetFollower("bandit1", false);
		// Once bandit1 no longer follows, tying bandit2 frees bandit1 and makes bandit2 the
		// hostage.
		Run("SetEntityTiedUp", true, "bandit2");
		Assert.Equal((EntityState.Normal, EntityState.TiedUp, "bandit2"), (Entity("bandit1").State, Entity("bandit2").State, entities.mUserData.HostageID));
		// Untying clears the hostage and follower state.
		Run("SetEntityTiedUp", false, "bandit2");
		Assert.Equal((EntityState.Normal, (string)null, false), (Entity("bandit2").State, entities.mUserData.HostageID, entities.IsFollower("bandit2")));
		CharacterModel.Instance.GetChrByID(105).AllianceID = 2;
		// A betrayal by monk sets its character's AllianceID to 0.
		Run("CharacterEntityBetrayAlliance", "monk");
		Assert.Equal(0, CharacterModel.Instance.GetChrByID(105).AllianceID);
	}

	[Fact]
	public void CharacterEntityPropertiesAreSetAndCleared()
	{
		var monk = (CharacterEntity)Entity("monk");
		foreach (EntityProperty property in Enum.GetValues(typeof(EntityProperty)))
		{
			// Every EntityProperty value must be settable and clearable on its own.
			Run("SetCharacterEntityProperty", "monk", true, (int)property);
			Assert.True(monk.HasProperty(property));
			Run("SetCharacterEntityProperty", "monk", false, (int)property);
			Assert.False(monk.HasProperty(property));
		}
	}

	[Fact]
	public void ShopItemsAndExchangeGoodsAreAdded()
	{
		Run("AddShopItem", "shopkeeper", "baozi", 1.5f, 2, 1, 3, 2);
		// An unknown item ID adds nothing.
		Run("AddShopItem", "shopkeeper", "nothing", 1f, 1, 1, 1, 1);
		var item = Assert.Single(ShopModel.Instance.GetShopData("shopkeeper").CustomItemList);
		// The single item is marked Dirty, and the 1.5 passed comes out as a probability of 1.
		Assert.Equal(("baozi", 1, 1, 3, 1f, 1, true), (item.InfoID, item.Season, item.MinAmount, item.MaxAmount, item.Probability, item.Quality, item.Dirty));
		Run("AddExchangeGoods_NumericPoint", "storekeeper", "tiejian", 3, 100, 5, 2, "GameStart", "msg");
		Run("AddExchangeGoods_FormularPoint", "storekeeper", "tiejian", 1, "f1", 1, 2, "GameStart", "msg");
		Run("AddExchangeGoodsUnconditional_NumericPoint", "storekeeper", "baozi", 4, 10, 0, 1);
		Run("AddExchangeGoodsUnconditional_FormularPoint", "storekeeper", "baozi", 4, "f2", 0, 1);
		// This call names a different store, so storekeeper still has four goods.
		Run("AddExchangeGoods_NumericPoint", "shopkeeper", "tiejian", 3, 100, 5, 2, "GameStart", "msg");
		// AddStoreData returns the store that already exists, and unconditional goods have no
		// TriggerID.
		var goods = PointStoreModel.Instance.AddStoreData("storekeeper").GoodsList;
		Assert.Equal(4, goods.Count);
		Assert.Equal((3, 100, 2, 2, "GameStart", "msg", true), (goods[0].Stock, goods[0].Point, goods[0].MinQuality, goods[0].MaxQuality, goods[0].TriggerID, goods[0].Msg, goods[0].CreateByTrigger));
		Assert.Equal(("f1", "GameStart"), (goods[1].PointFormula, goods[1].TriggerID));
		Assert.Equal((10, (string)null), (goods[2].Point, goods[2].TriggerID));
		Assert.Equal("f2", goods[3].PointFormula);
	}

	[Fact]
	public void TemporaryValuesAndDestructTime()
	{
		Run("SetEntityTempValue", "monk", (int)EntityTempValue.DestructTime, 50);
		Assert.True(Entity("monk").TryGetTemporaryValue(EntityTempValue.DestructTime, out int value) && value == 50);
		Run("RemoveEntityTempValue", "monk", (int)EntityTempValue.DestructTime);
		Assert.False(Entity("monk").TryGetTemporaryValue(EntityTempValue.DestructTime, out _));
		// A destruct time of 2 keeps the entity through the first second and removes it after the
		// second.
		Run("SetEntityDestructTime", "monk", 2);
		Assert.True(Entity("monk").TryGetTemporaryValue(EntityTempValue.DestructTime, out value) && value == 2);
		TestGame.Wait(1f);
		Assert.NotNull(Entity("monk"));
		TestGame.Wait(1f);
		Assert.Null(Entity("monk"));
	}

	[Fact]
	public void TeleportsAndEntityMoves()
	{
		var map = MapModel.Instance;
		Run("Teleport", "town/inn");
		Assert.Equal(("town", "inn"), (map.mUserData.CurMapID, map.mUserData.CurRegionID));
		Run("DelayedTeleport", "town/street", 2);
		// The one-second teleport lands first and the two-second one later, after which the player
		// is Idle again.
		Run("DelayedTeleport", "town/inn", 1);
		Assert.True(map.HasState(MapPlayerState.Teleporting));
		TestGame.Wait(1f);
		Assert.Equal("inn", map.mUserData.CurRegionID);
		TestGame.Wait(1f);
		Assert.Equal(("street", MapPlayerState.Idle), (map.mUserData.CurRegionID, map.mUserData.State));
		Run("MoveEntity", "monk", "town/street");
		Assert.Contains("monk", map.mUserData.MapDataMap["town"].RegionDataDict["street"].EntityIDList);
		Assert.DoesNotContain("monk", map.mUserData.MapDataMap["town"].RegionDataDict["inn"].EntityIDList);
		// MoveEntity does not set an origin.
		Assert.Null(Entity("monk").OriginRegionID);
		Run("MoveEntityAndSetOriginPosition", "monk", "town/inn");
		// An unknown region leaves the origin null.
		Run("SetOriginLocation", "bandit1", "town/nowhere");
		Run("SetOriginLocation", "bandit2", "town/inn");
		Assert.Equal(("inn", "inn", (string)null, "inn"), (Entity("monk").RegionID, Entity("monk").OriginRegionID, Entity("bandit1").OriginRegionID, Entity("bandit2").OriginRegionID));
	}

	[Fact]
	public void StopCorpseDecayingSwitchesDecay()
	{
		// The argument works the other way round: false stops the decay and true lets it resume.
		Run("StopCorpseDecaying", false, "corpse1");
		Assert.True(Entity("corpse1").GetTarget<CorpseData>().StopDecay);
		Run("StopCorpseDecaying", true, "corpse1");
		Assert.False(Entity("corpse1").GetTarget<CorpseData>().StopDecay);
	}
}
