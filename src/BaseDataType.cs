/*
 * Plain enums that name the categories the game passes around: equipment slots and kinds, map
 * exits, forest jobs, text placeholders, formula tokens, trigger-function argument and return
 * kinds, data folders and data kinds, difficulty, resources, load stages and guides. They hold no
 * state and run no code. Members with a Description carry a Chinese display label that can be read
 * through System.ComponentModel. ToolTip, HideInEditor and CustomFlag attach further metadata to
 * members. Where an enum ends in Count, its value equals the number of real members before it.
 */
using System.ComponentModel;

public enum EquipmentPosition
{
	[Description("武器")]
	Weapon = 0,
	[Description("衣服")]
	Body,
	[Description("宝物")]
	Special,
	[Description("护甲")]
	Armor, 
	[Description("工具")]
	Tool,

	/// <summary>
	/// Count has no Description and follows Tool (4), so it is 5, the number of slots.
	/// </summary>
	Count,
}

public enum EquipmentType
{
	/// <summary>
	/// Every member is pinned, so reordering keeps these values, and 00 is plain 0. Names overlap
	/// with EquipmentPosition but the numbers differ: EquipmentType.Armor is 7 while
	/// EquipmentPosition.Armor is 3, so a numeric cast between the two enums does not map Armor to
	/// Armor.
	/// </summary>
	Cloth = 00,
    Special = 1,
    Gloves = 2,
    Sword = 3,
    Blade = 4,
    Staff = 5,
    Hidden = 6,
    Armor = 7,
    Tool = 8,
    Count = 9,
}

public enum EscortEventEffectType
{
	/// <summary>
	/// None is 0, so a default-valued field of this type means no effect.
	/// </summary>
	None,
	Distance,
	CargoValue,
	Prestige,
}

public enum ExitType
{
    Normal,	//正常判断
    PassDependsFlag,	//通过标志判断
    ShowDependsFlag,	//显示标志判断
    HideDependsFlag,	//隐藏标志判断
}

public enum FairylandState
{
	/// <summary>
	/// Close is 0, so an unset FairylandState reads as closed.
	/// </summary>
	[Description("关闭")]
	Close,
	[Description("开启")]
	Open,
	[Description("完成")]
	Finish,
}

public enum FoodProperty
{
	/// <summary>
	/// Count is the only member, so its value is 0 and no properties are listed.
	/// </summary>
	Count,
}

public enum ForestWorkStatus
{
	Head,		//单位头顶 等待分配工作
	Searching,	//走向目的地
	Working,	//工作中

	Count,
}

public enum ForestWorkType
{
	Cutdown,
	Hunt,
	Gather,

	Count,
}

public enum FormatParamType
{
	/// <summary>
	/// Only ENTITY and PLAYER are pinned, and every later member counts on from PLAYER = 1. For
	/// example, REGION is 2, IT is 8 and SURNAME is 28, so inserting a member anywhere shifts all
	/// that follow. Each ToolTip lists, in Chinese, the texts where that placeholder may appear.
	/// </summary>
	[ToolTip("可用于以下文本：\n·<indent=1em>角色特性描述中，表示角色姓名</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC的姓名</indent>\n·<indent=1em>实体编辑器的文本中，表示实体自身名字</indent>\n·<indent=1em>实体交互的进度文本中，表示被交互的实体名字</indent>\n·<indent=1em>任务编辑器的任务文本中，表示关联实体的名字</indent>")]
	ENTITY = 0,
	[ToolTip("可用于以下文本：\n·<indent=1em>物品使用文本中，表示使用物品的角色姓名</indent>\n·<indent=1em>角色背景的描述中，表示角色人称代词</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息”、“添加队列消息（指定NPC）”、“显示游戏消息”、“显示游戏消息（指定NPC）”和“显示带消息类型的游戏消息”中，优先表示触发玩家角色姓名，否则表示掌门姓名</indent>\n·<indent=1em>实体编辑器的文本中，表示掌门姓名</indent>\n·<indent=1em>实体交互的进度文本中，表示发起交互的玩家角色姓名</indent>\n·<indent=1em>任务编辑器的任务文本中，表示掌门姓名</indent>")]
	PLAYER = 1,
	/// <summary>
	/// Members marked HideInEditor still take a value in the numbering, so removing one renumbers
	/// everything after it.
	/// </summary>
	[HideInEditor]
	REGION,
	[HideInEditor]
	MAP,
	[HideInEditor]
	Dress,
	[HideInEditor]
	Carry,
	[HideInEditor]
	Armor,
	[HideInEditor]
	Weapon,
	[ToolTip("可用于以下文本：\n·<indent=1em>状态效果的描述中，表示拥有此效果的角色的人称代词</indent>\n·<indent=1em>毒性的描述文本中，表示中毒角色的人称代词</indent>\n·<indent=1em>实体编辑器的文本中，表示掌门的人称代词</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息”、“添加队列消息（指定NPC）”、“显示游戏消息”、“显示游戏消息（指定NPC）”和“显示带消息类型的游戏消息”中，优先表示触发玩家角色人称代词，否则表示掌门人称代词</indent>\n·<indent=1em>任务编辑器的任务文本中，表示掌门的人称代词</indent>")]
	IT,
	[ToolTip("可用于以下文本：\n·<indent=1em>地图编辑器的地图名字、地点名字、地点描述中，表示玩家门派名字</indent>\n·<indent=1em>实体编辑器的文本中，表示玩家门派名字</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息”、“添加队列消息（指定NPC）”、“显示游戏消息”、“显示游戏消息（指定NPC）”和“显示带消息类型的游戏消息”中，表示玩家门派名字</indent>\n·<indent=1em>任务编辑器的任务文本中，表示玩家门派名字</indent>")]
	School,
	[ToolTip("可用于以下文本：\n·<indent=1em>物品使用文本中，表示使用的物品</indent>\n·<indent=1em>实体交互的进度文本中，表示选择的物品</indent>")]
	ITEM,
	[ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC对掌门的尊称，随好感度变化</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC对触发玩家角色或掌门的尊称，随好感度变化</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC对掌门的尊称，随好感度变化</indent>")]
	RESPECT,
    [ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC对掌门的蔑称</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC对触发玩家角色或掌门的蔑称</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC对掌门的蔑称</indent>")]
	RUDE,
	[ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC的阵营名字</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC的阵营名字</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC的阵营名字</indent>")]
	Alliance,
	[ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC对自己的谦称</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC对自己的谦称</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC对自己的谦称</indent>")]
	SELF,
	[ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC的粗鲁自称</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息（指定NPC）”和“显示游戏消息（指定NPC）”中，表示NPC的粗鲁自称</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC的粗鲁自称</indent>")]
	SELFRUDE,
	[HideInEditor]
	VALUE,
	[HideInEditor]
	PetName,
	[HideInEditor]
	SIBLING,
	[ToolTip("可用于以下文本：\n·<indent=1em>攻击和防御效果的描述文本中，表示状态效果的持续回合数</indent>\n·<indent=1em>状态效果的描述文本中，表示效果的剩余回合数</indent>")]
	DURATION,
	[ToolTip("可用于以下文本：\n·<indent=1em>攻击和防御效果的描述文本中，表示要附加或获得的状态效果名字</indent>")]
	MODIFIER,
	/// <summary>
	/// Probability and EffectValue carry both a ToolTip and HideInEditor, unlike the other
	/// tooltipped members.
	/// </summary>
	[ToolTip("可用于以下文本：\n·<indent=1em>攻击和防御效果的描述文本中，表示效果触发几率</indent>")]
	[HideInEditor]
	Probability,
	[ToolTip("可用于以下文本：\n·<indent=1em>攻击和防御效果的描述文本中，表示效果数值</indent>")]
	[HideInEditor]
	EffectValue,
	[HideInEditor]
	Character,
	[ToolTip("可用于以下文本：\n·<indent=1em>实体编辑器的文本中，表示NPC对掌门的带姓尊称</indent>\n·<indent=1em>在触发器的“创建对话框（显示角色形象）”、“添加队列消息”、“添加队列消息（指定NPC）”、“显示游戏消息”、“显示游戏消息（指定NPC）”和“显示带消息类型的游戏消息”中，表示NPC对触发玩家角色或掌门的带姓尊称</indent>\n·<indent=1em>任务编辑器的任务文本中，表示NPC对掌门的带姓尊称</indent>")]
	PlayerName,
	[ToolTip("可用于以下文本：\n·<indent=1em>状态效果的描述文本中，表示该效果的施法角色名字</indent>")]
	Target,
	[ToolTip("可用于以下文本：\n·<indent=1em>任务编辑器的任务文本中，表示NPC对掌门不带姓名的尊称</indent>")]
	APPELLATION,
	[ToolTip("可用于以下文本：\n·<indent=1em>毒性的描述文本中，表示中毒角色的名字</indent>\n·<indent=1em>状态效果的描述文本中，表示拥有该效果的角色名字</indent>")]
	NAME,
	[ToolTip("可用于以下文本：\n·<indent=1em>任务编辑器的任务文本中，表示玩家的姓</indent>")]
	SURNAME,
	Count,
}

public enum FormularItemType
{
	Constant,			// 常量
	Function,           // 函数
    Symbol,             // 符号
    IntFunction,        // 求整
    IntVariable,		// 整数变量
    FloatVariable,       //小数变量
    Count,              
}

public enum FormularSymbolType
{
    /// <summary>
    /// Each Description is the glyph for the token; multiply and divide use × and ÷ rather than *
    /// and /.
    /// </summary>
    [Description("+")]
    Add,                  
    [Description("-")]
    Subtract,             
    [Description("×")]
    Multiple,             
    [Description("÷")]
    Divide,
	[Description("(")]
	LeftParenthesis,
	[Description(")")]
	RightParenthesis,

	Count,
}

public enum FunctionArgType
{
	/// <summary>
	/// Null is 0, so an unset argument type reads as Null. By the inline markers, Null through
	/// DynamicTrigger are 0–10, and the second group starts at ArithmeticOperator, 11.
	/// </summary>
	Null,					//带值函数参数类型
	Any,
	Value,
	ValueList,
	FloatValueList,
	BoolValue,
	FloatValue,
	StringValue,
	StringList,
	Trigger,
	DynamicTrigger,

	ArithmeticOperator,		//不带值函数参数类型
	ComparisonOperator,
	EqualOperator,
	ValueAlterMode,
	TimeNumber,
	TimeQuarter,
	TriggerEvent,
	Formular,
	SingleCondition,
	EntityEvent,
	TextColor,

	/// <summary>
	/// From BattleID (22) on, no value is pinned and there is no Count, so only appending at the
	/// end keeps the earlier numbers.
	/// </summary>
	BattleID,
	Character,
	CharacterList,
	MoveList,
	CharacterInfoID,
	ChrProperty,
	DispatchType,
	MapEntityData,
	MapEntityInfo,
	CharacterEntity,
	CorpseEntity,
	ItemEntity,
	EnvironmentObjEntity,
	EntityType,
	Map,
	MapRegion,
	MapFlag,
	GeneralInteractionType,
	MapEntityState,
	FairylandID,
	FairylandState,
	MartialID,
	KnowledgeID,
	MartialData,
	MartialType,
	MartialProperty,
	MartialMove,
	MovesProperty,
	ItemData,
	ItemDataList,
	ItemInfo,
	ItemInfoList,
	ItemType,
	ItemQuality,
	EquipmentPosition,
	ItemProperty,
	Modifier,
	ModifierList,
	ModifierInfoID,
	ModifierInfoIDList,
	ModifierState,
	InjuryID,
	BuildingInfoID,
	Building,
	Quest,
	QuestStage,
	RandomQuest,
	RandomQuestItemData,
	Family,
	AllianceList,
	FamilyRelationLevel,
	WeiqiKifu,
	BattleEntity,
	BattleEntityList,
	BattleDamageType,
	LunWuState,
	ModifierGroup,
	BattleActionResult,
	ItemSubType,
	Gender,
	EntityTempValue,
	PlayerEvent,
	WeatherType,
	BattleTeam,
	BattleActionType,
	BattleActionTargetType,
	BattleTeamFilter,
	Nature,
	RecordType,
	MapAction,
	BattleResult,
	MapEntityList,
	MapEntityInfoList,
	MartialFeature,
	CharacterEntityList,
	CharacterExperience,
	FamilyBackground,
	TriggerVariable,
	TriggerVariableValue,
	DelayTrigger,
	AccumulatePoint,
	ModifierFlag,
	LanguageText,
	AllianceType,
	EntityProperty,
	CharacterEntityProperty,
	Characteristic,
	MartialIDList,
	KnowledgeIDList,
	BattleType,
	RegionDirection,
	BattleFormation,
	BattleFormationPlayer,
	BattleGridCellID,
	BattleGridDirection,
	BattleGridCellIDList,
	MapRegionList,
	RegionAttributes,
	Audio,
	Sprite,
	DamageSourceType,
	SpecialFormation,
	Enum,
	NativeFX,
	FX,
	RecipeMaterial,
	RecipeMaterialList,
	ItemInfoAttributes,
	QuestRequirement,
	MartialSpecial,
	List,
	Anim,
	TerrainEffectTemplate,
	TerrainEffectInstance,
	TerrainEffectInstanceList,
	MapType,
}

public enum FunctionReturnType
{
	Object,
    Int,
    Float,
    Bool,
    Compound,
    TriggerEvent,
}

public enum FunctionValueType
{
	Function,
	Int,
    Float,
	String,
	Bool,
	Variable,
	Compound,
	Count,
}

public enum FunctionCatalog
{
	[Description("通用")]
	Common,
	[Description("组")]
	List,
	[Description("玩家")]
	Player,
	[Description("阵营")]
	Alliance,
	[Description("物品")]
	Item,
	[Description("物品组")]
	ItemGroup,
	[Description("角色")]
	Character,
	[Description("角色组")]
	CharacterGroup,
	[Description("地图")]
	Map,
	[Description("地图实体")]
	MapEntity,
	[Description("地图实体组")]
	MapEntityGroup,
	[Description("环境物")]
	EnvironmentObj,
	[Description("触发器")]
	Trigger,
	[Description("对话框")]
	Dialog,
	[Description("输入框")]
	InputField,
	[Description("消息")]
	Message,
	[Description("任务")]
	Quest,
	[Description("随机任务")]
	RandomQuest,
	[Description("战斗")]
	Battle,
	[Description("战斗实体")]
	BattleEntity,
	[Description("战斗实体组")]
	BattleEntityGroup,
	[Description("战斗位置")]
	BattleCell,
	[Description("知识")]
	Knowledge,
	[Description("武功")]
	Martial,
	[Description("状态效果")]
	Modifier,
	[Description("状态效果组")]
	ModifierGroup,
	[Description("建筑")]
	Building,
	[Description("时间")]
	Time,
	[Description("运算")]
	Math,
	[Description("变量")]
	Variable,
	[Description("文本")]
	String,
	[Description("整数")]
	Int,
	[Description("小数")]
	Float,
	/// <summary>
	/// DiscipleAdventure, Aura, JianghuAssembly, Dungeon and Obsolete carry the
	/// HideInPanelTriggerFunctionList flag; TerrainEffect, placed among them, does not.
	/// </summary>
	[Description("弟子历练"), CustomFlag("HideInPanelTriggerFunctionList")]
	DiscipleAdventure,
	[Description("光环效果"), CustomFlag("HideInPanelTriggerFunctionList")]
	Aura,
	[Description("地面效果")]
	TerrainEffect,
	[Description("江湖集会"), CustomFlag("HideInPanelTriggerFunctionList")]
	JianghuAssembly,
	[Description("副本"), CustomFlag("HideInPanelTriggerFunctionList")]
	Dungeon,
	[Description("弃用"), CustomFlag("HideInPanelTriggerFunctionList")]
	Obsolete,
}

/// <summary>
/// Values are implicit, so list order defines each number. Names shared with GameDataType do not
/// share values: Trigger is 27 here but 51 in GameDataType.
/// </summary>
public enum GameDataDirType
{
	Alliance,
	Bounty,
	Characteristic,
	ChrInfo,
	ChrExperience,
	ChrFamily,
	EnvironmentObj,
	ForestAreaInfo,
	ForestObjectInfo,
	Formular,
	InjuryInfo,
	ItemInfo,
	Knowledge,
	Localization,
	LocalizationConfig,
	NameData,
	Map,
	MapEntityData,
	MapEntityInfo,
	MapInteraction,
	Martial,
	ModifierInfo,
	Poison,
	PoisonLocalization,
	QuestInfo,
	RandomQuest,
	Tech,
	Trigger,
	GameData,
	Function,
	FunctionArg,
	MartialSpecial,
	TerrainEffect,
	TerrainEffectLocalization,
}

/// <summary>
/// The list is alphabetical up to SocialContact, then Forest and Poison break the order. Sorting it
/// would renumber members, because every value is implicit; Forest, for example, is now 44.
/// </summary>
public enum GameDataType
{
	Alliance,
	Appreciate,
	Archive,
	Audio,
	Battle,
	Bounty,
	Building,
	Challenge,
	Channel,
	Character,
	ClassRoom,
	Clinic,
	CommonRegion,
	Corpse,
	Criminal,
	EscortAgency,
	Fairyland,
	Farm,
	Festival,
	Gamble,
	Guide,
	Injury,
	Item,
	Kitchen,
	Knowledge,
	Map,
	MapEntity,
	MapEntityAI,
	MapInteraction,
	MartialCompete,
	MartialSkill,
	Modifier,
	Obstacle,
	PointStore,
	Produce,
	RandomQuest,
	Recipe,
	Schedule,
	School,
	SchoolShop,
	SchoolTheatre,
	Shop,
	Smithy,
	SocialContact,
	Forest,
	Poison,
	Stable,
	Stope,
	Tech,
	Time,
	Tips,
	Trigger,
	WineWorkshop,
	WudaoTower,
	WulinCompetition,
	Music,
}

public enum GameDifficulty
{
	Easy,
	Normal,
	Hard,
	Master,
}

public enum GameResourceType
{
	/// <summary>
	/// First takes 0 implicitly and Wood is pinned to 0, so both names share 0. Counting resumes
	/// from Wood, which makes Food 1, Uranium 6 and Count 7, the number of resources.
	/// </summary>
	First,
	Wood = 0,
	Food,
	Stone,
	Copper,
	Iron,
	Coal,
	Uranium,
	Count,
}

public enum GlobalState
{
	/// <summary>
	/// CheckVersion is 0, so a default GlobalState is CheckVersion.
	/// </summary>
	CheckVersion,
	LoadData,
	DataLoaded,
}

public enum GuideType
{
	Hurt,
	Schedule,
	Produce,
	Collect,
	Inventory,
	MainHallTips,
	Travel,
	Idleman,
	/// <summary>
	/// Bounty is pinned to 9, leaving 8 unused after Idleman (7), and Forest through MartialSpecial
	/// then run from 10 to 20.
	/// </summary>
	Bounty = 9,
	Forest,
	Stope,
	FamilyInvade,
	FamilyBecomeEnemy,
	Farm,
	MakePoison,
	PlasticSurgery,
	HaveEnrollChr,
	TreasureMap,
	CharacterDetail,
	MartialSpecial,
	/// <summary>
	/// Pinned to 22, leaving 21 unused; TravelingMerchant follows at 23, and this enum has no
	/// Count.
	/// </summary>
	PanelPutInItem = 22,
	TravelingMerchant,
}
