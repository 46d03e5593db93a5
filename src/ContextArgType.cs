/// <summary>
/// Names the kinds of argument a context can carry. Most of the list is paired Enum and Filter
/// entries, one pair per data category, followed by single entries for values taken from the
/// current interaction, trigger, location or battle. No member has an explicit value, so each takes
/// its position counting from zero.
/// </summary>
public enum ContextArgType
{
    /// <summary>
    /// EnumValue is 0; inserting or reordering members above any entry changes that entry's integer
    /// value.
    /// </summary>
    EnumValue,      // 枚举值

    FilterValue,    // 滤镜值
    /// <summary>
    /// Float and String variants keep the same Enum-then-Filter pairing as the Value entries.
    /// </summary>
    EnumFloat,
    FilterFloat,
    EnumString,
    FilterString,

    // 以下为特殊类型
    // 角色类型参数
    EnumCharacter,     // 角色列表,由[角色滤镜ID]过滤
    FilterCharacter,   // 角色滤镜

    // 物品类型参数
    EnumItem,      // 物品列表，由[物品滤镜ID]过滤
    FilterItem,    // 物品滤镜

    // 大地图类型参数
    EnumMapEntity,      // 大地图体列表
    FilterMapEntity,    // 大地图体过滤器

    // 地图类型参数
    EnumCharacterEntity,
    FilterCharacterEntity,
    EnumBattleEntity,
    FilterBattleEntity,

    // 武学类型参数
    EnumMartialID,                  // MartialID列表,由[武学过滤ID]过滤
    FilterMartialID,                // 武学过滤

    EnumModifier,
    FilterModifier,

    EnumKnowledgeID,
    FilterKnowledgeID,

    EnumItemInfo,
    FilterItemInfo,

    EnumMaterial,   // 材料参数
    FilterMaterial, // 材料滤镜

    EnumBattleCell,
    FilterBattleCell,

    EnumMapRegion,
    FilterMapRegion,

    EnumMartialMove,
    FilterMartialMove,

    EnumModifierInfo,
    FilterModifierInfo,

    EnumAlliance,
    FilterAlliance,

    EnumMapEntityInfo,
    FilterMapEntityInfo,

    EnumTerrainEffect,
    FilterTerrainEffect,

    // 通用参数区
    ClickedDialogID,          // 用户选择的对话ID
    ClickedButtonID,          // 用户选择的对话按钮ID
    TriggerInputID,           // 用户直接输入的数据ID
    InputContent,             // 用户输入的文本内容
    QueueMsgID,               // 用于流程控制的消息ID
    LoopInt,                  // 在循环行为中，流转于每个循环体的循环记录

    LastCreatedDialog,        // 上一次建立的对话框
    PointID,
    PointValue,
    ConfirmedAmount,
    TriggerQuest,         // 交互导致任务进度改变时传入的状态变化
    TriggerQuestStage,    // 交互导致任务进度改变时传入的状态变化

    CurTrigger,
    CurDynamicTrigger,
    TriggerPlayer,
    SelectedCharacterList,    // 玩家选择的角色列表
    TriggerItemInfo,
    TriggerItem,
    ManipulatedItem,
    ManipulatedItemAmount,
    ManipulatedMoney,
    UsedItemPlace,
    ExchangingItemInfo,
    ExchangingItemAmount,
    TriggerBuilding,
    TriggerStableAlliance,    // 当前触发的据点事件
    TriggerMapEntity,
    TriggerMapEntityEvent,
    MovedCharacter,
    TriggerPlayerEvent,
    TriggerMapAction,

    LocationID,       // 区域ID
    LastLocationID,   // 上一个区域ID
    RegionID,         // 大区域ID
    LastRegionID,     // 上一个大区域ID

    TriggerBattleEntity,       // 当前触发的实体事件中的实体
    CasterBattleEntity,        // ActionResult的默认施放者实体
    TargetBattleEntity,        // ActionResult的默认目标实体
    MurdererBattleEntity,     // 杀死目标的攻击者
    DamageBattleEntity,

    TriggerMartial,            // 当前触发的武学释放者
    CostMP,                    // 当前武学释放消耗
    RecoveredHP,
    RecoveredMP,
    BattleActionResult,        // 列表型ActionResult

    TriggerMartialType,        // 当前触发的武学中需要的武学大类
    BattleID,                  // 当前进行的战斗Id
    BattleResult,              // 当前进行的战斗结果
    ClickedCellID,             // 玩家点击的格子Id
    TriggerTerrainEffect,      // 触发的地形效果

    /// <summary>
    /// This is separate from the EnumModifier and FilterModifier pair and names one modifier value.
    /// </summary>
    Modifier,       // 修正器
    TriggerRandomQuest,       // 触发的随机任务

}
