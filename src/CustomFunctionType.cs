public enum CustomFunctionType{
    /// <summary>
    /// Value 0 is what default(CustomFunctionType), a new field of this type and each slot of a
    /// freshly allocated array hold, so an unset function kind reads as GetCacheGlobalObj rather
    /// than as an undefined value; code that needs to tell "not chosen yet" apart cannot do it with
    /// this enum alone.
    /// </summary>
    [System.ComponentModel.Description("已缓存的全局数据")]
    GetCacheGlobalObj = 0,
    /// <summary>
    /// The three cache getters at 0, 1 and 2 each have two writers: the condition forms at 10, 11
    /// and 12 and the action forms at 21, 22 and 23. All of them are paired by scope: global,
    /// local, and local keyed by text ID.
    /// </summary>
    [System.ComponentModel.Description("已缓存的局部数据")]
    GetCacheObj = 1,
    /// <summary>
    /// The WithStringKey suffix marks the member whose description says the local data is keyed by
    /// a text ID; the same suffix recurs on CacheObjConditionWithStringKey and
    /// CacheObjWithStringKey, so the three keyed members are 2, 12 and 23.
    /// </summary>
    [System.ComponentModel.Description("已缓存的局部数据（文本ID）")]
    GetCacheObjWithStringKey = 2,
    /// <summary>
    /// Countdown flags are read here, tested by CheckCountdownFlag (13), created by
    /// SetCountdownFlag (37) and deleted by RemoveCountdownFlag (35); the description of this
    /// getter speaks of the time remaining on the flag.
    /// </summary>
    [System.ComponentModel.Description("获取计时标记剩余时间")]
    GetCountdownFlagValue = 3,
    [System.ComponentModel.Description("获取游戏难度")]
    GetGameLevel = 4,
    [System.ComponentModel.Description("当前存档游戏版本号")]
    GetGameVersion = 5,
    /// <summary>
    /// 6 and 7 are the first event members, and they are distinct values: by description, 6 is a
    /// new game starting and 7 is a save being loaded, so a handler meant for both cases has to
    /// cover both values.
    /// </summary>
    [System.ComponentModel.Description("新游戏开始事件")]
    GameStartEvent = 6,
    [System.ComponentModel.Description("游戏读档事件")]
    GameLoadEvent = 7,
    /// <summary>
    /// The logical combinators are not contiguous: AndCondition (8) and OrCondition (20) are the
    /// plain forms, while MultipleAndCondition (18) and MultipleOrCondition (19) are described as
    /// taking multiple conditions. The four are separated because the condition block 8 to 20 is
    /// sorted by name.
    /// </summary>
    [System.ComponentModel.Description("与-条件")]
    AndCondition = 8,
    [System.ComponentModel.Description("条件比较")]
    BooleanComparison = 9,
    /// <summary>
    /// Has the same description text as CacheGlobalObj (21), and 11 and 12 likewise share theirs
    /// with 22 and 23, so the Description string alone cannot identify a member here; a Dictionary
    /// keyed by description would throw ArgumentException on Add for these texts, whereas keys
    /// built from the member name or value stay unique.
    /// </summary>
    [System.ComponentModel.Description("缓存全局数据")]
    CacheGlobalObjCondition = 10,
    [System.ComponentModel.Description("缓存局部数据")]
    CacheObjCondition = 11,
    [System.ComponentModel.Description("缓存局部数据（文本ID）")]
    CacheObjConditionWithStringKey = 12,
    [System.ComponentModel.Description("检查计时标记")]
    CheckCountdownFlag = 13,
    [System.ComponentModel.Description("检查副本状态")]
    CheckFairylandState = 14,
    [System.ComponentModel.Description("检查已加载模组")]
    CheckLoadedMod = 15,
    [System.ComponentModel.Description("检查天气")]
    CheckWeather = 16,
    [System.ComponentModel.Description("检查是否获得玄远论武第一名")]
    IsWinLunwuFirstPrize = 17,
    [System.ComponentModel.Description("与-条件，多项条件")]
    MultipleAndCondition = 18,
    [System.ComponentModel.Description("或-条件，多项条件")]
    MultipleOrCondition = 19,
    [System.ComponentModel.Description("或-条件")]
    OrCondition = 20,
    /// <summary>
    /// Start of the general action block, 21 to 45: cache writes, closing popups, if-then-else,
    /// running a function, looping, ending the game, selection callbacks, audio, flag and variable
    /// setters, weather, and the loop and trigger exits.
    /// </summary>
    [System.ComponentModel.Description("缓存全局数据")]
    CacheGlobalObj = 21,
    [System.ComponentModel.Description("缓存局部数据")]
    CacheObj = 22,
    [System.ComponentModel.Description("缓存局部数据（文本ID）")]
    CacheObjWithStringKey = 23,
    [System.ComponentModel.Description("关闭所有弹窗")]
    ClosePopup = 24,
    /// <summary>
    /// An action-level if-then-else that runs one of two branches, distinct from the value-level
    /// pickers ConditionalFloat (1065) and ConditionInt, ConditionalInt and FloatConditionInt (1077
    /// to 1079), which choose a number instead of running actions.
    /// </summary>
    [System.ComponentModel.Description("如果 - 那么 - 否则")]
    ConditionalControl = 25,
    [System.ComponentModel.Description("执行函数")]
    ExecuteFunction = 26,
    /// <summary>
    /// ForeachDoAction is the generic loop; SkipLoop (44) is described as ending the current loop
    /// and LoopInt (1145) as the current loop count, so these three belong to the same loop
    /// mechanism.
    /// </summary>
    [System.ComponentModel.Description("循环做动作")]
    ForeachDoAction = 27,
    [System.ComponentModel.Description("结束游戏")]
    GameOver = 28,
    /// <summary>
    /// The WithCallback members at 29, 30 and 31, and GiveItemWithCallback at 1195, are described
    /// as showing a selection or amount screen and then running an action; ConfirmedAmount (1140)
    /// is described as the returned amount.
    /// </summary>
    [System.ComponentModel.Description("选择行囊物品执行动作")]
    SelectBackpackItemWithCallback = 29,
    [System.ComponentModel.Description("选择玩家角色执行动作")]
    SelectPlayerWithCallback = 30,
    [System.ComponentModel.Description("使用选择数量界面")]
    EditAmountWithCallback = 31,
    /// <summary>
    /// Audio has two play members, PlayAudio for a sound effect and PlayMusic for music, and one
    /// stop member, StopMusic (34); no member here stops a sound effect.
    /// </summary>
    [System.ComponentModel.Description("播放音效")]
    PlayAudio = 32,
    [System.ComponentModel.Description("播放音乐")]
    PlayMusic = 33,
    [System.ComponentModel.Description("取消播放音乐")]
    StopMusic = 34,
    [System.ComponentModel.Description("删除计时标记")]
    RemoveCountdownFlag = 35,
    [System.ComponentModel.Description("删除全局数据")]
    RemoveGlobalObj = 36,
    [System.ComponentModel.Description("设置计时标记")]
    SetCountdownFlag = 37,
    /// <summary>
    /// Trigger variables can be set at five scopes, 38 through 42: plain, per character, per battle
    /// grid cell, per item and per modifier; the scope is picked by choosing the member.
    /// </summary>
    [System.ComponentModel.Description("设置变量")]
    SetTriggerVariable = 38,
    [System.ComponentModel.Description("设置角色内变量")]
    SetTriggerVariableForCharacter = 39,
    [System.ComponentModel.Description("设置战斗位置内变量")]
    SetTriggerVariableForGridCell = 40,
    [System.ComponentModel.Description("设置物品内变量")]
    SetTriggerVariableForItem = 41,
    [System.ComponentModel.Description("设置状态效果内变量")]
    SetTriggerVariableForModifier = 42,
    [System.ComponentModel.Description("设置天气")]
    SetWeather = 43,
    /// <summary>
    /// 44 ends only the current loop, whereas SkipRestAction (45) is described as ending the whole
    /// current trigger, so swapping one for the other changes how much of the remaining action list
    /// is skipped.
    /// </summary>
    [System.ComponentModel.Description("结束当前循环")]
    SkipLoop = 44,
    [System.ComponentModel.Description("结束当前触发器")]
    SkipRestAction = 45,
    /// <summary>
    /// 46 to 53 are the untyped list operations; many domains later repeat the same set under typed
    /// names, for example GetItemDataFromListByIndex (203), GetCharacterFromListByIndex (352) and
    /// GetMartialIDFromListByIndex (924).
    /// </summary>
    [System.ComponentModel.Description("组的第N个成员")]
    GetMemberFromListByIndex = 46,
    [System.ComponentModel.Description("组的随机成员")]
    GetRandomMemberFromList = 47,
    [System.ComponentModel.Description("组的成员数量")]
    GetListCount = 48,
    /// <summary>
    /// All/Any pairs are usually adjacent with All first: 49/50, 217/218, 364/365, 853/854,
    /// 901/902, 949/950 and 1031/1032. The entity pairs interleave instead:
    /// AllCharacterEntityListCondition is 540 and its Any form 542, AllMapEntityListCondition is
    /// 541 and its Any form 543, so "Any equals All plus one" does not hold there.
    /// </summary>
    [System.ComponentModel.Description("组内所有成员满足条件")]
    AllMemberOfListMatchCondition = 49,
    [System.ComponentModel.Description("组内任意成员满足条件")]
    AnyMemberOfListMatchCondition = 50,
    [System.ComponentModel.Description("清空组")]
    ClearList = 51,
    [System.ComponentModel.Description("选取组内成员做动作")]
    ForListDoAction = 52,
    [System.ComponentModel.Description("随机排序组成员")]
    RandomSortList = 53,
    /// <summary>
    /// Start of the player and school block, 54 to 92. Accumulate points appear as a point kind
    /// (54, 55), a value (58, 61, 63) and an event (68); by description, "consuming" is the spend
    /// now in progress and "last" is the previous one.
    /// </summary>
    [System.ComponentModel.Description("玩家当前消耗的积分种类")]
    GetConsumingAccumulatePointID = 54,
    [System.ComponentModel.Description("玩家上一次消耗的积分种类")]
    GetLastAccumulatePointID = 55,
    [System.ComponentModel.Description("玩家当前兑换的物品种类")]
    GetExchangingItemInfo = 56,
    [System.ComponentModel.Description("玩家弟子数量")]
    DiscipleAmount = 57,
    [System.ComponentModel.Description("玩家积分值")]
    GetAccumulatePoint = 58,
    /// <summary>
    /// Favor (59) and relation (60) are separate alliance quantities, each with its own writer,
    /// ModifyAllianceFavor (89) and ModifyAllianceRelation (90).
    /// </summary>
    [System.ComponentModel.Description("获取阵营的人情")]
    GetAllianceFavor = 59,
    [System.ComponentModel.Description("获取阵营的关系值")]
    GetAllianceRelation = 60,
    [System.ComponentModel.Description("玩家当前消耗的积分值")]
    GetConsumingAccumulatePoint = 61,
    [System.ComponentModel.Description("玩家当前兑换的物品数量")]
    GetExchangingItemAmount = 62,
    [System.ComponentModel.Description("玩家上一次消耗的积分值")]
    GetLastAccumulatePoint = 63,
    /// <summary>
    /// Money is read here and reduced through ConsumeMoney (85); GivedMoney (148) is a different
    /// value, described as the amount of money being handled in the current operation.
    /// </summary>
    [System.ComponentModel.Description("玩家银钱")]
    GetMoney = 64,
    [System.ComponentModel.Description("玩家门派正邪")]
    GetSchoolMoral = 65,
    [System.ComponentModel.Description("玩家门派声望")]
    GetSchoolPrestige = 66,
    [System.ComponentModel.Description("行囊剩余重量")]
    GetSpareLoad = 67,
    /// <summary>
    /// Events 68 to 74 are on the player side: spending points, entering or leaving a map, and
    /// entering or leaving positions. PlayerLeaveAnyPositionEvent (72) is described as leaving any
    /// position, PlayerLeaveEvent (73) as leaving a position, and PlayerMoveEvent (74) as entering
    /// one.
    /// </summary>
    [System.ComponentModel.Description("积分消耗事件")]
    AccumulatePointEvent = 68,
    [System.ComponentModel.Description("玩家进入地图事件")]
    EnterMapnEvent = 69,
    [System.ComponentModel.Description("玩家离开地图事件")]
    LeaveMapnEvent = 70,
    [System.ComponentModel.Description("玩家事件")]
    PlayerEvent = 71,
    [System.ComponentModel.Description("玩家离开任意位置事件")]
    PlayerLeaveAnyPositionEvent = 72,
    [System.ComponentModel.Description("玩家离开位置事件")]
    PlayerLeaveEvent = 73,
    [System.ComponentModel.Description("玩家进入位置事件")]
    PlayerMoveEvent = 74,
    /// <summary>
    /// CheckCharacterDispatch (75) and CheckCharacterSchedule (77) both check a work type; their
    /// descriptions separate the work a character is doing from the work it has planned.
    /// </summary>
    [System.ComponentModel.Description("检查角色进行的工作类型")]
    CheckCharacterDispatch = 75,
    [System.ComponentModel.Description("检查角色是否在门派中")]
    CheckCharacterInSchool = 76,
    [System.ComponentModel.Description("检查角色计划的工作类型")]
    CheckCharacterSchedule = 77,
    [System.ComponentModel.Description("检查玩家的门派关系")]
    CheckPlayerFamilyRelation = 78,
    [System.ComponentModel.Description("检查玩家的门派关系值")]
    CheckPlayerFamilyRelationValue = 79,
    [System.ComponentModel.Description("比较积分种类")]
    CompareAccumulatePoint = 80,
    /// <summary>
    /// 81 reads the global alliance invasion setting and 82 the setting for one alliance; the
    /// writers for the same two settings are DisableAllianceInvade (86) and
    /// DisableSpecificAllianceInvade (87), whose descriptions also speak of setting rather than
    /// only of disabling.
    /// </summary>
    [System.ComponentModel.Description("检查全局阵营入侵设置")]
    GetAllianceInvadeBoolValue = 81,
    [System.ComponentModel.Description("检查指定阵营入侵设置")]
    GetSpecificAllianceInvadeFlag = 82,
    [System.ComponentModel.Description("返回门派")]
    BackToSchool = 83,
    [System.ComponentModel.Description("收藏指定武功种类")]
    CollectMartialID = 84,
    [System.ComponentModel.Description("消耗玩家银钱")]
    ConsumeMoney = 85,
    [System.ComponentModel.Description("全局阵营入侵设置")]
    DisableAllianceInvade = 86,
    [System.ComponentModel.Description("指定阵营入侵设置")]
    DisableSpecificAllianceInvade = 87,
    [System.ComponentModel.Description("玩家门派逐出指定角色")]
    DismissDisciple = 88,
    [System.ComponentModel.Description("修改阵营的人情值")]
    ModifyAllianceFavor = 89,
    [System.ComponentModel.Description("修改玩家与阵营的关系")]
    ModifyAllianceRelation = 90,
    [System.ComponentModel.Description("修改玩家声望")]
    ModifySchoolPrestige = 91,
    [System.ComponentModel.Description("设置积分")]
    SetAccumulatePoint = 92,
    /// <summary>
    /// Start of the alliance block, 93 to 113. Its three list getters split the set three ways: all
    /// alliances (93), those of the current mod (94) and all non-mod ones (95). The same all, mod
    /// and non-mod triple recurs for item kinds (211 to 213), knowledge kinds (895 to 897) and
    /// martial kinds (929 to 931).
    /// </summary>
    [System.ComponentModel.Description("获取所有阵营")]
    GetAllAllianceList = 93,
    [System.ComponentModel.Description("获取当前模组所有阵营")]
    GetAllModAllianceList = 94,
    [System.ComponentModel.Description("获取所有非模组阵营")]
    GetAllSystemAllianceList = 95,
    [System.ComponentModel.Description("阵营组中第N个阵营")]
    GetAllianceFromListByIndex = 96,
    /// <summary>
    /// GetFilter members are described as selecting (here and for items, characters, positions,
    /// entities and battle entities), while GetEnum members are described as enumerating; the two
    /// sit next to each other, as with GetEnumItem (117) and GetFilterItem (118).
    /// </summary>
    [System.ComponentModel.Description("选取阵营")]
    GetFilterAllianceID = 97,
    [System.ComponentModel.Description("阵营组中随机阵营")]
    GetRandomAllianceFromList = 98,
    [System.ComponentModel.Description("阵营组中成员数量")]
    GetAllianceListAmount = 99,
    /// <summary>
    /// Moral exists at two levels: the player school's through GetSchoolMoral (65) and any
    /// alliance's through this member.
    /// </summary>
    [System.ComponentModel.Description("获取门派正邪值")]
    GetAllianceMoral = 100,
    [System.ComponentModel.Description("检查阵营是否在组中")]
    CheckAllianceListContain = 101,
    [System.ComponentModel.Description("检查阵营类型")]
    CheckAllianceType = 102,
    [System.ComponentModel.Description("阵营比较")]
    CompareAlliance = 103,
    /// <summary>
    /// Entry permission is tested here and written by SetAllianceEntry (110); relation levels have
    /// a separate lock (112) and unlock (113) pair.
    /// </summary>
    [System.ComponentModel.Description("检查阵营进入许可")]
    IsAllianceEntryAllowed = 104,
    [System.ComponentModel.Description("添加阵营")]
    AddAlliance = 105,
    [System.ComponentModel.Description("添加阵营组")]
    AddAllianceList = 106,
    [System.ComponentModel.Description("清空阵营组")]
    ClearAllianceList = 107,
    [System.ComponentModel.Description("选取阵营组内成员做动作")]
    ForAllianceListDoAction = 108,
    [System.ComponentModel.Description("移除阵营")]
    RemoveAlliance = 109,
    [System.ComponentModel.Description("设置阵营进入许可")]
    SetAllianceEntry = 110,
    [System.ComponentModel.Description("禁止/允许阵营敌对")]
    SetAllianceHostility = 111,
    [System.ComponentModel.Description("锁定阵营关系等级")]
    SetAllianceLockingRelationLevel = 112,
    [System.ComponentModel.Description("解锁阵营关系等级")]
    SetAllianceRelationLevelUnlocked = 113,
    /// <summary>
    /// Start of the item block, 114 to 228. Members with Data in the name, such as
    /// GetItemDataAmount, describe a single item, while those with Info describe an item kind; the
    /// same instance and kind split runs through characters (GetCharacterInfoID), map entities
    /// (GetEntityInfoID) and modifiers (InfoIDOfModifier).
    /// </summary>
    [System.ComponentModel.Description("物品的归属角色")]
    GetItemOwnerID = 114,
    [System.ComponentModel.Description("物品的归属角色种类")]
    GetItemOwnerInfoID = 115,
    [System.ComponentModel.Description("物品的复制品")]
    ClonedItem = 116,
    [System.ComponentModel.Description("遍历物品")]
    GetEnumItem = 117,
    [System.ComponentModel.Description("选取物品")]
    GetFilterItem = 118,
    [System.ComponentModel.Description("物品实体对应的物品")]
    GetItemFromEntityData = 119,
    /// <summary>
    /// ManipulatedItem (120), GivedMoney (148), ManipulatedItemAmount (149) and CheckGivenItem
    /// (163) are all described as the item, money or amount being handled by the current operation.
    /// </summary>
    [System.ComponentModel.Description("被操作的物品")]
    ManipulatedItem = 120,
    /// <summary>
    /// The Trigger getters, such as TriggerItem (121), TriggerCharacter (238), TriggerMapEntity
    /// (431) and TriggerBattleEntity (761), are described as the object that set off the running
    /// trigger.
    /// </summary>
    [System.ComponentModel.Description("触发物品")]
    TriggerItem = 121,
    [System.ComponentModel.Description("选取物品种类")]
    GetFilterItemInfo = 122,
    [System.ComponentModel.Description("物品的种类")]
    GetItemDataInfoID = 123,
    [System.ComponentModel.Description("获取配方材料的物品种类")]
    GetMaterialItemInfo = 124,
    [System.ComponentModel.Description("触发物品种类")]
    TriggerItemInfo = 125,
    [System.ComponentModel.Description("随机品质")]
    GetRandomItemQuality = 126,
    [System.ComponentModel.Description("获取物品种类的子类型")]
    GetItemInfoSubtype = 127,
    [System.ComponentModel.Description("选取配方材料")]
    GetFilterMaterial = 128,
    [System.ComponentModel.Description("获取物品种类的配方材料列表")]
    GetRecipeMaterials = 129,
    /// <summary>
    /// Item ownership is read as an owner ID (114), the owner's character kind (115) and the
    /// owner's name (130), and SetItemOwnerID (199) is the only member here that writes it.
    /// </summary>
    [System.ComponentModel.Description("物品的归属角色名字")]
    GetItemOwnerName = 130,
    /// <summary>
    /// Counts come in poison pairs: 131/132 for the travel backpack and 145/146 for the warehouse,
    /// where the WithoutPoisoned form counts only unpoisoned items. The same pairing applies to the
    /// checks 157/159 and to the removals 189/191 and 192/194.
    /// </summary>
    [System.ComponentModel.Description("游历行囊物品数")]
    GetBackpackItemAmount = 131,
    [System.ComponentModel.Description("游历行囊物品数（未淬毒）")]
    GetBackpackItemAmountWithoutPoisoned = 132,
    [System.ComponentModel.Description("获取物品的剩余使用耐久")]
    GetItemAvailableTimes = 133,
    [System.ComponentModel.Description("物品的基础价值")]
    GetItemBaseValue = 134,
    [System.ComponentModel.Description("物品数量")]
    GetItemDataAmount = 135,
    [System.ComponentModel.Description("获取武器的精炼数量")]
    GetItemEnchaseCount = 136,
    [System.ComponentModel.Description("物品品级")]
    GetItemGrade = 137,
    [System.ComponentModel.Description("获取物品种类的使用耐久")]
    GetItemInfoAvailableTimes = 138,
    [System.ComponentModel.Description("获取物品种类的堆叠上限")]
    GetItemInfoMaxStack = 139,
    [System.ComponentModel.Description("物品种类属性")]
    GetItemInfoProperty = 140,
    [System.ComponentModel.Description("获取物品属性")]
    GetItemProperty = 141,
    [System.ComponentModel.Description("获取物品的随机属性数量")]
    GetItemRandomPropertyCount = 142,
    [System.ComponentModel.Description("物品重量")]
    GetItemWeight = 143,
    [System.ComponentModel.Description("获取配方材料的数量")]
    GetMaterialAmount = 144,
    [System.ComponentModel.Description("仓库拥有物品数")]
    GetOwnedItemAmount = 145,
    [System.ComponentModel.Description("仓库拥有物品数（未淬毒）")]
    GetOwnedItemAmountWithoutPoisoned = 146,
    [System.ComponentModel.Description("获取物品种类的配方数量")]
    GetRecipeCount = 147,
    [System.ComponentModel.Description("被操作的银钱数量")]
    GivedMoney = 148,
    [System.ComponentModel.Description("被操作物品数量")]
    ManipulatedItemAmount = 149,
    /// <summary>
    /// The _0 and _1 suffixes separate equipping from unequipping: by description, _0 is putting an
    /// item on and _1 taking it off, both for any item (150, 151) and for a specific item (152,
    /// 153).
    /// </summary>
    [System.ComponentModel.Description("玩家装备任意物品")]
    AnyEquipmentEvent_0 = 150,
    [System.ComponentModel.Description("玩家卸下任意物品")]
    AnyEquipmentEvent_1 = 151,
    [System.ComponentModel.Description("玩家装备物品事件")]
    EquipmentEvent_0 = 152,
    [System.ComponentModel.Description("玩家卸下物品事件")]
    EquipmentEvent_1 = 153,
    [System.ComponentModel.Description("物品阅读事件")]
    ItemReadEvent = 154,
    [System.ComponentModel.Description("物品使用事件")]
    ItemUsedEvent = 155,
    [System.ComponentModel.Description("物品清洗事件")]
    ItemWashEvent = 156,
    /// <summary>
    /// 157 checks the backpack by item kind, 158 by a single item (its name ends in Data), and 159
    /// by kind counting only unpoisoned items.
    /// </summary>
    [System.ComponentModel.Description("检查行囊拥有物品（种类）")]
    CheckBackpackItem = 157,
    [System.ComponentModel.Description("检查行囊拥有物品")]
    CheckBackpackItemData = 158,
    [System.ComponentModel.Description("检查行囊拥有物品（未淬毒）")]
    CheckBackpackItemWithoutPoisoned = 159,
    /// <summary>
    /// Liked and disliked items are checked per item at 160 and 162, while the subtype check 161
    /// covers both liking and disliking in one member.
    /// </summary>
    [System.ComponentModel.Description("检查是否为角色的喜爱物品")]
    CheckCharacterFavorItem = 160,
    [System.ComponentModel.Description("检查是否为角色的喜爱/讨厌的物品子类型")]
    CheckCharacterFavorOrHateItemSubtype = 161,
    [System.ComponentModel.Description("检查是否为角色的讨厌物品")]
    CheckCharacterHateItem = 162,
    [System.ComponentModel.Description("检查被操作的物品")]
    CheckGivenItem = 163,
    [System.ComponentModel.Description("比较物品种类")]
    CheckItemInfo = 164,
    [System.ComponentModel.Description("比较物品")]
    CheckItemData = 165,
    [System.ComponentModel.Description("检查物品是否已收藏")]
    CheckItemCollected = 166,
    [System.ComponentModel.Description("检查物品种类的性别要求")]
    CheckItemGenderRequirement = 167,
    [System.ComponentModel.Description("检查物品种类特性")]
    CheckItemInfoAttributes = 168,
    [System.ComponentModel.Description("检查物品种类的类型")]
    CheckItemInfoType = 169,
    [System.ComponentModel.Description("检查物品是否淬毒")]
    CheckItemPoisoned = 170,
    [System.ComponentModel.Description("检查物品子类型")]
    CheckItemSubType = 171,
    [System.ComponentModel.Description("检查物品类型")]
    CheckItemType = 172,
    [System.ComponentModel.Description("检查使用的物品的来源")]
    CheckItemUsedPlace = 173,
    [System.ComponentModel.Description("比较物品子类型")]
    CompareItemSubtype = 174,
    [System.ComponentModel.Description("检查物品是否被锁定")]
    IsItemLocked = 175,
    [System.ComponentModel.Description("检查物品种类是否属于模组")]
    IsModItemInfo = 176,
    [System.ComponentModel.Description("物品在物品组中")]
    ItemDataIsInItemDataList = 177,
    [System.ComponentModel.Description("物品种类在物品种类组中")]
    ItemInfoIsInItemInfoList = 178,
    /// <summary>
    /// Weapon refinement has an adder (179), a remover (195), a clear-all (180), a count getter
    /// (GetItemEnchaseCount, 136) and a list getter (GetEnchaseList, 214).
    /// </summary>
    [System.ComponentModel.Description("添加武器的精炼材料")]
    AddItemEnchase = 179,
    [System.ComponentModel.Description("清空武器的精炼属性")]
    ClearItemEnchaseList = 180,
    [System.ComponentModel.Description("收藏指定物品种类")]
    CollectItemInfo = 181,
    /// <summary>
    /// By description, 182 creates a backpack item ignoring carry weight, whereas
    /// TryCreateBackpackItem (202) checks the weight first; GetSpareLoad (67) reads the remaining
    /// load.
    /// </summary>
    [System.ComponentModel.Description("为玩家创建行囊物品(忽略负重)")]
    CreateBackpackItem = 182,
    [System.ComponentModel.Description("复制物品到玩家行囊")]
    CreateBackpackItemFromItem = 183,
    [System.ComponentModel.Description("创建仓库物品")]
    CreateInventoryItem = 184,
    [System.ComponentModel.Description("复制物品到仓库")]
    CreateInventoryItemFromItem = 185,
    [System.ComponentModel.Description("创建地图物品")]
    CreateItemInRegion = 186,
    [System.ComponentModel.Description("复制物品到地图")]
    CreateItemInRegionFromItem = 187,
    [System.ComponentModel.Description("消耗物品耐久")]
    ReduceItemDurability = 188,
    /// <summary>
    /// Removal by kind (189) versus by a single item (190) follows the Data suffix:
    /// RemoveBackpackItemData names one item, while RemoveBackpackItem is described as removing
    /// items of a given kind.
    /// </summary>
    [System.ComponentModel.Description("从玩家行囊中删除指定种类的物品")]
    RemoveBackpackItem = 189,
    [System.ComponentModel.Description("为玩家删除行囊物品")]
    RemoveBackpackItemData = 190,
    [System.ComponentModel.Description("从玩家行囊中删除指定种类的物品（未淬毒）")]
    RemoveBackpackItemWithoutPoisoned = 191,
    [System.ComponentModel.Description("删除指定种类仓库物品")]
    RemoveInventoryItem = 192,
    [System.ComponentModel.Description("删除仓库物品")]
    RemoveInventoryItemData = 193,
    [System.ComponentModel.Description("删除指定种类仓库物品（未淬毒）")]
    RemoveInventoryItemWithoutPoisoned = 194,
    [System.ComponentModel.Description("移除武器的精炼材料")]
    RemoveItemEnchase = 195,
    /// <summary>
    /// The custom item texts set at 196, 197, 198 and 201 have item-level counterparts among the
    /// text getters: GetItemDesc (1109), GetItemDataName (1107), GetItemDataEquipEffectText (1106)
    /// and GetItemDataReadableContent (1108).
    /// </summary>
    [System.ComponentModel.Description("自定义物品描述")]
    SetItemCustomDesc = 196,
    [System.ComponentModel.Description("自定义物品名字")]
    SetItemCustomName = 197,
    [System.ComponentModel.Description("设置物品的装备文本")]
    SetItemEquipEffectText = 198,
    [System.ComponentModel.Description("设置物品的归属角色")]
    SetItemOwnerID = 199,
    [System.ComponentModel.Description("设置物品属性")]
    SetItemProperty = 200,
    [System.ComponentModel.Description("设置物品的阅读文本")]
    SetItemReadableContent = 201,
    [System.ComponentModel.Description("为玩家创建行囊物品(判断负重)")]
    TryCreateBackpackItem = 202,
    /// <summary>
    /// Item lists 203 to 228 cover both single-item lists and item kind lists, each with by-index,
    /// random, amount, add, clear, for-each and remove; only the kind list has an add-a-whole-list
    /// member, AddItemInfoList (221).
    /// </summary>
    [System.ComponentModel.Description("物品组中第N个物品")]
    GetItemDataFromListByIndex = 203,
    [System.ComponentModel.Description("物品组中随机物品")]
    GetRandomItemDataFromList = 204,
    [System.ComponentModel.Description("获取角色当前已装备的物品")]
    GetEquipedDataList = 205,
    [System.ComponentModel.Description("玩家行囊指定类型的全部物品")]
    GetItemDataListInBackpackByType = 206,
    [System.ComponentModel.Description("实体行囊的全部物品")]
    GetItemDataListInEntity = 207,
    [System.ComponentModel.Description("门派仓库指定类型的全部物品")]
    GetItemDataListInInventoryByType = 208,
    [System.ComponentModel.Description("物品种类组中第N个种类")]
    GetItemInfoFromListByIndex = 209,
    [System.ComponentModel.Description("物品种类组中随机种类")]
    GetRandomItemInfoFromList = 210,
    [System.ComponentModel.Description("获取所有物品种类")]
    GetAllItemInfoIDList = 211,
    [System.ComponentModel.Description("获取当前模组所有物品种类")]
    GetAllModItemInfoIDList = 212,
    [System.ComponentModel.Description("获取所有非模组物品种类")]
    GetAllSystemItemInfoIDList = 213,
    [System.ComponentModel.Description("获取武器的精炼材料列表")]
    GetEnchaseList = 214,
    [System.ComponentModel.Description("物品组中物品数量")]
    GetItemDataListAmount = 215,
    [System.ComponentModel.Description("物品种类组中种类数量")]
    GetItemInfoListAmount = 216,
    [System.ComponentModel.Description("物品组中所有成员满足条件")]
    AllItemListCondition = 217,
    [System.ComponentModel.Description("物品组中任意成员满足条件")]
    AnyItemListCondition = 218,
    [System.ComponentModel.Description("添加物品")]
    AddItemData = 219,
    [System.ComponentModel.Description("添加物品种类")]
    AddItemInfo = 220,
    [System.ComponentModel.Description("添加物品种类组")]
    AddItemInfoList = 221,
    [System.ComponentModel.Description("清空物品组")]
    ClearItemDataList = 222,
    [System.ComponentModel.Description("清空物品种类组")]
    ClearItemInfoList = 223,
    [System.ComponentModel.Description("选取物品组内物品做动作")]
    ForItemGroupDoAction = 224,
    [System.ComponentModel.Description("选取物品种类组内成员做动作")]
    ForItemInfoGroupDoAction = 225,
    [System.ComponentModel.Description("选取配方材料组内成员做动作")]
    ForRecipeMaterialListDoAction = 226,
    [System.ComponentModel.Description("移除物品")]
    RemoveItemData = 227,
    [System.ComponentModel.Description("移除物品种类")]
    RemoveItemInfo = 228,
    /// <summary>
    /// Start of the character block, 229 to 371. The first getters lead back to a character from a
    /// battle entity (229) or from a character entity (230); the opposite direction is
    /// GetChrEntityFromCharacter (409) and GetBattleEntityByChrID (765).
    /// </summary>
    [System.ComponentModel.Description("战斗实体的对应角色")]
    GetBattleEntityChr = 229,
    [System.ComponentModel.Description("角色实体对应的角色")]
    GetCharacterFromEntityData = 230,
    [System.ComponentModel.Description("遍历角色")]
    GetEnumCharacter = 231,
    [System.ComponentModel.Description("选取角色")]
    GetFilterCharacter = 232,
    /// <summary>
    /// The leader is read here, its given name and surname separately at 255 and 256, and
    /// SetLeaderName (343) writes the name.
    /// </summary>
    [System.ComponentModel.Description("玩家掌门")]
    GetLeader = 233,
    /// <summary>
    /// GetMate gives one spouse, while GetMates (357) is described as all spouses and SetOnlyMate
    /// (338) as setting a sole marriage, so a character can have more than one spouse and this
    /// getter covers only one of them.
    /// </summary>
    [System.ComponentModel.Description("角色的配偶")]
    GetMate = 234,
    [System.ComponentModel.Description("附加状态效果的角色")]
    ModifierCasterChr = 235,
    [System.ComponentModel.Description("状态效果的目标角色")]
    ModifierTargetChr = 236,
    [System.ComponentModel.Description("移动的角色")]
    MovedCharacter = 237,
    [System.ComponentModel.Description("触发角色")]
    TriggerCharacter = 238,
    [System.ComponentModel.Description("触发玩家角色")]
    TriggerPlayer = 239,
    [System.ComponentModel.Description("角色的种类")]
    GetCharacterInfoID = 240,
    [System.ComponentModel.Description("角色阵营")]
    GetCharacterAlliance = 241,
    /// <summary>
    /// HP and MP ratios exist for characters here and again for battle entities at 777 and 778, as
    /// separate members.
    /// </summary>
    [System.ComponentModel.Description("角色当前气血比例")]
    CharacterHPRatio = 242,
    [System.ComponentModel.Description("角色当前内力比例")]
    CharacterMPRatio = 243,
    [System.ComponentModel.Description("获取角色武功的知识加成系数")]
    GetKnowledgeFactorOfMartial = 244,
    [System.ComponentModel.Description("获取指定角色的性别")]
    GetCharacterGender = 245,
    [System.ComponentModel.Description("角色装备")]
    GetChrEquipment = 246,
    [System.ComponentModel.Description("获取角色所有知识种类")]
    GetCharacterAllKnowledgeIDList = 247,
    [System.ComponentModel.Description("角色指定武功")]
    GetChrSpecificMartial = 248,
    /// <summary>
    /// Primary and secondary martial arts run in parallel pairs: 249/250 here, SetEquipMartial and
    /// SetEquipSecondMartial (339/340), UnsetEquipedMartial and UnsetEquipedSecondMartial
    /// (347/348), and on the battle side 913/914 and 916/917.
    /// </summary>
    [System.ComponentModel.Description("角色指定类型的主武学")]
    GetSpecificTypeMartial = 249,
    [System.ComponentModel.Description("角色指定类型的副武学")]
    GetSpecificTypeSecondMartial = 250,
    [System.ComponentModel.Description("获取角色当前装备的所有武功种类")]
    GetCharacterAllEquipedMartialIDList = 251,
    [System.ComponentModel.Description("获取角色所有武功种类")]
    GetCharacterAllMartialIDList = 252,
    [System.ComponentModel.Description("获取指定角色的天性")]
    GetCharacterNature = 253,
    [System.ComponentModel.Description("角色种类名字")]
    GetCharacterInfoName = 254,
    [System.ComponentModel.Description("玩家掌门的名")]
    GetLeaderPersonalName = 255,
    [System.ComponentModel.Description("玩家掌门的姓")]
    GetLeaderSurName = 256,
    [System.ComponentModel.Description("角色年龄")]
    GetCharacterAge = 257,
    [System.ComponentModel.Description("角色衣服数量")]
    GetCharacterClothCount = 258,
    [System.ComponentModel.Description("获取角色招募需求的声望")]
    GetCharacterEnrollPrestige = 259,
    /// <summary>
    /// Character custom values are read here, written by SetCharacterFlag (328) and deleted by
    /// RemoveCharacterFlag (321).
    /// </summary>
    [System.ComponentModel.Description("角色自定义值")]
    GetCharacterFlag = 260,
    [System.ComponentModel.Description("角色地位")]
    GetCharacterGeneration = 261,
    [System.ComponentModel.Description("角色知识等级")]
    GetCharacterKnowledgeLevel = 262,
    [System.ComponentModel.Description("获取角色历练点")]
    GetCharacterPotential = 263,
    [System.ComponentModel.Description("角色的属性值")]
    GetCharacterProperty = 264,
    [System.ComponentModel.Description("角色的属性上限")]
    GetCharacterPropertyMax = 265,
    [System.ComponentModel.Description("角色境界")]
    GetCharacterRank = 266,
    [System.ComponentModel.Description("角色已故亲友数量")]
    GetCharacterSocialDeadRelativeCount = 267,
    [System.ComponentModel.Description("角色结仇数量")]
    GetCharacterSocialHatredCount = 268,
    [System.ComponentModel.Description("角色亲属数量")]
    GetCharacterSocialRelativeCount = 269,
    [System.ComponentModel.Description("角色装备总重量")]
    GetCharacterTotalEquipWeight = 270,
    [System.ComponentModel.Description("获取角色真气值")]
    GetCharacterZhenqi = 271,
    /// <summary>
    /// Hatred is read at 272 and set by SetHatred (524), which sits in the entity block; impression
    /// is read at 273 and written by ChangeImpress (300).
    /// </summary>
    [System.ComponentModel.Description("角色仇恨")]
    GetHatred = 272,
    [System.ComponentModel.Description("角色好感")]
    GetImpression = 273,
    [System.ComponentModel.Description("检查角色是否为阵营领袖")]
    CheckAllianceLeader = 274,
    [System.ComponentModel.Description("比较角色")]
    CheckCharacter = 275,
    [System.ComponentModel.Description("检查角色是否为叛徒")]
    CheckCharacterBetray = 276,
    [System.ComponentModel.Description("检查角色的门派关系")]
    CheckCharacterFamilyRelation = 277,
    [System.ComponentModel.Description("比较角色种类")]
    CheckCharacterInfo = 278,
    [System.ComponentModel.Description("角色在角色组中")]
    CheckCharacterListContainCharacter = 279,
    [System.ComponentModel.Description("检查指定角色天性")]
    CheckCharacterNature = 280,
    [System.ComponentModel.Description("检查角色是否出家")]
    CheckCharacterTonsure = 281,
    [System.ComponentModel.Description("检查角色特性")]
    CheckCharacteristic = 282,
    [System.ComponentModel.Description("检查角色人物出身")]
    CheckChrFamilyBackground = 283,
    [System.ComponentModel.Description("检查角色江湖经历")]
    CheckChrsetting = 284,
    [System.ComponentModel.Description("检查指定角色性别")]
    CheckGender = 285,
    [System.ComponentModel.Description("检查角色是否战斗中")]
    CheckInBattle = 286,
    /// <summary>
    /// Lovers and spouses each have a check (287, 288), setters (SetLover 344, SetCouple 337,
    /// SetOnlyMate 338) and a list getter (GetLoverList 356, GetMates 357); UnsetLover (350) ends a
    /// lover relation, while SetCouple is described as both setting and dissolving a marriage.
    /// </summary>
    [System.ComponentModel.Description("判断情人关系")]
    CheckLover = 287,
    [System.ComponentModel.Description("判断夫妻关系")]
    CheckMate = 288,
    [System.ComponentModel.Description("检查角色的最高四维")]
    CheckMaxFourProperty = 289,
    [System.ComponentModel.Description("检查指定角色属性")]
    CheckSpecificCharacterAttribute = 290,
    [System.ComponentModel.Description("检查指定角色武功")]
    CheckSpecificCharacterMartialSkill = 291,
    [System.ComponentModel.Description("检查角色的阵营")]
    CompareCharacterFamily = 292,
    [System.ComponentModel.Description("角色种类是否随机名字")]
    IsCharacterInfoRandomName = 293,
    /// <summary>
    /// IsPlayer is described as checking whether a character is a disciple of the player's school,
    /// not whether it is the leader; IsPlayerLeader (295) is the leader check.
    /// </summary>
    [System.ComponentModel.Description("检查是否玩家门派弟子")]
    IsPlayer = 294,
    [System.ComponentModel.Description("检查是否掌门")]
    IsPlayerLeader = 295,
    [System.ComponentModel.Description("增加角色江湖经历")]
    AddChrsetting = 296,
    [System.ComponentModel.Description("添加伤势")]
    AddInjury = 297,
    [System.ComponentModel.Description("提升指定角色知识经验")]
    AddSpecificCharacterKowledgeExp = 298,
    [System.ComponentModel.Description("交换角色装备")]
    ChangeEquipmentBetweenTwoCharacters = 299,
    [System.ComponentModel.Description("设置角色好感")]
    ChangeImpress = 300,
    [System.ComponentModel.Description("设置角色气血")]
    ChangeSpecificCharacterHP = 301,
    [System.ComponentModel.Description("设置角色食物")]
    ChangeSpecificCharacterHunger = 302,
    [System.ComponentModel.Description("设置角色内力")]
    ChangeSpecificCharacterMP = 303,
    [System.ComponentModel.Description("设置角色体力")]
    ChangeSpecificCharacterStamina = 304,
    [System.ComponentModel.Description("获得角色装备")]
    GainEquipmentFromOtherCharacter = 305,
    [System.ComponentModel.Description("复制角色当前武功配置")]
    ImitateCharacter = 306,
    [System.ComponentModel.Description("复制角色指定武功配置")]
    ImitateCharacterByIndex = 307,
    [System.ComponentModel.Description("提升指定角色的武功经验")]
    IncreaseSpecificCharacterMartial = 308,
    /// <summary>
    /// 309 and 310 act on all travelling characters at once, while 311 to 317 each take one
    /// specified character.
    /// </summary>
    [System.ComponentModel.Description("修改所有游历角色属性")]
    ModifyAllTravelerAttribute = 309,
    [System.ComponentModel.Description("修改所有游历角色武功")]
    ModifyAllTravelerMartialSkillLevel = 310,
    [System.ComponentModel.Description("修改指定角色年龄")]
    ModifySpecificCharacterAge = 311,
    [System.ComponentModel.Description("修改指定角色所有知识")]
    ModifySpecificCharacterAllKnowledge = 312,
    [System.ComponentModel.Description("修改指定角色所有武功")]
    ModifySpecificCharacterAllMartial = 313,
    [System.ComponentModel.Description("修改角色属性")]
    ModifySpecificCharacterAttribute = 314,
    [System.ComponentModel.Description("修改指定角色知识")]
    ModifySpecificCharacterKnowledge = 315,
    [System.ComponentModel.Description("修改指定角色武功")]
    ModifySpecificCharacterMartial = 316,
    [System.ComponentModel.Description("修改指定角色天性")]
    ModifySpecificCharacterNature = 317,
    [System.ComponentModel.Description("恢复角色所有伤势")]
    RecoverAllInjury = 318,
    [System.ComponentModel.Description("恢复角色状态")]
    RecoverCharacter = 319,
    [System.ComponentModel.Description("恢复角色伤势")]
    RecoverInjury = 320,
    [System.ComponentModel.Description("删除角色自定义值")]
    RemoveCharacterFlag = 321,
    [System.ComponentModel.Description("删除角色江湖经历")]
    RemoveChrsetting = 322,
    [System.ComponentModel.Description("设置战斗复制对象")]
    SetBattleMirrorImage = 323,
    [System.ComponentModel.Description("设置角色战斗位置")]
    SetBattlePosForChr = 324,
    [System.ComponentModel.Description("设置角色阵营")]
    SetCharacterAlliance = 325,
    [System.ComponentModel.Description("设置角色阵营地位")]
    SetCharacterAllianceGeneration = 326,
    [System.ComponentModel.Description("设置角色立绘图片")]
    SetCharacterCustomImage = 327,
    [System.ComponentModel.Description("设置角色自定义值")]
    SetCharacterFlag = 328,
    [System.ComponentModel.Description("设置角色性别")]
    SetCharacterGender = 329,
    [System.ComponentModel.Description("设置角色名字")]
    SetCharacterName = 330,
    [System.ComponentModel.Description("设置角色绰号")]
    SetCharacterNickName = 331,
    [System.ComponentModel.Description("设置角色历练点")]
    SetCharacterPotential = 332,
    [System.ComponentModel.Description("设置角色头衔")]
    SetCharacterTitle = 333,
    [System.ComponentModel.Description("显示/隐藏角色头衔")]
    SetCharacterTitleVisivle = 334,
    [System.ComponentModel.Description("角色出家/还俗")]
    SetCharacterTonsure = 335,
    [System.ComponentModel.Description("设置角色真气")]
    SetCharacterZhenqi = 336,
    [System.ComponentModel.Description("设置/解除夫妻关系")]
    SetCouple = 337,
    [System.ComponentModel.Description("设置唯一夫妻关系")]
    SetOnlyMate = 338,
    [System.ComponentModel.Description("设置指定角色的主武学")]
    SetEquipMartial = 339,
    [System.ComponentModel.Description("设置指定角色的副武学")]
    SetEquipSecondMartial = 340,
    [System.ComponentModel.Description("指定角色装备物品种类")]
    SetEquipment = 341,
    [System.ComponentModel.Description("指定角色装备物品")]
    SetEquipmentFromData = 342,
    [System.ComponentModel.Description("设置掌门名字")]
    SetLeaderName = 343,
    [System.ComponentModel.Description("设置情人")]
    SetLover = 344,
    [System.ComponentModel.Description("指定角色打通全经脉")]
    SpecificCharacterBreakAllAcupoint = 345,
    [System.ComponentModel.Description("取消角色自定义绰号")]
    UnsetCharacterNickName = 346,
    [System.ComponentModel.Description("取消指定角色的主武学")]
    UnsetEquipedMartial = 347,
    [System.ComponentModel.Description("取消指定角色的副武学")]
    UnsetEquipedSecondMartial = 348,
    [System.ComponentModel.Description("指定角色卸下装备")]
    UnsetEquipment = 349,
    [System.ComponentModel.Description("解除情人关系")]
    UnsetLover = 350,
    [System.ComponentModel.Description("更新角色数据")]
    UpdateCharacterData = 351,
    [System.ComponentModel.Description("角色组中第N个角色")]
    GetCharacterFromListByIndex = 352,
    [System.ComponentModel.Description("角色组中随机角色")]
    GetRandomCharacterFromList = 353,
    /// <summary>
    /// The Matching list getters (354, 359, 360, 362, 530, 536, 537, 849) are described as filtered
    /// by a condition, whereas plain ones such as GetPlayerCharacterList (358) and
    /// GetTravelPlayerList (361) give the whole set.
    /// </summary>
    [System.ComponentModel.Description("角色组(指定条件)")]
    GetCharacterListMatching = 354,
    [System.ComponentModel.Description("选择角色组")]
    GetFilterCharacterList = 355,
    [System.ComponentModel.Description("角色的情人")]
    GetLoverList = 356,
    [System.ComponentModel.Description("角色的所有配偶")]
    GetMates = 357,
    [System.ComponentModel.Description("玩家角色组")]
    GetPlayerCharacterList = 358,
    [System.ComponentModel.Description("玩家角色组(指定条件)")]
    GetPlayerCharacterListMatching = 359,
    [System.ComponentModel.Description("指定位置的符合条件的角色组")]
    GetRegionCharacterListMatching = 360,
    [System.ComponentModel.Description("游历角色组")]
    GetTravelPlayerList = 361,
    [System.ComponentModel.Description("游历角色组(指定条件)")]
    GetTravelPlayerListMatching = 362,
    [System.ComponentModel.Description("角色组中角色数量")]
    GetCharacterListAmount = 363,
    [System.ComponentModel.Description("角色组中所有角色满足条件")]
    AllCharacterListCondition = 364,
    [System.ComponentModel.Description("角色组中任意角色满足条件")]
    AnyCharacterListCondition = 365,
    [System.ComponentModel.Description("添加角色")]
    AddCharacter = 366,
    [System.ComponentModel.Description("添加角色组")]
    AddCharacterList = 367,
    [System.ComponentModel.Description("清空角色组")]
    ClearCharacterList = 368,
    [System.ComponentModel.Description("选取角色组内角色做动作")]
    ForCharacterGroupDoAction = 369,
    [System.ComponentModel.Description("移除角色")]
    RemoveCharacter = 370,
    /// <summary>
    /// The SelectConditional...DoAction members (371, 557 to 561, 856) filter and iterate in one
    /// action, while the For...DoAction members iterate a list that already exists.
    /// </summary>
    [System.ComponentModel.Description("选取符合条件的角色做动作")]
    SelectConditionalCharacterDoAction = 371,
    /// <summary>
    /// Start of the map block, 372 to 407. Maps and positions are separate kinds: 372 goes from a
    /// position to its map, and GetRegionListOfMap (384) goes from a map to all its positions.
    /// </summary>
    [System.ComponentModel.Description("指定位置所属地图")]
    GetMapFromMapRegion = 372,
    [System.ComponentModel.Description("选取位置")]
    GetFilterMapRegion = 373,
    [System.ComponentModel.Description("玩家上一个位置")]
    GetLastPlayerMapRegion = 374,
    [System.ComponentModel.Description("位置组中第N个成员")]
    GetMapRegionFromListByIndex = 375,
    /// <summary>
    /// By description, 376 is a temporarily marked position, distinct from the positions the player
    /// has marked (GetMarkedRegionList, 383) and from map flags (CheckMapFlag 390, AddMapFlag 397,
    /// RemoveMapFlag 403).
    /// </summary>
    [System.ComponentModel.Description("临时标记的位置")]
    GetMarkedMapRegion = 376,
    [System.ComponentModel.Description("获取指定位置相邻的位置")]
    GetNeighbourRegion = 377,
    [System.ComponentModel.Description("玩家当前位置")]
    GetPlayerMapRegion = 378,
    [System.ComponentModel.Description("随机位置")]
    GetRandomMapRegion = 379,
    [System.ComponentModel.Description("相邻的随机位置")]
    GetRandomMapRegionAdjoin = 380,
    [System.ComponentModel.Description("位置组中随机成员")]
    GetRandomMapRegionFromList = 381,
    [System.ComponentModel.Description("藏宝图目标位置")]
    GetTreasureMapPosition = 382,
    [System.ComponentModel.Description("获取玩家标记的所有位置")]
    GetMarkedRegionList = 383,
    [System.ComponentModel.Description("获取指定地图所有位置")]
    GetRegionListOfMap = 384,
    /// <summary>
    /// 385 gives the ID of the player's position, whereas GetPlayerMapRegion (378) gives the
    /// position itself.
    /// </summary>
    [System.ComponentModel.Description("玩家当前位置的ID")]
    GetPlayerRegionID = 385,
    [System.ComponentModel.Description("位置组中成员数量")]
    GetMapRegionListAmount = 386,
    [System.ComponentModel.Description("地图行动事件")]
    MapActionEvent = 387,
    [System.ComponentModel.Description("地图行动事件（带位置）")]
    MapActionWithPositionEvent = 388,
    [System.ComponentModel.Description("比较地图")]
    CheckMap = 389,
    [System.ComponentModel.Description("检查地图标记")]
    CheckMapFlag = 390,
    [System.ComponentModel.Description("比较位置")]
    CheckMapRegion = 391,
    [System.ComponentModel.Description("位置在位置组中")]
    CheckMapRegionListContainItem = 392,
    [System.ComponentModel.Description("检查地图类型")]
    CheckMapType = 393,
    [System.ComponentModel.Description("检查位置是否为任务的追踪位置")]
    CheckQuestTracePos = 394,
    [System.ComponentModel.Description("检查位置特性")]
    CheckRegionAttributes = 395,
    /// <summary>
    /// The Validate members (396 for positions, 467 for map entities, 817 for battle entities, 884
    /// for battle cells) are described as checking that the object exists.
    /// </summary>
    [System.ComponentModel.Description("检查位置是否存在")]
    ValidateRegion = 396,
    [System.ComponentModel.Description("添加地图标记")]
    AddMapFlag = 397,
    [System.ComponentModel.Description("添加位置")]
    AddMapRegion = 398,
    [System.ComponentModel.Description("清空位置组")]
    ClearMapRegionList = 399,
    /// <summary>
    /// Teleport comes in a delayed form (400) and a plain one, Teleport (407).
    /// </summary>
    [System.ComponentModel.Description("地图传送(延时)")]
    DelayedTeleport = 400,
    [System.ComponentModel.Description("选取位置组内成员做动作")]
    ForMapRegionListDoAction = 401,
    [System.ComponentModel.Description("执行交互")]
    GeneralInteraction = 402,
    [System.ComponentModel.Description("删除地图标记")]
    RemoveMapFlag = 403,
    [System.ComponentModel.Description("移除位置")]
    RemoveMapRegion = 404,
    /// <summary>
    /// The Null members (406, 518) clear the custom description set by their neighbours (405, 517);
    /// there is no separate Remove member for these descriptions.
    /// </summary>
    [System.ComponentModel.Description("设置位置的自定义描述")]
    SetRegionDesc = 405,
    [System.ComponentModel.Description("取消位置的自定义描述")]
    SetRegionDescNull = 406,
    [System.ComponentModel.Description("地图传送")]
    Teleport = 407,
    /// <summary>
    /// 408 stands alone between the map and entity blocks and reads the point kind of an exchange
    /// shop; goods are added to shops through 468 to 472.
    /// </summary>
    [System.ComponentModel.Description("获取指定兑换商店的积分种类")]
    GetShopAccumulatePointID = 408,
    /// <summary>
    /// Start of the entity block, 409 to 566. Three layers appear: the map entity, the character
    /// entity and the character behind it; 409, 410, 429 and 230 convert between them, and corpse,
    /// environment object and item entities have their own converters at 419, 420 and 422.
    /// </summary>
    [System.ComponentModel.Description("角色对应的角色实体")]
    GetChrEntityFromCharacter = 409,
    [System.ComponentModel.Description("地图实体对应的角色实体")]
    GetChrEntityFromMapEntity = 410,
    [System.ComponentModel.Description("遍历角色实体")]
    GetEnumCharacterEntity = 411,
    [System.ComponentModel.Description("选取角色实体")]
    GetFilterCharacterEntity = 412,
    [System.ComponentModel.Description("战斗实体的对应角色实体")]
    GetMapEntityByBattleEntity = 413,
    [System.ComponentModel.Description("最后创建的角色实体")]
    LastCreatedCharacterEntity = 414,
    [System.ComponentModel.Description("触发角色实体")]
    TriggerCharacterEntity = 415,
    [System.ComponentModel.Description("指定位置的指定种类的所有角色实体")]
    GetCharacterEntityListInRegion = 416,
    [System.ComponentModel.Description("指定位置的满足条件的所有角色实体")]
    GetCharacterEntityListMatchConditionInRegion = 417,
    [System.ComponentModel.Description("指定位置的有指定标记的所有角色实体")]
    GetCharacterEntityListWithFlagInRegion = 418,
    [System.ComponentModel.Description("地图实体对应的尸体实体")]
    GetCorpseEntityFromMapEntity = 419,
    [System.ComponentModel.Description("地图实体对应的环境物实体")]
    GetEnvEntityFromMapEntity = 420,
    [System.ComponentModel.Description("触发环境物实体")]
    TriggerEnvObjEntity = 421,
    [System.ComponentModel.Description("地图实体对应的物品实体")]
    GetItemEntityFromMapEntity = 422,
    [System.ComponentModel.Description("触发物品实体")]
    TriggerItemEntity = 423,
    /// <summary>
    /// Corpse entities link back to what they were before death: 424 gives that map entity and 433
    /// its kind, 440 reads the decay level and StopCorpseDecaying (526) turns decay on or off.
    /// </summary>
    [System.ComponentModel.Description("尸体实体生前的地图实体")]
    GetEntityAssociatedWithCorpse = 424,
    [System.ComponentModel.Description("指定ID的地图实体")]
    GetEntityDataByID = 425,
    [System.ComponentModel.Description("遍历地图实体")]
    GetEnumMapEntity = 426,
    [System.ComponentModel.Description("选取地图实体")]
    GetFilterMapEntity = 427,
    [System.ComponentModel.Description("当前与玩家交互的地图实体")]
    GetInteractingEntity = 428,
    [System.ComponentModel.Description("角色实体对应的地图实体")]
    GetMapEntityFromCharacterEntity = 429,
    [System.ComponentModel.Description("最后创建的地图实体")]
    LastCreatedMapEntity = 430,
    [System.ComponentModel.Description("触发实体")]
    TriggerMapEntity = 431,
    /// <summary>
    /// Despite the alliance name, 432 is described as the map entity kind of an alliance leader,
    /// which is why it sits among the entity kind getters 432 to 436.
    /// </summary>
    [System.ComponentModel.Description("获取阵营领袖的地图实体种类")]
    GetAllianceLeader = 432,
    [System.ComponentModel.Description("获取尸体实体生前的地图实体种类")]
    GetEntityInfoAssociatedWithCorpse = 433,
    [System.ComponentModel.Description("获取地图实体对应的地图实体种类")]
    GetEntityInfoID = 434,
    [System.ComponentModel.Description("遍历地图实体种类")]
    GetEnumMapEntityInfo = 435,
    [System.ComponentModel.Description("选取地图实体种类")]
    GetFilterMapEntityInfo = 436,
    [System.ComponentModel.Description("实体初始位置")]
    EntityOriginRegion = 437,
    [System.ComponentModel.Description("实体位置")]
    GetEntityMapRegion = 438,
    [System.ComponentModel.Description("地图实体的ID")]
    GetEntityID = 439,
    [System.ComponentModel.Description("获取尸体实体的腐烂程度")]
    GetCorpseDecayValue = 440,
    /// <summary>
    /// Map entities carry custom values (441, 516, 500) and separately parameters described as temp
    /// values (442, 522, 503); flags (459, 520, 501) are a third store, used through a check rather
    /// than a getter.
    /// </summary>
    [System.ComponentModel.Description("获取地图实体自定义值")]
    GetEntityCustomValue = 441,
    [System.ComponentModel.Description("地图实体参数")]
    GetEntityTempValue = 442,
    [System.ComponentModel.Description("实体行囊物品数量")]
    GetEnvObjSpecificItemAmount = 443,
    [System.ComponentModel.Description("指定位置实体数量")]
    GetRegionEntityAmount = 444,
    [System.ComponentModel.Description("指定位置指定实体数量")]
    GetRegionSpecificEntityAmount = 445,
    /// <summary>
    /// Entity events come in any and specific pairs, for clicks (446, 448) and for general events
    /// (447, 449).
    /// </summary>
    [System.ComponentModel.Description("任意地图实体被点击")]
    AnyEntityClicked = 446,
    [System.ComponentModel.Description("任意地图实体事件")]
    AnyEntityEvent = 447,
    [System.ComponentModel.Description("指定地图实体被点击")]
    SpecificEntityClicked = 448,
    [System.ComponentModel.Description("指定地图实体事件")]
    SpecificEntityEvent = 449,
    [System.ComponentModel.Description("角色实体在角色实体组中")]
    CharacterEntityIsInCharacterEntityList = 450,
    [System.ComponentModel.Description("检查角色实体AI")]
    CheckCharacterEntityAI = 451,
    [System.ComponentModel.Description("检查角色实体AI运行状态")]
    CheckCharacterEntityAIStatus = 452,
    [System.ComponentModel.Description("检查尸体实体的角色种类")]
    CheckCorpseChrInfo = 453,
    [System.ComponentModel.Description("检查尸体实体性别")]
    CheckCorpseGender = 454,
    /// <summary>
    /// The assistant is the travel-duel teammate: checked here, set by SetAssistantEntity (511),
    /// and kept out of a duel by BattleForKillWithoutAssistant (733).
    /// </summary>
    [System.ComponentModel.Description("检查角色实体是否游历决斗的队友")]
    CheckEntityAssistant = 455,
    [System.ComponentModel.Description("检查地图实体")]
    CheckEntityData = 456,
    [System.ComponentModel.Description("检查地图实体是否关联任务")]
    CheckEntityDataQuest = 457,
    [System.ComponentModel.Description("检查地图实体是否关联随机任务")]
    CheckEntityDataRandomQuest = 458,
    [System.ComponentModel.Description("检查地图实体标记")]
    CheckEntityFlag = 459,
    [System.ComponentModel.Description("检查实体跟随状态")]
    CheckEntityFollow = 460,
    [System.ComponentModel.Description("检查地图实体(种类)")]
    CheckEntityInfo = 461,
    [System.ComponentModel.Description("检查实体特性")]
    CheckEntityProperty = 462,
    [System.ComponentModel.Description("检查实体状态")]
    CheckEntityState = 463,
    [System.ComponentModel.Description("检查地图实体类型")]
    CheckEntityType = 464,
    [System.ComponentModel.Description("检查地图实体种类组是否包含指定项")]
    IsEntityInfoListContain = 465,
    [System.ComponentModel.Description("地图实体在地图实体组中")]
    MapEntityIsInMapEntityList = 466,
    [System.ComponentModel.Description("检查地图实体是否存在")]
    ValidateMapEntity = 467,
    /// <summary>
    /// 468 to 471 split exchange goods two ways: with or without an exchange condition, and priced
    /// in formula points or numeric points (the _FormularPoint and _NumericPoint suffixes);
    /// AddShopItem (472) adds to an ordinary shop.
    /// </summary>
    [System.ComponentModel.Description("兑换商店增加商品（公式积分）")]
    AddExchangeGoods_FormularPoint = 468,
    [System.ComponentModel.Description("兑换商店增加商品（数值积分）")]
    AddExchangeGoods_NumericPoint = 469,
    [System.ComponentModel.Description("兑换商店增加无兑换条件商品（公式积分）")]
    AddExchangeGoodsUnconditional_FormularPoint = 470,
    [System.ComponentModel.Description("兑换商店增加无兑换条件商品（数值积分）")]
    AddExchangeGoodsUnconditional_NumericPoint = 471,
    [System.ComponentModel.Description("商店增加商品")]
    AddShopItem = 472,
    [System.ComponentModel.Description("角色实体背叛门派")]
    CharacterEntityBetrayAlliance = 473,
    [System.ComponentModel.Description("为实体创建行囊物品")]
    CreateEntityBackpackItem = 474,
    /// <summary>
    /// The create variants 475 to 477 add a flag or a fixed ID; the newest map entity is then read
    /// through LastCreatedMapEntity (430), and the newest character entity through
    /// LastCreatedCharacterEntity (414).
    /// </summary>
    [System.ComponentModel.Description("创建地图实体")]
    CreateMapEntity = 475,
    [System.ComponentModel.Description("创建地图实体（附带标记）")]
    CreateMapEntityWithFlag = 476,
    [System.ComponentModel.Description("创建指定ID的地图实体")]
    CreateMapEntityWithID = 477,
    [System.ComponentModel.Description("招募角色实体")]
    EnrollEntity = 478,
    [System.ComponentModel.Description("角色实体寻路")]
    EntityNavigation = 479,
    [System.ComponentModel.Description("显示实体行囊界面")]
    ExecuteTakeOut = 480,
    [System.ComponentModel.Description("强制显示/隐藏实体")]
    ForceShowEntity = 481,
    [System.ComponentModel.Description("取消强制显示/隐藏实体")]
    ForceShowEntityCancel = 482,
    /// <summary>
    /// The kill actions vary scope (map or position) and selection (all character entities, or
    /// those of a given kind), giving 483, 484, 486 and 487; KillCharacterEntity (485) kills one.
    /// </summary>
    [System.ComponentModel.Description("杀死指定地图的所有角色实体")]
    KillAllChrEntityInMap = 483,
    [System.ComponentModel.Description("杀死指定位置的所有角色实体")]
    KillAllChrEntityInRegion = 484,
    [System.ComponentModel.Description("杀死角色实体")]
    KillCharacterEntity = 485,
    [System.ComponentModel.Description("杀死指定地图的角色实体")]
    KillChrEntityInfoInMap = 486,
    [System.ComponentModel.Description("杀死指定位置的角色实体")]
    KillChrEntityInfoInRegion = 487,
    [System.ComponentModel.Description("移动实体")]
    MoveEntity = 488,
    [System.ComponentModel.Description("移动实体并设置初始位置")]
    MoveEntityAndSetOriginPosition = 489,
    [System.ComponentModel.Description("移动玩家行囊的物品到实体行囊")]
    MoveItemToEntityBackpack = 490,
    [System.ComponentModel.Description("移动实体行囊的物品到玩家行囊")]
    MoveItemToPlayerBackpack = 491,
    [System.ComponentModel.Description("地图实体随机移动到城镇")]
    MoveToMainCity = 492,
    [System.ComponentModel.Description("运行/暂停角色实体AI")]
    PauseCharacterEntityAI = 493,
    [System.ComponentModel.Description("拾取实体行囊物品（忽略负重）")]
    PickEntityBackpack = 494,
    [System.ComponentModel.Description("拾取物品实体")]
    PickItemEntity = 495,
    [System.ComponentModel.Description("恢复角色实体状态")]
    RecoverEntity = 496,
    /// <summary>
    /// Removal follows a similar grid: everything in a map (497), entities in a map (502) or in a
    /// position (506), the latter two also filtered by flag (505, 507), and one entity (504).
    /// </summary>
    [System.ComponentModel.Description("删除指定地图全部实体")]
    RemoveAllEntityInMap = 497,
    [System.ComponentModel.Description("为实体删除行囊物品（按物品种类）")]
    RemoveEntityBackpackItem = 498,
    [System.ComponentModel.Description("为实体删除行囊物品")]
    RemoveEntityBackpackItemByID = 499,
    [System.ComponentModel.Description("删除地图实体自定义值")]
    RemoveEntityCustomValue = 500,
    [System.ComponentModel.Description("删除地图实体标记")]
    RemoveEntityFlag = 501,
    [System.ComponentModel.Description("删除指定地图的实体")]
    RemoveEntityInMap = 502,
    [System.ComponentModel.Description("删除地图实体参数")]
    RemoveEntityTempValue = 503,
    [System.ComponentModel.Description("删除地图实体")]
    RemoveMapEntity = 504,
    [System.ComponentModel.Description("删除指定地图的指定标记的实体")]
    RemoveMapEntityWithFlag = 505,
    [System.ComponentModel.Description("删除指定位置的实体")]
    RemoveRegionEntity = 506,
    [System.ComponentModel.Description("删除指定位置的指定标记的实体")]
    RemoveRegionEntityWithFlag = 507,
    [System.ComponentModel.Description("重置实体")]
    ResetEntity = 508,
    [System.ComponentModel.Description("复活实体")]
    ReviveEntity = 509,
    [System.ComponentModel.Description("指定位置复活实体")]
    ReviveEntityAtPosition = 510,
    [System.ComponentModel.Description("设置游历决斗的队友")]
    SetAssistantEntity = 511,
    [System.ComponentModel.Description("设置角色实体主动攻击")]
    SetCharacterEntityActiveAttack = 512,
    [System.ComponentModel.Description("设置角色实体特性")]
    SetCharacterEntityProperty = 513,
    [System.ComponentModel.Description("设置角色实体昏迷")]
    SetEntityComatose = 514,
    [System.ComponentModel.Description("设置角色实体昏迷时间")]
    SetEntityComatoseWithTime = 515,
    [System.ComponentModel.Description("设置地图实体自定义值")]
    SetEntityCustomValue = 516,
    [System.ComponentModel.Description("设置地图实体自定义描述")]
    SetEntityDesc = 517,
    [System.ComponentModel.Description("取消地图实体自定义描述")]
    SetEntityDescNull = 518,
    [System.ComponentModel.Description("设置地图实体自动删除")]
    SetEntityDestructTime = 519,
    [System.ComponentModel.Description("设置地图实体标记")]
    SetEntityFlag = 520,
    [System.ComponentModel.Description("设置角色实体跟随玩家")]
    SetEntityFollowPlayer = 521,
    [System.ComponentModel.Description("设置地图实体参数")]
    SetEntityTempValue = 522,
    [System.ComponentModel.Description("设置角色实体被劫持")]
    SetEntityTiedUp = 523,
    [System.ComponentModel.Description("设置角色仇恨值")]
    SetHatred = 524,
    /// <summary>
    /// The origin position is read by EntityOriginRegion (437) and set here, or together with a
    /// move by MoveEntityAndSetOriginPosition (489); by contrast the description of MoveEntity
    /// (488) mentions only the move.
    /// </summary>
    [System.ComponentModel.Description("设置实体初始位置")]
    SetOriginLocation = 525,
    [System.ComponentModel.Description("启用/关闭尸体腐烂")]
    StopCorpseDecaying = 526,
    [System.ComponentModel.Description("角色实体重新装备武学")]
    UpdateEntityEquipedMartials = 527,
    /// <summary>
    /// Entity lists 528 to 561 keep character entities and map entities in separate lists, plus a
    /// third list type for map entity kinds (AddMapEntityInfo 547, AddMapEntityInfoList 548,
    /// RemoveMapEntityInfoFromList 556).
    /// </summary>
    [System.ComponentModel.Description("角色实体组中第N个角色实体")]
    GetCharacterEntityFromListByIndex = 528,
    [System.ComponentModel.Description("角色实体组中随机角色实体")]
    GetRandomCharacterEntityFromList = 529,
    [System.ComponentModel.Description("角色实体组(指定条件)")]
    GetCharacterEntityListMatching = 530,
    [System.ComponentModel.Description("地图实体组中第N个地图实体")]
    GetMapEntityFromListByIndex = 531,
    [System.ComponentModel.Description("地图实体组中随机地图实体")]
    GetRandomMapEntityFromList = 532,
    [System.ComponentModel.Description("获取当前模组指定分组的地图实体种类")]
    GetEntityInfoListByCatalog = 533,
    [System.ComponentModel.Description("获取非模组指定分组的地图实体种类")]
    GetSystemEntityInfoListByCatalog = 534,
    [System.ComponentModel.Description("获取指定建筑种类的所有地图实体")]
    GetEntityDataByBuildingType = 535,
    [System.ComponentModel.Description("地图实体组(指定条件)")]
    GetMapEntityListMatching = 536,
    [System.ComponentModel.Description("指定位置符合条件的实体组")]
    GetRegionEntityListMatching = 537,
    [System.ComponentModel.Description("角色实体组中角色实体数量")]
    GetCharacterEntityListAmount = 538,
    [System.ComponentModel.Description("地图实体组中地图实体数量")]
    GetMapEntityListAmount = 539,
    /// <summary>
    /// This is where the All/Any order interleaves: 540 and 542 are the character entity pair, 541
    /// and 543 the map entity pair.
    /// </summary>
    [System.ComponentModel.Description("角色实体组中所有实体满足条件")]
    AllCharacterEntityListCondition = 540,
    [System.ComponentModel.Description("地图实体组中所有实体满足条件")]
    AllMapEntityListCondition = 541,
    [System.ComponentModel.Description("角色实体组中任意实体满足条件")]
    AnyCharacterEntityListCondition = 542,
    [System.ComponentModel.Description("地图实体组中任意实体满足条件")]
    AnyMapEntityListCondition = 543,
    [System.ComponentModel.Description("添加角色实体")]
    AddCharacterEntity = 544,
    [System.ComponentModel.Description("添加角色实体组")]
    AddCharacterEntityList = 545,
    [System.ComponentModel.Description("添加地图实体")]
    AddMapEntity = 546,
    [System.ComponentModel.Description("添加地图实体种类")]
    AddMapEntityInfo = 547,
    [System.ComponentModel.Description("添加地图实体种类组")]
    AddMapEntityInfoList = 548,
    [System.ComponentModel.Description("添加地图实体组")]
    AddMapEntityList = 549,
    [System.ComponentModel.Description("清空角色实体组")]
    ClearCharacterEntityList = 550,
    [System.ComponentModel.Description("清空地图实体组")]
    ClearMapEntityList = 551,
    [System.ComponentModel.Description("选取角色实体组内实体做动作")]
    ForCharacterEntityListDoAction = 552,
    [System.ComponentModel.Description("选取地图实体组内实体做动作")]
    ForMapEntityGroupDoAction = 553,
    [System.ComponentModel.Description("移除角色实体")]
    RemoveCharacterEntity = 554,
    [System.ComponentModel.Description("移除地图实体")]
    RemoveMapEntityFromList = 555,
    [System.ComponentModel.Description("移除地图实体种类")]
    RemoveMapEntityInfoFromList = 556,
    [System.ComponentModel.Description("选取指定地图的符合条件的角色实体做动作")]
    SelectAMapConditionalCharacterEntityDoAction = 557,
    [System.ComponentModel.Description("选取指定位置的符合条件的角色实体做动作")]
    SelectARegionConditionalCharacterEntityDoAction = 558,
    [System.ComponentModel.Description("选取指定位置的符合条件的地图实体做动作")]
    SelectARegionConditionalMapEntityDoAction = 559,
    [System.ComponentModel.Description("选取符合条件的角色实体做动作")]
    SelectConditionalCharacterEntityDoAction = 560,
    [System.ComponentModel.Description("选取符合条件的地图实体做动作")]
    SelectConditionalMapEntityDoAction = 561,
    /// <summary>
    /// CheckSwitchStatus reads an environment object's switch; by description SetEnvObjState (565)
    /// toggles the switch and SwitchEnvObjState (566) sets it, so pick between them by description
    /// rather than by name.
    /// </summary>
    [System.ComponentModel.Description("检查开关状态")]
    CheckSwitchStatus = 562,
    [System.ComponentModel.Description("设置锁的状态")]
    SetEnvEntityLocked = 563,
    [System.ComponentModel.Description("设置环境物立绘图片")]
    SetEnvObjCustomImage = 564,
    [System.ComponentModel.Description("切换开关状态")]
    SetEnvObjState = 565,
    [System.ComponentModel.Description("设置开关状态")]
    SwitchEnvObjState = 566,
    /// <summary>
    /// Start of the trigger block, 567 to 583. Triggers and dynamic triggers are separate:
    /// CurTrigger (571) is the running trigger, CurDynamicTrigger (568) the running dynamic one;
    /// dynamic triggers are added at 574 and removed at 580, and LastDynamicTrigger (570) is the
    /// one added last.
    /// </summary>
    [System.ComponentModel.Description("最后创建的延迟触发器")]
    LastDelayTrigger = 567,
    [System.ComponentModel.Description("当前动态触发器")]
    CurDynamicTrigger = 568,
    [System.ComponentModel.Description("随机任务已注册的动态触发器")]
    GetRandomQuestAddedTrigger = 569,
    [System.ComponentModel.Description("最后添加的动态触发器")]
    LastDynamicTrigger = 570,
    [System.ComponentModel.Description("当前触发器")]
    CurTrigger = 571,
    [System.ComponentModel.Description("检查触发器状态")]
    CheckTrigger = 572,
    [System.ComponentModel.Description("检查触发器条件")]
    CheckTriggerCondition = 573,
    [System.ComponentModel.Description("添加动态触发器")]
    AddDynamicTrigger = 574,
    [System.ComponentModel.Description("延迟开关触发器")]
    DelayActiveTrigger = 575,
    /// <summary>
    /// Delayed runs are scheduled by 576 (run) and 575 (turn on or off) and cancelled by
    /// DelayTriggerRemove (577); LastDelayTrigger (567) is the delayed trigger created last.
    /// </summary>
    [System.ComponentModel.Description("延迟运行触发器")]
    DelayTrigger = 576,
    [System.ComponentModel.Description("移除延迟触发器")]
    DelayTriggerRemove = 577,
    /// <summary>
    /// By description, 578 runs a trigger ignoring its event and 579 runs its actions, while
    /// CheckTriggerCondition (573) tests a trigger's conditions and CheckTrigger (572) its state.
    /// </summary>
    [System.ComponentModel.Description("运行触发器（忽略事件）")]
    ExecuteTrigger = 578,
    [System.ComponentModel.Description("运行触发器动作")]
    ExecuteTriggerAction = 579,
    [System.ComponentModel.Description("删除动态触发器")]
    RemoveDynamicTrigger = 580,
    /// <summary>
    /// Bulk activation is split by owner: 581 for the non-mod triggers of a category, 583 for the
    /// current mod's triggers of a category, and 582 for one trigger.
    /// </summary>
    [System.ComponentModel.Description("设置非模组指定分类的触发器激活状态")]
    SetSystemTriggersState = 581,
    [System.ComponentModel.Description("设置触发器激活状态")]
    SetTriggerState = 582,
    [System.ComponentModel.Description("设置当前模组指定分类的触发器激活状态")]
    SetTriggersState = 583,
    /// <summary>
    /// Dialog flow: CreateDialog (586) or CreateDialogWithChrID (589) opens a dialog, 587 adds a
    /// button to a given dialog and 588 to the dialog created last, DialogClickEvent (585) reacts
    /// to a click and this member gives the clicked button's index.
    /// </summary>
    [System.ComponentModel.Description("点击的对话框按钮序号")]
    ClickedDialogButtonID = 584,
    [System.ComponentModel.Description("对话框点击事件")]
    DialogClickEvent = 585,
    [System.ComponentModel.Description("创建对话框")]
    CreateDialog = 586,
    [System.ComponentModel.Description("创建指定对话框的按钮")]
    CreateDialogButton = 587,
    [System.ComponentModel.Description("创建对话框按钮")]
    CreateDialogButtonForLastDialog = 588,
    [System.ComponentModel.Description("创建对话框（显示角色形象）")]
    CreateDialogWithChrID = 589,
    /// <summary>
    /// Input fields are created for a float, an int or text (593 to 595) and answer through the
    /// confirm (592) or cancel (591) event; this member is described as the entered text.
    /// </summary>
    [System.ComponentModel.Description("输入框文本")]
    InputContent = 590,
    [System.ComponentModel.Description("输入框取消事件")]
    InputCancelEvent = 591,
    [System.ComponentModel.Description("输入框确定事件")]
    InputConfirmEvent = 592,
    [System.ComponentModel.Description("创建小数输入框")]
    CreateInputFieldFloat = 593,
    [System.ComponentModel.Description("创建整数输入框")]
    CreateInputFieldInt = 594,
    [System.ComponentModel.Description("创建文本输入框")]
    CreateInputFiled = 595,
    /// <summary>
    /// Queued messages added by 597 and 598 end with this event, separate from the directly shown
    /// messages of 601 to 603.
    /// </summary>
    [System.ComponentModel.Description("队列消息显示完成")]
    QueueMessageEnd = 596,
    [System.ComponentModel.Description("添加队列消息")]
    AddMaskerMessage = 597,
    [System.ComponentModel.Description("添加队列消息（指定NPC）")]
    AddMaskerMessageWithEntity = 598,
    [System.ComponentModel.Description("添加社交信息")]
    AddSocialRecord = 599,
    [System.ComponentModel.Description("清空游戏消息")]
    ClearRecord = 600,
    [System.ComponentModel.Description("显示游戏消息")]
    DisplayMessage = 601,
    [System.ComponentModel.Description("显示游戏消息（指定NPC）")]
    DisplayMessageFromEntity = 602,
    [System.ComponentModel.Description("显示带消息类型的游戏消息")]
    DisplayMessageWithRecordType = 603,
    [System.ComponentModel.Description("显示浮动信息")]
    ShowFloatText = 604,
    [System.ComponentModel.Description("显示弹窗提示")]
    ShowPrompt = 605,
    /// <summary>
    /// Start of the quest block, 606 to 619: requirement value and maximum (606, 607), stage checks
    /// and setters (611, 614, 615) and tracing; by description 615 jumps to a stage, next to the
    /// plain SetQuestStage (614).
    /// </summary>
    [System.ComponentModel.Description("获取任务要求数值")]
    GetQuestRequirement = 606,
    [System.ComponentModel.Description("获取任务要求数值上限")]
    GetQuestRequirementMaxValue = 607,
    [System.ComponentModel.Description("任务事件")]
    QuestEvent = 608,
    [System.ComponentModel.Description("检查任务结束")]
    CheckQuestOver = 609,
    [System.ComponentModel.Description("检查任务进行")]
    CheckQuestProcessing = 610,
    [System.ComponentModel.Description("检查任务阶段")]
    CheckQuestStage = 611,
    [System.ComponentModel.Description("设置任务倒计时")]
    SetQuestCountdown = 612,
    [System.ComponentModel.Description("设置任务要求数值")]
    SetQuestRequirement = 613,
    [System.ComponentModel.Description("设置任务阶段")]
    SetQuestStage = 614,
    [System.ComponentModel.Description("跳转任务阶段")]
    SetQuestStageWithoutMessage = 615,
    /// <summary>
    /// A quest can trace an entity (616) or a position (617); CheckQuestTracePos (394) tests the
    /// position side, 618 shows or hides tracking and 619 updates the tracking text.
    /// </summary>
    [System.ComponentModel.Description("设置任务的追踪目标")]
    SetQuestTraceEntity = 616,
    [System.ComponentModel.Description("设置任务的追踪位置")]
    SetQuestTracePos = 617,
    [System.ComponentModel.Description("显示/隐藏任务追踪")]
    ShowQuestTracking = 618,
    [System.ComponentModel.Description("更新任务追踪信息")]
    UpdateQuestTraceLog = 619,
    /// <summary>
    /// Random quests 620 to 634 expose their parts as getters (alliance, item, entity, position,
    /// trigger) and are reached from a map entity (626) or a dynamic trigger (627).
    /// </summary>
    [System.ComponentModel.Description("随机任务的阵营")]
    GetRandomQuestAlliance = 620,
    [System.ComponentModel.Description("随机任务物品对应的物品")]
    GetRandomQuestItemData = 621,
    [System.ComponentModel.Description("随机任务物品对应的物品种类")]
    GetRandomQuestItemInfoID = 622,
    [System.ComponentModel.Description("随机任务的实体")]
    GetRandomQuestEntity = 623,
    [System.ComponentModel.Description("随机任务的位置")]
    GetRandomQuestMapRegion = 624,
    [System.ComponentModel.Description("当前触发的随机任务")]
    GetCurRandomQuest = 625,
    [System.ComponentModel.Description("地图实体关联的随机任务")]
    GetEntityRandomQuest = 626,
    [System.ComponentModel.Description("动态触发器关联的随机任务")]
    GetRandomQuestByDTrigger = 627,
    [System.ComponentModel.Description("随机任务的物品")]
    GetRandomQuestItem = 628,
    [System.ComponentModel.Description("随机任务的触发器")]
    GetRandomQuestTrigger = 629,
    [System.ComponentModel.Description("随机任务物品的数量")]
    GetRandomQuestItemAmount = 630,
    [System.ComponentModel.Description("移除随机任务")]
    RemoveRandomQuest = 631,
    [System.ComponentModel.Description("隐藏随机任务位置")]
    SetRandomQuestRegionHide = 632,
    [System.ComponentModel.Description("设置随机任务阶段")]
    SetRandomQuestStage = 633,
    [System.ComponentModel.Description("追踪随机任务")]
    SetRandomQuestTrace = 634,
    /// <summary>
    /// Start of the battle block, 635 to 889, the largest domain here at 255 members: action
    /// results, events, checks, actions, battle entities, their lists and grid cells.
    /// </summary>
    [System.ComponentModel.Description("触发战斗实体所受伤害的类型")]
    RecieveDamageType = 635,
    [System.ComponentModel.Description("招式结果的无视防御系数")]
    GetBattleActionResultIgnoreDefenceFactor = 636,
    [System.ComponentModel.Description("战斗实体当前施展的招式")]
    GetBattleEntityAtkMoveInfo = 637,
    [System.ComponentModel.Description("获取招式的武功类型")]
    GetMoveMartialType = 638,
    /// <summary>
    /// Current action damage splits into physical (639), force (640) and total (641), with huajin
    /// damage at 643; SetBattleActionResultForceDamage (742) and
    /// SetBattleActionResultPhysicalDamage (743) write the two parts, and no member sets the total.
    /// </summary>
    [System.ComponentModel.Description("当前招式的外功伤害")]
    GetBattleActionResultPhysicalDamage = 639,
    [System.ComponentModel.Description("当前招式的内功伤害")]
    GetBattleActionResultForceDamage = 640,
    [System.ComponentModel.Description("当前招式的总伤害")]
    GetBattleActionResultDamage = 641,
    [System.ComponentModel.Description("当前损失的内力")]
    CostMP = 642,
    [System.ComponentModel.Description("招式结果的化劲伤害")]
    GetBattleActionResultHuajinDamage = 643,
    /// <summary>
    /// 644 totals damage dealt this battle, 645 damage dealt by one entity to another (the _AtoB
    /// suffix), and 646 damage received.
    /// </summary>
    [System.ComponentModel.Description("战斗实体本场战斗造成的总伤害")]
    GetBattleEntityDamage = 644,
    [System.ComponentModel.Description("战斗实体对另一战斗实体在本场战斗造成的总伤害")]
    GetBattleEntityDamage_AtoB = 645,
    [System.ComponentModel.Description("战斗实体本场战斗受到的总伤害")]
    GetBattleEntityRecievedDamage = 646,
    [System.ComponentModel.Description("最后播放的战斗特效ID")]
    GetLastPlayedEffectID = 647,
    [System.ComponentModel.Description("获取招式的范围")]
    GetMartialMoveCastArea = 648,
    [System.ComponentModel.Description("获取招式属性")]
    GetMoveProperty = 649,
    [System.ComponentModel.Description("获取指定实体的招式总内功伤害")]
    GetMoveTotalForceDamage = 650,
    [System.ComponentModel.Description("获取指定实体的招式总外功伤害")]
    GetMoveTotalPhysicalDamage = 651,
    [System.ComponentModel.Description("伤势值")]
    InjuryProgress = 652,
    [System.ComponentModel.Description("战斗实体最近一次受到的招式内功伤害")]
    LastInternalInjury = 653,
    [System.ComponentModel.Description("战斗实体最近一次受到的招式外功伤害")]
    LastTrauma = 654,
    [System.ComponentModel.Description("触发战斗实体所受伤害")]
    RecieveDamage = 655,
    [System.ComponentModel.Description("当前恢复的气血")]
    RecoveredHP = 656,
    [System.ComponentModel.Description("当前恢复的内力")]
    RecoveredMP = 657,
    /// <summary>
    /// Battle lifecycle events: start (661, and 662 for a given battle ID), exit (658, and 659
    /// without ID) and over (660).
    /// </summary>
    [System.ComponentModel.Description("退出战斗事件")]
    BattleEvent = 658,
    [System.ComponentModel.Description("退出战斗事件（无ID）")]
    BattleEventWithoutID = 659,
    [System.ComponentModel.Description("战斗结束事件")]
    BattleOver = 660,
    [System.ComponentModel.Description("战斗开始事件")]
    BattleStartEvent = 661,
    [System.ComponentModel.Description("指定战斗ID开始事件")]
    BattleStartEventWithID = 662,
    /// <summary>
    /// 663 to 675 are Generic events for any battle entity; by description the move stages are
    /// prepare (671), command (675), perform effect (670), damage (668), knock down (669) and cast
    /// end (667).
    /// </summary>
    [System.ComponentModel.Description("任意战斗实体受伤害")]
    GenericEntityDamaged = 663,
    [System.ComponentModel.Description("任意战斗实体倒地")]
    GenericEntityFall = 664,
    [System.ComponentModel.Description("战斗实体复活")]
    GenericEntityRevive = 665,
    [System.ComponentModel.Description("任意战斗实体准备施展武功")]
    GenericEntitySpecificMartialStart = 666,
    [System.ComponentModel.Description("战斗实体施展招式结束")]
    GenericEntitySpecificMovesCasted = 667,
    [System.ComponentModel.Description("战斗实体招式造成伤害")]
    GenericEntitySpecificMovesDamage = 668,
    [System.ComponentModel.Description("任意战斗实体当前招式击倒敌人")]
    GenericEntitySpecificMovesKill = 669,
    [System.ComponentModel.Description("战斗实体发动招式效果")]
    GenericEntitySpecificMovesPerformed = 670,
    [System.ComponentModel.Description("战斗实体准备施展招式")]
    GenericEntitySpecificMovesStart = 671,
    [System.ComponentModel.Description("任意战斗实体开始战斗")]
    GenericEntityStartBattle = 672,
    [System.ComponentModel.Description("任意战斗实体回合结束")]
    GenericEntityTurnEnd = 673,
    [System.ComponentModel.Description("任意战斗实体回合开始")]
    GenericEntityTurnStart = 674,
    [System.ComponentModel.Description("战斗实体发布招式指令")]
    GenericEnttiySpecificMovesCommand = 675,
    /// <summary>
    /// From here events are tied to an owner: a given equipped item (676 to 679), a primary martial
    /// art user (680, 681, 683, 685, 686), a secondary one (682, 684, 699 to 701) and a given
    /// modifier (687 to 698).
    /// </summary>
    [System.ComponentModel.Description("指定装备物品战斗开始")]
    ItemBattleBegin = 676,
    [System.ComponentModel.Description("指定装备物品战斗结束")]
    ItemBattleEnd = 677,
    [System.ComponentModel.Description("指定装备物品回合开始")]
    ItemTurnBegin = 678,
    [System.ComponentModel.Description("指定装备物品回合结束")]
    ItemTurnEnd = 679,
    [System.ComponentModel.Description("指定主武学使用者开始战斗")]
    MartialBattleStart = 680,
    /// <summary>
    /// BeforeDeath and Death are separate events: about to fall (681, 682, 691) and fallen (683,
    /// 684, 692).
    /// </summary>
    [System.ComponentModel.Description("指定主武学使用者准备倒地")]
    MartialBeforeDeath = 681,
    [System.ComponentModel.Description("指定副武学使用者准备倒地")]
    SecondMartialBeforeDeath = 682,
    [System.ComponentModel.Description("指定主武学使用者倒地")]
    MartialDeath = 683,
    [System.ComponentModel.Description("指定副武学使用者倒地")]
    SecondMartialDeath = 684,
    [System.ComponentModel.Description("指定主武学使用者回合结束")]
    MartialTurnEnd = 685,
    [System.ComponentModel.Description("指定主武学使用者回合开始")]
    MartialTurnStart = 686,
    [System.ComponentModel.Description("战斗中指定状态效果附加")]
    ModifierAdded = 687,
    [System.ComponentModel.Description("指定状态效果战斗结束")]
    ModifierBattleOver = 688,
    [System.ComponentModel.Description("指定状态效果战斗开始")]
    ModifierBattleStart = 689,
    [System.ComponentModel.Description("拥有指定状态效果的战斗实体损失内力")]
    ModifierCostMP = 690,
    [System.ComponentModel.Description("拥有指定状态效果的战斗实体准备倒地")]
    ModifierBeforeDeath = 691,
    [System.ComponentModel.Description("拥有指定状态效果的战斗实体倒地")]
    ModifierDeath = 692,
    [System.ComponentModel.Description("战斗中指定状态效果结束")]
    ModifierOver = 693,
    [System.ComponentModel.Description("拥有指定状态效果的战斗实体恢复气血")]
    ModifierRecoverHP = 694,
    [System.ComponentModel.Description("拥有指定状态效果的战斗实体恢复内力")]
    ModifierRecoverMP = 695,
    [System.ComponentModel.Description("战斗中指定状态效果刷新")]
    ModifierRefresh = 696,
    [System.ComponentModel.Description("指定状态效果回合结束")]
    ModifierTurnEnd = 697,
    [System.ComponentModel.Description("指定状态效果回合开始")]
    ModifierTurnStart = 698,
    [System.ComponentModel.Description("指定副武学使用者开始战斗")]
    SecondMartialBattleStart = 699,
    [System.ComponentModel.Description("指定副武学使用者回合结束")]
    SecondMartialTurnEnd = 700,
    [System.ComponentModel.Description("指定副武学使用者回合开始")]
    SecondMartialTurnStart = 701,
    /// <summary>
    /// Battle checks 702 to 724 test the current action and its results; 706 and 707 test all or
    /// any of the results, so one action can carry more than one result.
    /// </summary>
    [System.ComponentModel.Description("判断自动战斗")]
    CheckAutoBattle = 702,
    [System.ComponentModel.Description("检查当前是否在追击")]
    CheckBattleActionAdditionAttack = 703,
    [System.ComponentModel.Description("检查当前是否在连击")]
    CheckBattleActionCombo = 704,
    [System.ComponentModel.Description("检查当前招式结果")]
    CheckBattleActionResult = 705,
    [System.ComponentModel.Description("所有招式结果满足条件")]
    CheckBattleActionResultAll = 706,
    [System.ComponentModel.Description("任意招式结果满足条件")]
    CheckBattleActionResultAny = 707,
    [System.ComponentModel.Description("检查当前行动目标类型")]
    CheckBattleActionTargetType = 708,
    [System.ComponentModel.Description("检查当前招式的目标影响类型")]
    CheckBattleTeamFilter = 709,
    [System.ComponentModel.Description("检查战斗类型")]
    CheckBattleType = 710,
    [System.ComponentModel.Description("判断反击")]
    CheckCounter = 711,
    [System.ComponentModel.Description("检查当前施展的招式")]
    CheckMartialMove = 712,
    [System.ComponentModel.Description("检查当前招式攻击的部位")]
    CheckMartialMoveBodyPart = 713,
    [System.ComponentModel.Description("检查当前施展招式的武功类型")]
    CheckMoveMartialType = 714,
    [System.ComponentModel.Description("当前招式结果是否无视化劲")]
    IsMoveResultIgnoreHuajing = 715,
    [System.ComponentModel.Description("当前招式结果是否无视护盾")]
    IsMoveResultIgnoreShield = 716,
    [System.ComponentModel.Description("当前招式结果是否必定命中")]
    IsMoveResultHitWithoutFail = 717,
    [System.ComponentModel.Description("当前招式结果是否必定暴击")]
    IsMoveResultForceCrit = 718,
    [System.ComponentModel.Description("检查触发战斗实体所受伤害的来源类型")]
    CheckRecieveDamageSourceType = 719,
    [System.ComponentModel.Description("判断战斗实体是否在反击范围内")]
    CheckWithinCounterRange = 720,
    [System.ComponentModel.Description("伤害类型比较")]
    CompareBattleDamageType = 721,
    [System.ComponentModel.Description("检查战斗实体是否在招式范围内")]
    IsBattleEntityInMoveRange = 722,
    [System.ComponentModel.Description("检查当前施展的招式是否为攻击类武学招式")]
    IsMartialMoveOffensive = 723,
    [System.ComponentModel.Description("检查招式是否禁用")]
    IsMoveDeactive = 724,
    /// <summary>
    /// By description, this adds a target to the current move, whose full target list is
    /// GetMoveTargetList (850) and whose membership test is CheckBattleActionTarget (800).
    /// </summary>
    [System.ComponentModel.Description("添加当前招式目标")]
    AddBattleActionTarget = 725,
    /// <summary>
    /// Battle effects are system or custom, each played on an entity or in a battle cell (726 to
    /// 729); GetLastPlayedEffectID (647) gives the ID of the latest, and RemoveBattleEffect (730)
    /// removes by ID.
    /// </summary>
    [System.ComponentModel.Description("播放系统战斗特效")]
    PlayBattleEffect = 726,
    [System.ComponentModel.Description("播放自制战斗特效")]
    PlayBattleEffectCustom = 727,
    [System.ComponentModel.Description("在指定位置播放系统战斗特效")]
    PlayBattleEffectInBattleCell = 728,
    [System.ComponentModel.Description("在指定位置播放自制战斗特效")]
    PlayBattleEffectCustomInBattleCell = 729,
    [System.ComponentModel.Description("移除指定ID的战斗特效")]
    RemoveBattleEffect = 730,
    /// <summary>
    /// 731 starts a sparring bout, 732 a duel, and 733 a duel in which the assistant may not fight.
    /// </summary>
    [System.ComponentModel.Description("游历切磋")]
    BattleForCompete = 731,
    [System.ComponentModel.Description("游历决斗")]
    BattleForKill = 732,
    [System.ComponentModel.Description("游历决斗（禁止战斗队友参战）")]
    BattleForKillWithoutAssistant = 733,
    [System.ComponentModel.Description("清空战斗消息")]
    ClearBattleRecord = 734,
    [System.ComponentModel.Description("进行反击")]
    CounterAttack = 735,
    [System.ComponentModel.Description("结束战斗")]
    EndBattle = 736,
    [System.ComponentModel.Description("强制自动战斗")]
    ForceAutoBattle = 737,
    [System.ComponentModel.Description("更新战斗行动按钮")]
    RefreshBattleCommandButton = 738,
    /// <summary>
    /// Move cooldowns: reset all (739), reset one (740), set (749) and read (GetMoveCooldown, 947).
    /// </summary>
    [System.ComponentModel.Description("重置所有招式调息时间")]
    ResetAllMoveCooldown = 739,
    [System.ComponentModel.Description("重置招式调息时间")]
    ResetMoveCooldown = 740,
    [System.ComponentModel.Description("设置当前行动招式")]
    SetBattleAction = 741,
    [System.ComponentModel.Description("设置招式的内功伤害")]
    SetBattleActionResultForceDamage = 742,
    [System.ComponentModel.Description("设置招式的外功伤害")]
    SetBattleActionResultPhysicalDamage = 743,
    [System.ComponentModel.Description("设置战斗镜头目标")]
    SetCameraTarget = 744,
    [System.ComponentModel.Description("设置敌人战斗阵型")]
    SetEnemyBattleFormation = 745,
    [System.ComponentModel.Description("开启/关闭战斗限时")]
    SetIgnoreTimeLimit = 746,
    [System.ComponentModel.Description("设置招式额外内力消耗")]
    SetMartialMoveExtraMPCost = 747,
    [System.ComponentModel.Description("启用/禁用招式")]
    SetMoveActive = 748,
    [System.ComponentModel.Description("设置招式调息时间")]
    SetMoveCooldown = 749,
    [System.ComponentModel.Description("设置玩家战斗阵型")]
    SetPlayerBattleFormation = 750,
    [System.ComponentModel.Description("设置队伍阵法")]
    SetZhenFa = 751,
    [System.ComponentModel.Description("设置角色阵法")]
    SetZhenFaForChr = 752,
    [System.ComponentModel.Description("显示战斗浮动信息")]
    ShowBattleFloatingMsg = 753,
    [System.ComponentModel.Description("添加战斗消息")]
    ShowBattleMsg = 754,
    [System.ComponentModel.Description("添加次要战斗消息")]
    ShowBattleMsgAfter = 755,
    [System.ComponentModel.Description("显示战斗消息")]
    ShowBattleMsgImmediate = 756,
    /// <summary>
    /// Getters 757 to 773 name roles in the current action or event: caster, target, trigger,
    /// murderer, damage source, current actor, modifier caster and target.
    /// </summary>
    [System.ComponentModel.Description("施展战斗实体")]
    CasterBattleEntity = 757,
    [System.ComponentModel.Description("目标战斗实体")]
    TargetBattleEntity = 758,
    [System.ComponentModel.Description("遍历战斗实体")]
    GetEnumBattleEntity = 759,
    [System.ComponentModel.Description("选取战斗实体")]
    GetFilterBattleEntity = 760,
    [System.ComponentModel.Description("触发战斗实体")]
    TriggerBattleEntity = 761,
    [System.ComponentModel.Description("凶手战斗实体")]
    MurdererBattleEntity = 762,
    [System.ComponentModel.Description("伤害来源战斗实体")]
    DamageBattleEntity = 763,
    [System.ComponentModel.Description("当前行动的战斗实体")]
    CurrentBattleEntity = 764,
    [System.ComponentModel.Description("获取指定角色对应的战斗实体")]
    GetBattleEntityByChrID = 765,
    [System.ComponentModel.Description("获取指定ID的战斗实体")]
    GetBattleEntityByID = 766,
    [System.ComponentModel.Description("获取指定位置的战斗实体")]
    GetBattleEntityInGridCell = 767,
    [System.ComponentModel.Description("获取最后创建的战斗实体")]
    GetLastCreatedBattleEntity = 768,
    [System.ComponentModel.Description("属性最高的战斗实体")]
    GetMaxPropertyEntity = 769,
    [System.ComponentModel.Description("属性最低的战斗实体")]
    GetMinPropertyEntity = 770,
    [System.ComponentModel.Description("获取生成地面效果的战斗实体")]
    GetOwnerOfTerrainEffect = 771,
    [System.ComponentModel.Description("附加状态效果的战斗实体")]
    ModifierCasterEntity = 772,
    [System.ComponentModel.Description("状态效果的目标实体")]
    ModifierTargetEntity = 773,
    [System.ComponentModel.Description("获取战斗实体的朝向")]
    GetBattleEntityFace = 774,
    [System.ComponentModel.Description("战斗实体敌对队伍")]
    GetBattleEntityOppositeTeam = 775,
    [System.ComponentModel.Description("战斗实体队伍")]
    GetBattleEntityTeam = 776,
    [System.ComponentModel.Description("战斗实体当前气血比例")]
    BattleEntityHPRatio = 777,
    [System.ComponentModel.Description("战斗实体当前内力比例")]
    BattleEntityMPRatio = 778,
    [System.ComponentModel.Description("获取战斗实体防御减伤比例")]
    GetBattleEntityDefDamageReduction = 779,
    [System.ComponentModel.Description("获取战斗实体气势值")]
    GetBattleEntitySP = 780,
    /// <summary>
    /// Battle entity temp values come as int (795 to read, 838 to set) and as float (781, 839),
    /// with separate members for each.
    /// </summary>
    [System.ComponentModel.Description("战斗实体临时值（小数）")]
    GetBattleEntityTempValueFloat = 781,
    [System.ComponentModel.Description("获取战斗实体行动值")]
    GetEntitySpeedValue = 782,
    [System.ComponentModel.Description("获取战斗实体武器对应的武学类型")]
    GetAtkMartialType = 783,
    [System.ComponentModel.Description("可解除的毒性效果数量")]
    DispellablePoisonCount = 784,
    [System.ComponentModel.Description("战斗实体间方向值")]
    GetBackStabLevel = 785,
    [System.ComponentModel.Description("战斗实体间的距离")]
    GetBattleDistance = 786,
    [System.ComponentModel.Description("战斗实体的属性基础值")]
    GetBattleEntityBaseProperty = 787,
    [System.ComponentModel.Description("获取战斗实体的ID")]
    GetBattleEntityID = 788,
    [System.ComponentModel.Description("战斗实体武功的瓶颈值")]
    GetBattleEntityMartialChoke = 789,
    [System.ComponentModel.Description("战斗实体指定招式的基础内力消耗")]
    GetBattleEntityMoveBaseMPCost = 790,
    [System.ComponentModel.Description("战斗实体的属性")]
    GetBattleEntityProperty = 791,
    [System.ComponentModel.Description("战斗实体的属性上限")]
    GetBattleEntityPropertyMax = 792,
    [System.ComponentModel.Description("获取战斗实体剩余追击次数")]
    GetBattleEntityRemainingChaseCount = 793,
    [System.ComponentModel.Description("获取战斗实体剩余连击次数")]
    GetBattleEntityRemainingComboCount = 794,
    [System.ComponentModel.Description("战斗实体临时值")]
    GetBattleEntityTempValue = 795,
    /// <summary>
    /// Shields exist on battle entities (796) and on modifiers (987 to read, 1017 to set), and
    /// RemoveShield (832) removes a battle entity's shield.
    /// </summary>
    [System.ComponentModel.Description("获取战斗实体的护盾值")]
    GetEntityShiledValue = 796,
    [System.ComponentModel.Description("获取战斗实体强制休息次数")]
    GetForcedRestCount = 797,
    [System.ComponentModel.Description("获取战斗实体仇恨优先级")]
    GetTauntLevel = 798,
    [System.ComponentModel.Description("毒性效果数量")]
    PoisonCount = 799,
    [System.ComponentModel.Description("战斗实体是否为当前行动实体的目标")]
    CheckBattleActionTarget = 800,
    [System.ComponentModel.Description("检查战斗实体当前行动类型")]
    CheckBattleActionType = 801,
    [System.ComponentModel.Description("检查战斗实体是否存活")]
    CheckBattleEntityAlive = 802,
    [System.ComponentModel.Description("检查战斗实体攻击主武学")]
    CheckBattleEntityAtkMartial = 803,
    [System.ComponentModel.Description("检查战斗实体是否倒地")]
    CheckBattleEntityFallen = 804,
    [System.ComponentModel.Description("检查战斗实体是否拥有毒性效果")]
    CheckBattleEntityHasPoison = 805,
    [System.ComponentModel.Description("检查战斗实体是否在组中")]
    CheckBattleEntityListContainEntity = 806,
    [System.ComponentModel.Description("检查战斗实体回合标记")]
    CheckBattleEntityRoundFlag = 807,
    [System.ComponentModel.Description("检查战斗实体队伍")]
    CheckBattleEntityTeam = 808,
    [System.ComponentModel.Description("检查战斗实体是否队友")]
    CheckBattleEntityTeamMate = 809,
    /// <summary>
    /// Special states are tested three ways: whether one is in effect (810), whether the entity has
    /// it (811), and the Avoid form (812); the modifier kind checks 995 and 996 mirror the last
    /// two.
    /// </summary>
    [System.ComponentModel.Description("战斗实体的特殊状态是否生效")]
    CheckModifierState = 810,
    [System.ComponentModel.Description("战斗实体是否拥有特殊状态")]
    ContainModifierState = 811,
    [System.ComponentModel.Description("检查战斗实体的无效特殊状态")]
    CheckModifierStateAvoid = 812,
    /// <summary>
    /// Described as a check despite the Get name; SetBattleEntityRestAI (836) turns automatic rest
    /// on or off, while ForceRest (823) and GetForcedRestCount (797) deal with forced rests.
    /// </summary>
    [System.ComponentModel.Description("检查战斗实体自动休息")]
    GetBattleEntityRestAIState = 813,
    [System.ComponentModel.Description("检查战斗实体是否施展武功")]
    IsBattleEntityAttacked = 814,
    [System.ComponentModel.Description("检查战斗实体当前回合是否移动")]
    IsBattleEntityMoved = 815,
    [System.ComponentModel.Description("检查战斗实体是否通过触发器创建")]
    IsBattleEntitySummoned = 816,
    [System.ComponentModel.Description("检查战斗实体是否存在")]
    ValidateBattleEntity = 817,
    /// <summary>
    /// IsBattleEntitySummoned (816) is described as checking whether an entity was created by a
    /// trigger, and GetLastCreatedBattleEntity (768) gives the newest one.
    /// </summary>
    [System.ComponentModel.Description("创建新战斗实体")]
    CreateBattleEntity = 818,
    [System.ComponentModel.Description("在指定位置创建新战斗实体")]
    CreateBattleEntityInGridCell = 819,
    /// <summary>
    /// 820 deals HP damage with an attacker and 821 without; MPDamageEntity (822) reduces MP, and
    /// the modifier-driven forms are DoModifierDamage (1002) and DoModifierMPDamage (1003).
    /// </summary>
    [System.ComponentModel.Description("对战斗实体造成气血伤害")]
    DoHPDamageToEntity = 820,
    [System.ComponentModel.Description("对战斗实体造成气血伤害（无攻击实体）")]
    DoHPDamageToEntityWithoutAttacker = 821,
    [System.ComponentModel.Description("对战斗实体造成内力损失")]
    MPDamageEntity = 822,
    [System.ComponentModel.Description("战斗实体强制进行休息")]
    ForceRest = 823,
    [System.ComponentModel.Description("击倒战斗实体")]
    KillBattleEntity = 824,
    [System.ComponentModel.Description("移动战斗实体")]
    MoveBattleEntity = 825,
    [System.ComponentModel.Description("播放战斗实体的武学动画")]
    PlayAtkMartialAnim = 826,
    /// <summary>
    /// Recovery exists for the character (827, 828) and the battle entity (829, 830); RecoveredHP
    /// and RecoveredMP (656, 657) and the events ModifierRecoverHP and ModifierRecoverMP (694, 695)
    /// also concern recovery.
    /// </summary>
    [System.ComponentModel.Description("恢复角色气血")]
    RecoverChrHP = 827,
    [System.ComponentModel.Description("恢复角色内力")]
    RecoverChrMP = 828,
    [System.ComponentModel.Description("恢复战斗实体气血")]
    RecoverEntityHP = 829,
    [System.ComponentModel.Description("恢复战斗实体内力")]
    RecoverEntityMP = 830,
    [System.ComponentModel.Description("移除战斗实体回合标记")]
    RemoveBattleEntityRoundFlag = 831,
    [System.ComponentModel.Description("移除战斗实体的护盾")]
    RemoveShield = 832,
    [System.ComponentModel.Description("复活战斗实体")]
    ReviveBattleEntity = 833,
    [System.ComponentModel.Description("设置战斗实体朝向指定方向")]
    SetBattleEntityFaceToDirection = 834,
    [System.ComponentModel.Description("设置战斗实体朝向指定实体")]
    SetBattleEntityFaceToTarget = 835,
    [System.ComponentModel.Description("开启/关闭战斗实体自动休息")]
    SetBattleEntityRestAI = 836,
    /// <summary>
    /// Round flags are set here, checked by CheckBattleEntityRoundFlag (807) and removed by
    /// RemoveBattleEntityRoundFlag (831).
    /// </summary>
    [System.ComponentModel.Description("设置战斗实体回合标记")]
    SetBattleEntityRoundFlag = 837,
    [System.ComponentModel.Description("设置战斗实体临时值")]
    SetBattleEntityTempValue = 838,
    [System.ComponentModel.Description("设置战斗实体临时值（小数）")]
    SetBattleEntityTempValueFloat = 839,
    [System.ComponentModel.Description("设置战斗实体气势")]
    SetEntitySP = 840,
    [System.ComponentModel.Description("设置战斗实体行动值")]
    SetEntitySpeedValue = 841,
    [System.ComponentModel.Description("设置战斗实体仇恨优先级")]
    SetEntityTaunted = 842,
    [System.ComponentModel.Description("设置下一回合行动的战斗实体")]
    SetNextActEntity = 843,
    [System.ComponentModel.Description("更新战斗实体招式列表")]
    UpdateBattleEntityMoves = 844,
    /// <summary>
    /// There is no by-index getter for battle entity lists; members are reached at random (845), by
    /// condition (849), or by iterating with 851 or 855.
    /// </summary>
    [System.ComponentModel.Description("战斗实体组中随机实体")]
    GetRandomBattleEntityFromList = 845,
    [System.ComponentModel.Description("获取所有战斗实体")]
    GetAllBattleEntity = 846,
    [System.ComponentModel.Description("获取指定队伍的所有战斗实体")]
    GetAllBattleEntityByTeam = 847,
    [System.ComponentModel.Description("获取范围内存活的所有战斗实体")]
    GetBattleEntityListInRange = 848,
    [System.ComponentModel.Description("战斗实体组 - 指定条件")]
    GetBattleEntityListMatching = 849,
    [System.ComponentModel.Description("当前招式的所有目标")]
    GetMoveTargetList = 850,
    /// <summary>
    /// 851 iterates a battle entity list to compute a value, while ForBattleEntityGroupDoAction
    /// (855) iterates it to run actions.
    /// </summary>
    [System.ComponentModel.Description("选取战斗实体组中的实体进行计算")]
    ForBattleEntityGroupCaculate = 851,
    [System.ComponentModel.Description("战斗实体组中实体数量")]
    GetBattleEntityListAmount = 852,
    [System.ComponentModel.Description("战斗实体组中所有实体满足条件")]
    AllBattleEntityListCondition = 853,
    [System.ComponentModel.Description("战斗实体组中任意实体满足条件")]
    AnyBattleEntityListCondition = 854,
    [System.ComponentModel.Description("选取战斗实体组内实体做动作")]
    ForBattleEntityGroupDoAction = 855,
    [System.ComponentModel.Description("选取符合条件的战斗实体做动作")]
    SelectConditionalBattleEntityDoAction = 856,
    /// <summary>
    /// Grid cells 857 to 889: click capture (857, 878, 879), lookup from entities and terrain
    /// effects, neighbour, direction and distance queries, and cell lists; the Available forms
    /// (867, 871, 873) are described as free cells only.
    /// </summary>
    [System.ComponentModel.Description("点击的战斗位置")]
    ClickedCellID = 857,
    [System.ComponentModel.Description("获取战斗实体所在战斗位置")]
    GetBattleEntityGridCell = 858,
    [System.ComponentModel.Description("获取战斗实体上一个战斗位置")]
    GetBattleEntityLastGridCell = 859,
    [System.ComponentModel.Description("战斗位置组中第N个成员")]
    GetBattleGridCellFromListByIndex = 860,
    [System.ComponentModel.Description("获取当前行动实体的招式释放点位置")]
    GetCastGridCell = 861,
    [System.ComponentModel.Description("获取地面效果所在战斗位置")]
    GetCellOfTerrainEffect = 862,
    [System.ComponentModel.Description("选取战斗位置")]
    GetFilterBattleCell = 863,
    [System.ComponentModel.Description("获取战斗位置的相邻位置")]
    GetNeighbourBattleCell = 864,
    [System.ComponentModel.Description("战斗位置组中随机成员")]
    GetRandomBattleGridCellFromList = 865,
    [System.ComponentModel.Description("获取所有战斗位置")]
    GetAllBattleCellList = 866,
    [System.ComponentModel.Description("获取所有空闲战斗位置")]
    GetAllAvailableBattleCellList = 867,
    [System.ComponentModel.Description("获取所有存活战斗实体的位置")]
    GetAlivedBattleEntityCellList = 868,
    [System.ComponentModel.Description("获取指定队伍所有存活战斗实体的位置")]
    GetAlivedBattleEntityCellListByTeam = 869,
    /// <summary>
    /// By description, 870 and 871 take the cells at a given distance and 872 and 873 the cells
    /// within it, so with distance 2 the first pair gives only cells two away, while the second
    /// also includes nearer ones.
    /// </summary>
    [System.ComponentModel.Description("获取战斗位置指定距离的所有位置")]
    GetBattleCellAtSpecifiedDistance = 870,
    [System.ComponentModel.Description("获取战斗位置指定距离的所有空闲位置")]
    GetBattleCellAtSpecifiedDistanceAvailable = 871,
    [System.ComponentModel.Description("获取战斗位置指定距离内的所有位置")]
    GetBattleCellNeighbour = 872,
    [System.ComponentModel.Description("获取战斗位置指定距离内的所有空闲位置")]
    GetBattleCellNeighbourAvailable = 873,
    [System.ComponentModel.Description("获取战斗位置的相邻位置组")]
    GetNeighbourBattleCells = 874,
    [System.ComponentModel.Description("获取战斗位置之间的方向")]
    GetBattleCellDirection = 875,
    [System.ComponentModel.Description("战斗位置间的距离")]
    GetBattleCellDistance = 876,
    [System.ComponentModel.Description("战斗位置组中成员数量")]
    GetBattleGridCellListAmount = 877,
    [System.ComponentModel.Description("任意战斗位置被点击事件")]
    BattleGridCellAnyClickedEvent = 878,
    [System.ComponentModel.Description("指定战斗位置被点击事件")]
    BattleGridCellClickedEvent = 879,
    [System.ComponentModel.Description("战斗位置在战斗位置组中")]
    CheckBattleGridCellListContainCell = 880,
    [System.ComponentModel.Description("比较战斗位置")]
    CompareBattleGridCell = 881,
    [System.ComponentModel.Description("比较战斗位置方向")]
    CompareBattleGridDirection = 882,
    [System.ComponentModel.Description("检查战斗位置是否存在实体")]
    IsEntityInGridCell = 883,
    [System.ComponentModel.Description("检查战斗位置是否存在")]
    ValidateBattleCell = 884,
    [System.ComponentModel.Description("添加战斗位置")]
    AddBattleGridCell = 885,
    /// <summary>
    /// Grid cell lists are the only lists here with an add-to-front member (886) next to the plain
    /// add (885).
    /// </summary>
    [System.ComponentModel.Description("添加战斗位置到首端")]
    AddBattleGridCellAtHead = 886,
    [System.ComponentModel.Description("清空战斗位置组")]
    ClearBattleGridCellList = 887,
    [System.ComponentModel.Description("选取战斗位置组内成员做动作")]
    ForBattleGridCellIDListDoAction = 888,
    [System.ComponentModel.Description("移除战斗位置")]
    RemoveBattleGridCell = 889,
    /// <summary>
    /// Start of the knowledge block, 890 to 909: knowledge kinds, their lists, and books, whose
    /// knowledge is read by 892 and its level bounds by 899 (maximum) and 900 (minimum).
    /// </summary>
    [System.ComponentModel.Description("遍历知识种类")]
    GetEnumKnowledgeID = 890,
    [System.ComponentModel.Description("选取知识种类")]
    GetFilterKnowledgeID = 891,
    [System.ComponentModel.Description("物品包含的知识种类")]
    GetKnowledgeIDFromBook = 892,
    [System.ComponentModel.Description("知识种类组中第N个种类")]
    GetKnowledgeIDFromListByIndex = 893,
    [System.ComponentModel.Description("知识种类组中随机种类")]
    GetRandomKnowledgeIDFromList = 894,
    [System.ComponentModel.Description("获取所有知识种类")]
    GetAllKnoledgeIDList = 895,
    [System.ComponentModel.Description("获取当前模组所有知识种类")]
    GetAllModKnowledgeIDList = 896,
    [System.ComponentModel.Description("获取所有非模组知识种类")]
    GetAllSystemKnowledgeIDList = 897,
    [System.ComponentModel.Description("知识种类组中成员数量")]
    GetKnowledgeListAmount = 898,
    [System.ComponentModel.Description("物品包含的知识的最大等级")]
    GetKnowledgeMaxLvlFromBook = 899,
    [System.ComponentModel.Description("物品包含的知识的最小等级")]
    GetKnowledgeMinLvlFromBook = 900,
    [System.ComponentModel.Description("知识种类组中所有成员满足条件")]
    AllKnowledgeListCondition = 901,
    [System.ComponentModel.Description("知识种类组中任意成员满足条件")]
    AnyKnowledgeListCondition = 902,
    [System.ComponentModel.Description("检查知识种类是否在组中")]
    CheckKnowledgeListContain = 903,
    [System.ComponentModel.Description("比较知识的种类")]
    CompareKnowledgeId = 904,
    [System.ComponentModel.Description("添加知识种类")]
    AddKnowledgeID = 905,
    [System.ComponentModel.Description("添加知识种类组")]
    AddKnowledgeIDList = 906,
    [System.ComponentModel.Description("清空知识种类组")]
    ClearKnowledgeIDList = 907,
    [System.ComponentModel.Description("选取知识种类组内成员做动作")]
    ForKnowledgeIDListDoAction = 908,
    [System.ComponentModel.Description("移除知识种类")]
    RemoveKnowledgeID = 909,
    /// <summary>
    /// Start of the martial block, 910 to 972: martial kinds, the martial arts of characters and
    /// battle entities, and moves; GetKnowledgeOfMartial (911) and GetKnowledgeFactorOfMartial
    /// (244) tie martial arts to knowledge.
    /// </summary>
    [System.ComponentModel.Description("武功种类的修炼效率系数")]
    GetMartialConversionFactor = 910,
    [System.ComponentModel.Description("获取指定武功种类关联的知识种类")]
    GetKnowledgeOfMartial = 911,
    [System.ComponentModel.Description("战斗实体当前施展武功")]
    GetBattleEntityAtkMartial = 912,
    [System.ComponentModel.Description("获取战斗实体的攻击主武学")]
    GetBattleEntityAttackMartial = 913,
    [System.ComponentModel.Description("获取战斗实体的攻击副武学")]
    GetBattleEntitySecondAttackMartial = 914,
    [System.ComponentModel.Description("战斗实体指定武功")]
    GetBattleEntitySpecificMartial = 915,
    [System.ComponentModel.Description("战斗实体指定类型的主武学")]
    GetBattleEntitySpecificTypeMartial = 916,
    [System.ComponentModel.Description("战斗实体指定类型的副武学")]
    GetBattleEntitySpecificTypeSecondMartial = 917,
    [System.ComponentModel.Description("获取战斗实体当前生效的招架武功")]
    GetUsingParryMartial = 918,
    [System.ComponentModel.Description("触发武功")]
    TriggerMartial = 919,
    [System.ComponentModel.Description("遍历武功种类")]
    GetEnumMartialID = 920,
    [System.ComponentModel.Description("选取武功种类")]
    GetFilterMartialID = 921,
    [System.ComponentModel.Description("武功的种类")]
    GetMartialID = 922,
    [System.ComponentModel.Description("物品包含的武功种类")]
    GetMartialIDFromBook = 923,
    [System.ComponentModel.Description("武功种类组中第N个种类")]
    GetMartialIDFromListByIndex = 924,
    [System.ComponentModel.Description("武功种类组中随机种类")]
    GetRandomMartialIDFromList = 925,
    /// <summary>
    /// Martial kinds have two all, mod and non-mod triples: every kind (929 to 931) and only
    /// obtainable ones (926 to 928), with CheckMartialAvailable (952) as the single-kind test.
    /// </summary>
    [System.ComponentModel.Description("获取所有可获取的武功种类")]
    GetAllAvailableMartialIDList = 926,
    [System.ComponentModel.Description("获取当前模组所有可获取的武功种类")]
    GetAllAvailableModMartialIDList = 927,
    [System.ComponentModel.Description("获取所有非模组的可获取的武功种类")]
    GetAllAvailableSystemMartialIDList = 928,
    [System.ComponentModel.Description("获取所有武功种类")]
    GetAllMartialIDList = 929,
    [System.ComponentModel.Description("获取当前模组所有武功种类")]
    GetAllModMartialIDList = 930,
    [System.ComponentModel.Description("获取所有非模组武功种类")]
    GetAllSystemMartialIDList = 931,
    [System.ComponentModel.Description("获取当前模组指定分类的武功种类")]
    GetMartialInfoListByCatalog = 932,
    [System.ComponentModel.Description("获取非模组指定分类的武功种类")]
    GetSystemMartialInfoListByCatalog = 933,
    [System.ComponentModel.Description("获取已收藏的所有武功种类")]
    GetCollectedMartialIDList = 934,
    /// <summary>
    /// Moves are a list type of their own, separate from martial kinds: 935 to 937 and 948 read
    /// move lists, and 966, 968 and 970 edit or iterate them.
    /// </summary>
    [System.ComponentModel.Description("选取招式")]
    GetFilterMove = 935,
    [System.ComponentModel.Description("招式组中第N个成员")]
    GetMoveFromListByIndex = 936,
    [System.ComponentModel.Description("招式组中随机成员")]
    GetRandomMoveFromList = 937,
    /// <summary>
    /// Martial insights come from environment objects (938), are checked by
    /// IsMartialSpecialUnlocked (963) and unlocked by UnlockMartialSpecial (972).
    /// </summary>
    [System.ComponentModel.Description("环境物包含的武学感悟")]
    GetMartialSpecialFromEnvObj = 938,
    [System.ComponentModel.Description("获取战斗实体招式列表")]
    GetBattleEntityMoveList = 939,
    [System.ComponentModel.Description("获取角色每点历练可转化的武学经验值")]
    CalculateMartialExpPerPoint = 940,
    [System.ComponentModel.Description("武功的瓶颈值")]
    GetMartialChoke = 941,
    [System.ComponentModel.Description("武功反击距离")]
    GetMartialCounterDistance = 942,
    [System.ComponentModel.Description("获取武学种类的防御效果数量")]
    GetMartialDefenceEffectCount = 943,
    [System.ComponentModel.Description("武功种类品级")]
    GetMartialInfoGrade = 944,
    [System.ComponentModel.Description("武功种类组中成员数量")]
    GetMartialListAmount = 945,
    [System.ComponentModel.Description("武功属性")]
    GetMartialProperty = 946,
    [System.ComponentModel.Description("获取招式剩余调息时间")]
    GetMoveCooldown = 947,
    [System.ComponentModel.Description("招式组中成员数量")]
    GetMoveListAmount = 948,
    [System.ComponentModel.Description("武功种类组中所有成员满足条件")]
    AllMartialListCondition = 949,
    [System.ComponentModel.Description("武功种类组中任意成员满足条件")]
    AnyMartialListCondition = 950,
    [System.ComponentModel.Description("比较武功的种类")]
    CheckMartial = 951,
    [System.ComponentModel.Description("检查武功种类是否可获取")]
    CheckMartialAvailable = 952,
    [System.ComponentModel.Description("比较武功特性")]
    CheckMartialFeature = 953,
    [System.ComponentModel.Description("检查武功要求性别")]
    CheckMartialGender = 954,
    [System.ComponentModel.Description("检查武功种类是否在组中")]
    CheckMartialListContain = 955,
    [System.ComponentModel.Description("检查武功要求天性")]
    CheckMartialNature = 956,
    [System.ComponentModel.Description("检查武学克制")]
    CheckMartialRestriction = 957,
    [System.ComponentModel.Description("检查武功包含类型")]
    CheckMartialType = 958,
    [System.ComponentModel.Description("检查招式是否在组中")]
    CheckMoveListContain = 959,
    [System.ComponentModel.Description("比较武学招式")]
    CompareMartialMove = 960,
    [System.ComponentModel.Description("比较武功类型")]
    CompareMartialType = 961,
    [System.ComponentModel.Description("检查指定武功种类是否已收藏")]
    IsMartialCollected = 962,
    [System.ComponentModel.Description("检查武学感悟获得状态")]
    IsMartialSpecialUnlocked = 963,
    [System.ComponentModel.Description("添加武功种类")]
    AddMartialID = 964,
    [System.ComponentModel.Description("添加武功种类组")]
    AddMartialIDList = 965,
    [System.ComponentModel.Description("添加招式")]
    AddMartialMoveToList = 966,
    [System.ComponentModel.Description("清空武功种类组")]
    ClearMartialIDList = 967,
    [System.ComponentModel.Description("清空招式组")]
    ClearMoveList = 968,
    [System.ComponentModel.Description("选取武功种类组内成员做动作")]
    ForMartialIDListDoAction = 969,
    [System.ComponentModel.Description("选取招式组内招式做动作")]
    ForMoveGroupDoAction = 970,
    [System.ComponentModel.Description("移除武功种类")]
    RemoveMartialID = 971,
    [System.ComponentModel.Description("获得武学感悟")]
    UnlockMartialSpecial = 972,
    /// <summary>
    /// Start of the modifier block, 973 to 1045: modifiers and modifier kinds, on characters
    /// outside battle and battle entities inside it; the character and battle entity getters pair
    /// up as 977/974, 978/975 and 983/982.
    /// </summary>
    [System.ComponentModel.Description("指定状态效果的剩余伤害")]
    GetModifierTotalDamage = 973,
    [System.ComponentModel.Description("战斗实体拥有的指定状态效果分组的状态效果")]
    GetBattleEntityGroupModifier = 974,
    [System.ComponentModel.Description("战斗实体拥有的状态效果")]
    GetBattleEntityModifier = 975,
    [System.ComponentModel.Description("战斗实体拥有的附加者为指定战斗实体的状态效果")]
    GetBattleEntityModifierByCaster = 976,
    [System.ComponentModel.Description("角色拥有的指定状态效果分组的状态效果")]
    GetChrGroupModifier = 977,
    [System.ComponentModel.Description("角色拥有的状态效果")]
    GetChrModifier = 978,
    [System.ComponentModel.Description("当前状态效果")]
    Modifier = 979,
    [System.ComponentModel.Description("获取武功激发效果对应的状态效果种类")]
    GetMartialPassiveModifierInfoID = 980,
    [System.ComponentModel.Description("状态效果的种类")]
    InfoIDOfModifier = 981,
    [System.ComponentModel.Description("战斗实体拥有的指定种类状态效果")]
    GetBattleEntityModifierList = 982,
    [System.ComponentModel.Description("角色拥有的指定种类状态效果")]
    GetChrModifierList = 983,
    [System.ComponentModel.Description("获取状态效果的自定义值")]
    GetModifierCustomValue = 984,
    [System.ComponentModel.Description("获取状态效果剩余回合数")]
    GetModifierDuration = 985,
    [System.ComponentModel.Description("获取状态效果剩余分钟数")]
    GetModifierDurationMinutes = 986,
    [System.ComponentModel.Description("获取状态效果的护盾值")]
    GetModifierShieldValue = 987,
    [System.ComponentModel.Description("状态效果数量")]
    ModifierCount = 988,
    [System.ComponentModel.Description("状态效果层数")]
    ModifierStack = 989,
    [System.ComponentModel.Description("可解除的状态效果数量")]
    PurgeableModifierCount = 990,
    [System.ComponentModel.Description("状态效果点击事件")]
    BattleModifierClickEvent = 991,
    [System.ComponentModel.Description("指定状态效果被移除")]
    ModifierRemoved = 992,
    [System.ComponentModel.Description("检查状态效果种类的特性")]
    CheckModifierInfoFlag = 993,
    [System.ComponentModel.Description("检查状态效果种类的效果分组")]
    CheckModifierInfoGroup = 994,
    [System.ComponentModel.Description("检查状态效果种类的特殊状态")]
    CheckModifierInfoState = 995,
    [System.ComponentModel.Description("检查状态效果种类的无效特殊状态")]
    CheckModifierInfoStateAvoid = 996,
    [System.ComponentModel.Description("比较状态效果种类")]
    CompareModifierInfo = 997,
    /// <summary>
    /// Adding depends on context: 998 and 1000 outside battle (1000 also takes a stack count), 999
    /// inside battle.
    /// </summary>
    [System.ComponentModel.Description("战斗外为角色添加状态效果")]
    AddModifier = 998,
    [System.ComponentModel.Description("战斗中为角色添加状态效果")]
    AddModifierInBattle = 999,
    [System.ComponentModel.Description("战斗外为角色添加状态效果(带叠加数)")]
    AddModifierWithStack = 1000,
    [System.ComponentModel.Description("解除毒性效果")]
    DispelPoison = 1001,
    [System.ComponentModel.Description("状态效果对战斗实体造成伤害")]
    DoModifierDamage = 1002,
    [System.ComponentModel.Description("状态效果对战斗实体造成内力损失")]
    DoModifierMPDamage = 1003,
    [System.ComponentModel.Description("传染毒性效果")]
    InfectPoison = 1004,
    [System.ComponentModel.Description("设置状态效果的自定义值")]
    SetModifierCustomValue = 1005,
    /// <summary>
    /// The _Calculation suffix marks the form that computes the new custom value, beside 1005 which
    /// sets it; terrain effects repeat the pair at 1187 and 1188.
    /// </summary>
    [System.ComponentModel.Description("设置状态效果的自定义值（运算）")]
    SetModifierCustomValue_Calculation = 1006,
    [System.ComponentModel.Description("删除状态效果的自定义值")]
    RemoveModifierCustomValue = 1007,
    /// <summary>
    /// Purge members are described as dispelling buffs, debuffs or a given modifier, while Remove
    /// members remove by kind, ID, group or stack count; PurgeableModifierCount (990) counts what
    /// can be dispelled.
    /// </summary>
    [System.ComponentModel.Description("解除正面效果")]
    PurgeBuff = 1008,
    [System.ComponentModel.Description("解除负面效果")]
    PurgeDebuff = 1009,
    [System.ComponentModel.Description("解除指定状态效果")]
    PurgeModifier = 1010,
    [System.ComponentModel.Description("移除指定状态效果分组的状态效果")]
    RemoveGroupModifier = 1011,
    [System.ComponentModel.Description("移除指定种类状态效果")]
    RemoveModifier = 1012,
    [System.ComponentModel.Description("移除指定状态效果")]
    RemoveModifierByID = 1013,
    /// <summary>
    /// WithCount forms remove a number of stacks: 1014 by ID and 1015 by kind; ModifierStack (989)
    /// reads the current stack count.
    /// </summary>
    [System.ComponentModel.Description("按层数移除指定状态效果")]
    RemoveModifierByIDWithCount = 1014,
    [System.ComponentModel.Description("按层数移除指定种类状态效果")]
    RemoveModifierWithCount = 1015,
    [System.ComponentModel.Description("设置状态效果的自定义描述")]
    SetModifierCustomDesc = 1016,
    [System.ComponentModel.Description("设置状态效果的护盾值")]
    SetModifierShieldValue = 1017,
    [System.ComponentModel.Description("更新状态效果数值")]
    UpdateModifierValue = 1018,
    [System.ComponentModel.Description("遍历状态效果")]
    GetEnumModifier = 1019,
    [System.ComponentModel.Description("选取状态效果")]
    GetFilterModifier = 1020,
    [System.ComponentModel.Description("状态效果组中第N个效果")]
    GetModifierFromListByIndex = 1021,
    [System.ComponentModel.Description("状态效果组中随机效果")]
    GetRandomModifierFromList = 1022,
    [System.ComponentModel.Description("选取状态效果种类")]
    GetFilterModifierInfo = 1023,
    [System.ComponentModel.Description("状态效果种类组中第N个种类")]
    GetModifierInfoFromListByIndex = 1024,
    [System.ComponentModel.Description("状态效果种类组中随机种类")]
    GetRandomModifierInfoFromList = 1025,
    [System.ComponentModel.Description("获取当前模组指定分类的状态效果种类")]
    GetModifierInfoListByCatalog = 1026,
    [System.ComponentModel.Description("获取非模组指定分类的状态效果种类")]
    GetSystemModifierInfoListByCatalog = 1027,
    [System.ComponentModel.Description("指定角色所有状态效果")]
    GetCharacterModifierList = 1028,
    [System.ComponentModel.Description("状态效果种类组中种类数量")]
    GetModifierInfoListAmount = 1029,
    [System.ComponentModel.Description("状态效果组中效果数量")]
    GetModifierListAmount = 1030,
    [System.ComponentModel.Description("状态效果组中所有效果满足条件")]
    AllModifierListCondition = 1031,
    [System.ComponentModel.Description("状态效果组中任意效果满足条件")]
    AnyModifierListCondition = 1032,
    [System.ComponentModel.Description("状态效果在状态效果组中")]
    CheckModifierListContainModifier = 1033,
    [System.ComponentModel.Description("状态效果种类在状态效果种类组中")]
    ModifierInfoIsInModifierInfoList = 1034,
    [System.ComponentModel.Description("添加状态效果种类")]
    AddModifierInfo = 1035,
    [System.ComponentModel.Description("添加状态效果种类组")]
    AddModifierInfoList = 1036,
    [System.ComponentModel.Description("添加状态效果组")]
    AddModifierList = 1037,
    [System.ComponentModel.Description("添加状态效果到组里")]
    AddModifierToList = 1038,
    [System.ComponentModel.Description("清空状态效果种类组")]
    ClearModifierInfoList = 1039,
    [System.ComponentModel.Description("清空状态效果组")]
    ClearModifierList = 1040,
    [System.ComponentModel.Description("选取状态效果组内效果做动作")]
    ForModifierGroupDoAction = 1041,
    [System.ComponentModel.Description("选取状态效果种类组内成员做动作")]
    ForModifierInfoGroupDoAction = 1042,
    [System.ComponentModel.Description("从组里移除状态效果")]
    RemoveModifierFromList = 1043,
    [System.ComponentModel.Description("移除状态效果种类")]
    RemoveModifierInfo = 1044,
    /// <summary>
    /// The only remove-by-index member in the enum, and it applies only to modifier kind lists.
    /// </summary>
    [System.ComponentModel.Description("移除状态效果种类组的第N个数据")]
    RemoveModifierInfoByIndex = 1045,
    /// <summary>
    /// Buildings have a count (1046) and two events, for a given building finishing (1047) and
    /// starting (1048).
    /// </summary>
    [System.ComponentModel.Description("建筑数量")]
    BuildingAmount = 1046,
    [System.ComponentModel.Description("指定建筑完成")]
    SpecificBuildingDone = 1047,
    [System.ComponentModel.Description("指定建筑开始建造")]
    SpecificBuildingStart = 1048,
    /// <summary>
    /// Time is counted in quarters: 1049 is the total so far, 1052 to 1056 split the current time
    /// into day, hour, quarter, season and year, and the events 1057 and 1058 are described as
    /// firing on the total count and on game time respectively.
    /// </summary>
    [System.ComponentModel.Description("当前游戏总时刻数")]
    NowTimeTotalQuarter = 1049,
    [System.ComponentModel.Description("随机时刻")]
    RandomQuarter = 1050,
    [System.ComponentModel.Description("时刻求和")]
    TimeSumQuarter = 1051,
    [System.ComponentModel.Description("当前游戏时间-日")]
    NowTimeDay = 1052,
    [System.ComponentModel.Description("当前游戏时间-时")]
    NowTimeHours = 1053,
    [System.ComponentModel.Description("当前游戏时间-刻")]
    NowTimeQuarters = 1054,
    [System.ComponentModel.Description("当前游戏时间-季节")]
    NowTimeSeason = 1055,
    [System.ComponentModel.Description("当前游戏时间-年")]
    NowTimeYear = 1056,
    [System.ComponentModel.Description("游戏时间事件(总时刻数)")]
    ElapsedTimeEvent = 1057,
    [System.ComponentModel.Description("游戏时间事件")]
    TimeEvent = 1058,
    /// <summary>
    /// Named SetTime but described as adding game time.
    /// </summary>
    [System.ComponentModel.Description("增加游戏时间")]
    SetTime = 1059,
    /// <summary>
    /// Float math 1060 to 1072 and int math 1073 to 1089 share abs, ceil, floor, clamp, max, min,
    /// random and string parsing, with IntToFloat (1068) and FloatToInt (1080) to convert between
    /// them.
    /// </summary>
    [System.ComponentModel.Description("取绝对值(小数)")]
    AbsValueFloat = 1060,
    [System.ComponentModel.Description("用攻击武功瓶颈值计算概率")]
    CalcChanceByChokePoint = 1061,
    [System.ComponentModel.Description("小数运算")]
    CalculateFloat = 1062,
    [System.ComponentModel.Description("向上取整(小数)")]
    CeilFloat = 1063,
    [System.ComponentModel.Description("区间限定(小数)")]
    ClampFloat = 1064,
    [System.ComponentModel.Description("条件选择小数(任意条件)")]
    ConditionalFloat = 1065,
    [System.ComponentModel.Description("向下取整(小数)")]
    FloorFloat = 1066,
    [System.ComponentModel.Description("公式计算")]
    Formular = 1067,
    [System.ComponentModel.Description("整数转换为小数")]
    IntToFloat = 1068,
    [System.ComponentModel.Description("最大值(小数)")]
    MaxFloat = 1069,
    [System.ComponentModel.Description("最小值(小数)")]
    MinFloat = 1070,
    [System.ComponentModel.Description("随机小数")]
    RandFloat = 1071,
    [System.ComponentModel.Description("文本转换为小数")]
    StringToFloat = 1072,
    [System.ComponentModel.Description("取绝对值")]
    AbsValue = 1073,
    [System.ComponentModel.Description("整数运算")]
    CalculateInt = 1074,
    [System.ComponentModel.Description("向上取整")]
    CeilValue = 1075,
    [System.ComponentModel.Description("区间限定")]
    ClampInt = 1076,
    /// <summary>
    /// The conditional int pickers differ by the condition's type: int (1077), any (1078) and float
    /// (1079); the float side has only the any-condition form, ConditionalFloat (1065).
    /// </summary>
    [System.ComponentModel.Description("条件选择整数(整数条件)")]
    ConditionInt = 1077,
    [System.ComponentModel.Description("条件选择整数(任意条件)")]
    ConditionalInt = 1078,
    [System.ComponentModel.Description("条件选择整数(小数条件)")]
    FloatConditionInt = 1079,
    [System.ComponentModel.Description("小数转换为整数")]
    FloatToInt = 1080,
    [System.ComponentModel.Description("向下取整")]
    FloorValue = 1081,
    [System.ComponentModel.Description("整数最大值")]
    MaxInt = 1082,
    [System.ComponentModel.Description("整数最小值")]
    MinInt = 1083,
    /// <summary>
    /// Modulo, multiply, round and sum exist only in int form.
    /// </summary>
    [System.ComponentModel.Description("取模运算")]
    ModuloOperationValue = 1084,
    [System.ComponentModel.Description("整数乘法")]
    MultiplyInt = 1085,
    [System.ComponentModel.Description("随机数")]
    Random = 1086,
    [System.ComponentModel.Description("四舍五入")]
    RoundValue = 1087,
    [System.ComponentModel.Description("文本转换为整数")]
    StringToInt = 1088,
    [System.ComponentModel.Description("整数求和")]
    SumInt = 1089,
    /// <summary>
    /// Start of the text block, 1090 to 1139: formatting, conversion, names and descriptions for
    /// most object kinds, and string lists; FormatText1 to FormatText3 (1095 to 1097) take one, two
    /// or three arguments, so no single member formats four.
    /// </summary>
    [System.ComponentModel.Description("获取触发器的所有文本")]
    GetTriggerTexts = 1090,
    [System.ComponentModel.Description("分割文本")]
    SplitText = 1091,
    [System.ComponentModel.Description("连接字符串")]
    Concat = 1092,
    [System.ComponentModel.Description("将数字转换为汉字")]
    ConvertNumberToChinese = 1093,
    [System.ComponentModel.Description("小数转换为文本")]
    FloatToString = 1094,
    [System.ComponentModel.Description("格式化文本（一个参数）")]
    FormatText1 = 1095,
    [System.ComponentModel.Description("格式化文本（两个参数）")]
    FormatText2 = 1096,
    [System.ComponentModel.Description("格式化文本（三个参数）")]
    FormatText3 = 1097,
    /// <summary>
    /// Name getters keep the instance and kind split: GetItemDataName (1107) is an item's name but
    /// GetItemName (1114) is described as an item kind's, and GetMartialName (1120) is a martial
    /// art's while GetMartialInfoName (1118) is a kind's.
    /// </summary>
    [System.ComponentModel.Description("积分种类的名字")]
    GetAccumulatePointName = 1098,
    [System.ComponentModel.Description("阵营ID")]
    GetAllianceID = 1099,
    [System.ComponentModel.Description("阵营名字")]
    GetAllianceName = 1100,
    [System.ComponentModel.Description("角色名字")]
    GetCharacterName = 1101,
    [System.ComponentModel.Description("角色绰号")]
    GetCharacterNickname = 1102,
    [System.ComponentModel.Description("角色头衔")]
    GetCharacterTitle = 1103,
    [System.ComponentModel.Description("选取文本")]
    GetFilterString = 1104,
    [System.ComponentModel.Description("游戏文本")]
    GetGameText = 1105,
    [System.ComponentModel.Description("物品的装备文本")]
    GetItemDataEquipEffectText = 1106,
    [System.ComponentModel.Description("物品的名字")]
    GetItemDataName = 1107,
    [System.ComponentModel.Description("物品的阅读文本")]
    GetItemDataReadableContent = 1108,
    [System.ComponentModel.Description("物品的描述")]
    GetItemDesc = 1109,
    [System.ComponentModel.Description("物品种类的描述")]
    GetItemInfoDesc = 1110,
    [System.ComponentModel.Description("物品种类的装备文本")]
    GetItemInfoEquipEffectText = 1111,
    [System.ComponentModel.Description("物品种类的量词")]
    GetItemInfoQuantifier = 1112,
    [System.ComponentModel.Description("物品种类的阅读文本")]
    GetItemInfoReadableContent = 1113,
    [System.ComponentModel.Description("物品种类的名字")]
    GetItemName = 1114,
    [System.ComponentModel.Description("知识种类的名字")]
    GetKnowledgeInfoName = 1115,
    [System.ComponentModel.Description("地图实体名字")]
    GetMapEntityName = 1116,
    [System.ComponentModel.Description("地图的名字")]
    GetMapName = 1117,
    [System.ComponentModel.Description("武功种类的名字")]
    GetMartialInfoName = 1118,
    [System.ComponentModel.Description("招式的名字")]
    GetMartialMoveName = 1119,
    [System.ComponentModel.Description("武功的名字")]
    GetMartialName = 1120,
    [System.ComponentModel.Description("状态效果种类的ID")]
    GetModifierInfoID = 1121,
    [System.ComponentModel.Description("状态效果种类的名字")]
    GetModifierInfoName = 1122,
    [System.ComponentModel.Description("获取无颜色代码文本")]
    GetNoColorCodeText = 1123,
    [System.ComponentModel.Description("文本组中随机文本")]
    GetRandomStringValueFromList = 1124,
    [System.ComponentModel.Description("替换文本")]
    GetReplaceText = 1125,
    [System.ComponentModel.Description("文本组中第N个文本")]
    GetStringValueFromListByIndex = 1126,
    [System.ComponentModel.Description("触发器文本")]
    GetTriggerText = 1127,
    [System.ComponentModel.Description("整数转换为文本")]
    IntToString = 1128,
    [System.ComponentModel.Description("位置的名字")]
    GetMapRegionName = 1129,
    [System.ComponentModel.Description("位置的描述")]
    GetMapRegionDesc = 1130,
    [System.ComponentModel.Description("获取指定位置的标记备注")]
    GetRegionNote = 1131,
    [System.ComponentModel.Description("文本组中文本数量")]
    GetStringListAmount = 1132,
    [System.ComponentModel.Description("检查字符串包含")]
    CheckString = 1133,
    [System.ComponentModel.Description("比较文本")]
    CompareStringValue = 1134,
    [System.ComponentModel.Description("判断空文本")]
    IsStringEmpty = 1135,
    [System.ComponentModel.Description("文本组包含文本")]
    StringIsInStringList = 1136,
    [System.ComponentModel.Description("添加文本")]
    AddStringValue = 1137,
    [System.ComponentModel.Description("清空文本组")]
    ClearStringList = 1138,
    [System.ComponentModel.Description("移除文本")]
    RemoveStringValue = 1139,
    /// <summary>
    /// Int values 1140 to 1150 include ConfirmedAmount and LoopInt (1145) beside the usual list
    /// members.
    /// </summary>
    [System.ComponentModel.Description("返回数量")]
    ConfirmedAmount = 1140,
    [System.ComponentModel.Description("选取整数")]
    GetFilterValue = 1141,
    [System.ComponentModel.Description("整数组中随机整数")]
    GetRandomValueFromList = 1142,
    [System.ComponentModel.Description("整数组中第N个整数")]
    GetValueFromListByIndex = 1143,
    [System.ComponentModel.Description("整数组中整数数量")]
    GetValueListAmount = 1144,
    [System.ComponentModel.Description("当前循环数")]
    LoopInt = 1145,
    [System.ComponentModel.Description("比较数值")]
    CompareValue = 1146,
    [System.ComponentModel.Description("整数组包含整数")]
    ValueIsInValueList = 1147,
    [System.ComponentModel.Description("添加整数")]
    AddIntValue = 1148,
    [System.ComponentModel.Description("清空整数组")]
    ClearIntValueList = 1149,
    [System.ComponentModel.Description("移除整数")]
    RemoveIntValue = 1150,
    /// <summary>
    /// Float lists repeat the int list members apart from ConfirmedAmount and LoopInt, 9 members
    /// against 11.
    /// </summary>
    [System.ComponentModel.Description("选取小数")]
    GetFilterFloatValue = 1151,
    [System.ComponentModel.Description("小数组中第N个小数")]
    GetFloatValueFromListByIndex = 1152,
    [System.ComponentModel.Description("小数组中小数数量")]
    GetFloatValueListAmount = 1153,
    [System.ComponentModel.Description("小数组中随机小数")]
    GetRandomFloatValueFromList = 1154,
    [System.ComponentModel.Description("比较小数")]
    CompareFloat = 1155,
    [System.ComponentModel.Description("小数组包含小数")]
    FloatValueIsInFloatValueList = 1156,
    [System.ComponentModel.Description("添加小数")]
    AddFloatValue = 1157,
    [System.ComponentModel.Description("清空小数组")]
    ClearFloatValueList = 1158,
    [System.ComponentModel.Description("移除小数")]
    RemoveFloatValue = 1159,
    /// <summary>
    /// 1160 to 1170 are the Stable travel members: one getter for the triggering alliance and ten
    /// adders for relation, experience, zhenqi, moral, skill experience, skill level, money, items,
    /// prestige and bounty points.
    /// </summary>
    [System.ComponentModel.Description("触发历练阵营")]
    TriggerStableAlliance = 1160,
    [System.ComponentModel.Description("增加历练阵营关系")]
    AddStableTravelAllianceRelation = 1161,
    [System.ComponentModel.Description("增加历练角色历练")]
    AddStableTravelExp = 1162,
    [System.ComponentModel.Description("增加历练角色真气")]
    AddStableTravelZhenqi = 1163,
    [System.ComponentModel.Description("增加历练角色正邪")]
    AddStableTravelMoral = 1164,
    [System.ComponentModel.Description("增加历练角色技艺经验")]
    AddStableTravelSkillExp = 1165,
    [System.ComponentModel.Description("增加历练角色技艺等级")]
    AddStableTravelSkillLvl = 1166,
    [System.ComponentModel.Description("增加历练角色银钱")]
    AddStableTravelMoney = 1167,
    [System.ComponentModel.Description("添加历练角色物品")]
    AddStableTravelItem = 1168,
    [System.ComponentModel.Description("增加门派声望")]
    AddStableTravelPrestige = 1169,
    [System.ComponentModel.Description("增加官府贡献")]
    AddStableTravelBountyPoint = 1170,
    [System.ComponentModel.Description("设置光环效果")]
    AddAura = 1171,
    [System.ComponentModel.Description("移除光环效果")]
    RemoveAura = 1172,
    /// <summary>
    /// Terrain effects 1173 to 1189 have instances and templates: 1178 gives an instance's template
    /// and 1181 compares templates; 1183 and 1184 create them (1184 limited in turns), and 1185 and
    /// 1186 remove them by cell or by ID.
    /// </summary>
    [System.ComponentModel.Description("选取地面效果")]
    GetFilterTerrainEffect = 1173,
    [System.ComponentModel.Description("获取最后生成的地面效果")]
    GetLastCreatedTerrainEffec = 1174,
    [System.ComponentModel.Description("获取指定战斗位置的地面效果")]
    GetTerrainEffectByCellId = 1175,
    [System.ComponentModel.Description("触发地面效果")]
    TriggerTerrainEffect = 1176,
    [System.ComponentModel.Description("获取指定战斗实体生成的指定模板的所有地面效果")]
    GetTerrainEffectsByTypeAndOwner = 1177,
    [System.ComponentModel.Description("获取指定地面效果的模板")]
    GetTerrainEffectTemplateIdByInstance = 1178,
    [System.ComponentModel.Description("获取地面效果的自定义值")]
    GetTerrainEffectCustomValue = 1179,
    [System.ComponentModel.Description("获取地面效果已触发的次数")]
    GetTriggeredCountOfTerrainEffect = 1180,
    [System.ComponentModel.Description("比较地面效果模板")]
    CompareTerrainEffectTemplate = 1181,
    [System.ComponentModel.Description("检查指定战斗位置是否有地面效果")]
    HasTerrainEffectAtCell = 1182,
    [System.ComponentModel.Description("生成地面效果")]
    AddTerrainEffect = 1183,
    [System.ComponentModel.Description("生成限制回合的地面效果")]
    AddTurnLimitedTerrainEffect = 1184,
    [System.ComponentModel.Description("移除指定战斗位置的地面效果")]
    RemoveTerrainEffectAtCell = 1185,
    [System.ComponentModel.Description("移除地面效果")]
    RemoveTerrainEffectById = 1186,
    [System.ComponentModel.Description("设置地面效果的自定义值")]
    SetTerrainEffectCustomValue = 1187,
    [System.ComponentModel.Description("设置地面效果的自定义值（运算）")]
    SetTerrainEffectCustomValue_Calculation = 1188,
    /// <summary>
    /// Iteration is the only list member for terrain effects, so a list from
    /// GetTerrainEffectsByTypeAndOwner (1177) is consumed here and never edited.
    /// </summary>
    [System.ComponentModel.Description("选取地面效果组内成员做动作")]
    ForTerrainEffectInstanceListDoAction = 1189,
    /// <summary>
    /// 1190 goes with IsWinLunwuFirstPrize (17), far earlier in the enum; 1191 to 1193 concern the
    /// Wulin competition.
    /// </summary>
    [System.ComponentModel.Description("检查玄远论武状态")]
    CheckLunWuState = 1190,
    [System.ComponentModel.Description("检查角色是否在参加武林大会")]
    IsCharacterWulinCompetitor = 1191,
    [System.ComponentModel.Description("检查武林大会是否就绪")]
    IsWulinCompetitionStarted = 1192,
    [System.ComponentModel.Description("禁止/允许阵营参加武林大会")]
    EnableAllianceParticipateCompetition = 1193,
    /// <summary>
    /// 1194 and 1195 sit outside any domain block: 1194 adds the character entity beside
    /// GetInteractingEntity (428), which gives the interacting map entity, and 1195 joins the
    /// WithCallback members at 29 to 31.
    /// </summary>
    [System.ComponentModel.Description("当前与玩家交互的NPC实体")]
    GetInteractingCharacterEntity = 1194,
    /// <summary>
    /// As the last member, 1195 is the largest value; because the values have no gaps,
    /// Enum.IsDefined and a bounds check of 0 to 1195 agree for any int cast to this type, and 1196
    /// is the next free number.
    /// </summary>
    [System.ComponentModel.Description("给予物品并执行动作")]
    GiveItemWithCallback = 1195,
}
