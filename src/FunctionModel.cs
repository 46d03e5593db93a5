/*
 * Handlers that change world state. Each takes a CustomFunction and a Context, reads its
 * positional arguments, acts through singleton models such as MapModel, MapEntityModel,
 * BattleManager, ShopModel and PointStoreModel, and returns null. Arguments are read in one of two
 * ways: with GetArg(n).GetValue(context), where the value is copied into a local before the return
 * data goes to RecycleReturnData, or with the GetArg*Value helpers. The handlers kill character
 * entities, start kill and compete battles, add battle targets, set entity properties and
 * temporary values, add shop and point-store goods, move entities, and track followers and the
 * tied-up hostage. Region arguments are full IDs split by TrySplitMapRegion; when the split fails,
 * the handler does nothing further.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class FunctionModel : ModelBase<FunctionModel>, IModel {
    /// <summary>
    /// Kills character entities on one map whose InfoID equals arg 1; arg 0 is the map ID. Two
    /// passes apply the same rule. The first covers the regions of the MapInfo from GetMapInfo. The
    /// second covers the regions of the MapData, but only if TryGetMapData finds one. An entity
    /// whose target is in battle is skipped. A character whose IsJoinedSchool is false dies through
    /// Die(preMsg: false); any other match is queued with AddToDestructionList. If GetMapInfo
    /// returns null, the method stops before either pass.
    /// </summary>
    private FunctionReturnData KillChrEntityInfoInMap(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);        
        string mapID = arg.ObjectValue as string;
        
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        string entityInfoID = arg.ObjectValue as string;
        RecycleReturnData(arg);
        
        MapInfo mapInfo = MapModel.Instance.GetMapInfo(mapID);
        if (mapInfo == null)
        {
            return null;
        }

        foreach (KeyValuePair<string, RegionInfo> item in mapInfo.RegionDataDict)
        {
            // The index runs from the last entry down to 0. If handling an entity shortens
            // EntityIDList during the loop, the entries still to visit keep their indexes. For
            // example, with three IDs, index 2 is handled first, and removing it leaves indexes 0
            // and 1 unchanged.
            for (int i = item.Value.EntityIDList.Count - 1; i >= 0; i--)
            {
                string entityID = item.Value.EntityIDList[i];
                MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
                if (entityData != null)
                {
                    // Only CharacterEntity instances match. Other entity kinds with the same
                    // InfoID are ignored, as are IDs that have no entity data.
                    if (entityData is CharacterEntity entity && entityData.InfoID.Equals(entityInfoID))
                    {
                        // An entity whose TargetID is a battle entity is left alone, so a
                        // character in a battle is neither killed nor queued.
                        if (BattleManager.Instance.IsBattleEntity(entityData.TargetID))
                        {
                            continue;
                        }

                        Character target = entity.GetTarget<Character>();

                        // Characters for which IsJoinedSchool is true are not killed outright.
                        // They are added to the destruction list by entity ID instead.
                        if (target.IsJoinedSchool() == false)
                        {
                            entityData.Die(preMsg: false);
                        }
                        else
                        {
                            MapEntityModel.Instance.AddToDestructionList(entityData.ID);
                        }
                    }
                }
            }
        }

        // The MapData pass repeats the MapInfo rules on a second region dictionary. It is skipped
        // when TryGetMapData fails; by then the first pass has already run.
        if (MapModel.Instance.TryGetMapData(mapID, out MapData mapData))
        {
            foreach (KeyValuePair<string, RegionInfo> item in mapData.RegionDataDict)
            {
                for (int i = item.Value.EntityIDList.Count - 1; i >= 0; i--)
                {
                    string entityID = item.Value.EntityIDList[i];
                    MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
                    if (entityData != null)
                    {
                        if (entityData is CharacterEntity entity && entityData.InfoID.Equals(entityInfoID))
                        {
                            if (BattleManager.Instance.IsBattleEntity(entityData.TargetID))
                            {
                                continue;
                            }

                            Character target = entity.GetTarget<Character>();

                            if (target.IsJoinedSchool() == false)
                            {
                                entityData.Die(preMsg: false);
                            }
                            else
                            {
                                MapEntityModel.Instance.AddToDestructionList(entityData.ID);
                            }
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Applies the same kill rules to a single region, named by the full ID in arg 0.
    /// </summary>
    private FunctionReturnData KillAllChrEntityInRegion(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string regionFullID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        // TrySplitMapRegion turns the full ID into map and region IDs. If it fails, or
        // GetRegionInfo finds no region, nothing is killed.
        if (TrySplitMapRegion(regionFullID, out var mapID, out var regionID))
        {
            RegionInfo regionInfo = MapModel.Instance.GetRegionInfo(mapID, regionID);
            if (regionInfo == null)
            {
                return null;
            }

            // This uses the same backward walk and the same battle, school and destruction rules
            // as the map-wide handlers. There is no InfoID filter, so every CharacterEntity in the
            // region is affected.
            for (int i = regionInfo.EntityIDList.Count - 1; i >= 0; i--)
            {
                MapEntityData entityData = MapEntityModel.Instance.GetEntityData(regionInfo.EntityIDList[i]);

                if (entityData != null)
                {
                    if (entityData is CharacterEntity entity)
                    {
                        if (BattleManager.Instance.IsBattleEntity(entityData.TargetID))
                        {
                            continue;
                        }

                        Character target = entity.GetTarget<Character>();

                        if (target.IsJoinedSchool() == false)
                        {
                            entityData.Die(preMsg: false);
                        }
                        else
                        {
                            MapEntityModel.Instance.AddToDestructionList(entityData.ID);
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Applies the kill rules of KillChrEntityInfoInMap to every character entity on the map in arg
    /// 0, with no InfoID filter. It covers both the MapInfo and the MapData region dictionaries,
    /// and stops early only when GetMapInfo returns null.
    /// </summary>
    private FunctionReturnData KillAllChrEntityInMap(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string mapID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapInfo mapInfo = MapModel.Instance.GetMapInfo(mapID);
        if (mapInfo == null)
        {
            return null;
        }

        foreach (KeyValuePair<string, RegionInfo> item in mapInfo.RegionDataDict)
        {
            for (int i = item.Value.EntityIDList.Count - 1; i >= 0; i--)
            {
                string entityID = item.Value.EntityIDList[i];
                MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
                if (entityData != null)
                {
                    if (entityData is CharacterEntity entity)
                    {
                        if (BattleManager.Instance.IsBattleEntity(entityData.TargetID))
                        {
                            continue;
                        }

                        Character target = entity.GetTarget<Character>();

                        if (target.IsJoinedSchool() == false)
                        {
                            entityData.Die(preMsg: false);
                        }
                        else
                        {
                            MapEntityModel.Instance.AddToDestructionList(entityData.ID);
                        }
                    }
                }
            }
        }

        // This second pass over the MapData regions runs only when TryGetMapData succeeds.
        if (MapModel.Instance.TryGetMapData(mapID, out MapData mapData))
        {
            foreach (KeyValuePair<string, RegionInfo> item in mapData.RegionDataDict)
            {
                for (int i = item.Value.EntityIDList.Count - 1; i >= 0; i--)
                {
                    string entityID = item.Value.EntityIDList[i];
                    MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
                    if (entityData != null)
                    {
                        if (entityData is CharacterEntity entity)
                        {
                            if (BattleManager.Instance.IsBattleEntity(entityData.TargetID))
                            {
                                continue;
                            }

                            Character target = entity.GetTarget<Character>();

                            if (target.IsJoinedSchool() == false)
                            {
                                entityData.Die(preMsg: false);
                            }
                            else
                            {
                                MapEntityModel.Instance.AddToDestructionList(entityData.ID);
                            }
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Starts a Kill battle. Arg 0 is the log name, arg 1 a list of enemy character IDs, arg 2 a
    /// list of hostage entity IDs that become assistants, arg 3 allowEscape and arg 4 allowDeath.
    /// The pooled enemy and assistant lists are filled, passed to MapModel.SetBattle, and recycled.
    /// </summary>
    private FunctionReturnData BattleForKill(CustomFunction function, Context context)
    {
        // Both lists come from ListPool. The method has no early return, so the Recycle calls at
        // the end are always reached, whether or not SetBattle succeeds.
        List<int> enemyList = ListPool<int>.Get();
        List<int> assistantList = ListPool<int>.Get();

        var arg = function.GetArg(0).GetValue(context);
        string logName = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        List<int> charIDList = arg.ObjectValue as List<int>;
        if (charIDList != null)
        {
            // The IDs are copied into the pooled list, so SetBattle never receives the argument's
            // own list. A null or non-list argument leaves the enemy list empty.
            enemyList.AddRange(charIDList);
        }

        RecycleReturnData(arg);

        arg = function.GetArg(2).GetValue(context);
        // Arg 2 holds map entity IDs, not character IDs. Each one is turned into its TargetID, and
        // IDs with no entity data are dropped.
        List<string> hostageList = arg.ObjectValue as List<string>;
        if (hostageList != null)
        {
            foreach (string entityID in hostageList)
            {
                MapEntityData data = MapEntityModel.Instance.GetEntityData(entityID);
                if (data != null)
                {
                    assistantList.Add(data.TargetID);
                }
            }
        }

        RecycleReturnData(arg);

        arg = function.GetArg(3).GetValue(context);
        bool allowEscape = arg.BoolValue;
        RecycleReturnData(arg);

        arg = function.GetArg(4).GetValue(context);
        bool allowDeath = arg.BoolValue;
        RecycleReturnData(arg);

        // A non-empty log name is prefixed with the current mod ID through the pattern {0}_{1}.
        // For example, mod ID 3 and the name Ambush give 3_Ambush. A null or empty name is passed
        // on unchanged.
        if (string.IsNullOrEmpty(logName) == false)
        {
            logName = LocalizationManager.Instance.Format("{0}_{1}", context.CurModID.ToString(), logName);
        }

        // SetBattle receives BattleType.Kill and true as its final flag.
        // BattleForKillWithoutAssistant is identical except that it passes false there.
        if (MapModel.Instance.SetBattle(BattleType.Kill, logName, enemyList, assistantList, false, true))
        {
            // The escape and death flags are set only when SetBattle reports success. Each flag is
            // the inverse of its argument: allowEscape false sets no-escape to true, and
            // allowDeath true sets no-death to false.
            BattleManager.Instance.SetBattleNoEscape(!allowEscape);
            BattleManager.Instance.SetBattleNoDeath(!allowDeath);
        }

        ListPool<int>.Recycle(enemyList);
        ListPool<int>.Recycle(assistantList);

        return null;
    }

    /// <summary>
    /// Takes the same argument layout and follows the same steps as BattleForKill: log name, enemy
    /// character IDs, hostage entity IDs, allowEscape and allowDeath. The hostage list is still
    /// built and passed as assistants; only the last SetBattle argument differs, being false here.
    /// </summary>
    private FunctionReturnData BattleForKillWithoutAssistant(CustomFunction function, Context context)
    {
        List<int> enemyList = ListPool<int>.Get();
        List<int> assistantList = ListPool<int>.Get();

        var arg = function.GetArg(0).GetValue(context);
        string logName = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        List<int> charIDList = arg.ObjectValue as List<int>;
        if (charIDList != null)
        {
            enemyList.AddRange(charIDList);
        }

        RecycleReturnData(arg);

        arg = function.GetArg(2).GetValue(context);
        List<string> hostageList = arg.ObjectValue as List<string>;
        if (hostageList != null)
        {
            foreach (string entityID in hostageList)
            {
                MapEntityData data = MapEntityModel.Instance.GetEntityData(entityID);
                if (data != null)
                {
                    assistantList.Add(data.TargetID);
                }
            }
        }

        RecycleReturnData(arg);

        arg = function.GetArg(3).GetValue(context);
        bool allowEscape = arg.BoolValue;
        RecycleReturnData(arg);

        arg = function.GetArg(4).GetValue(context);
        bool allowDeath = arg.BoolValue;
        RecycleReturnData(arg);

        if (string.IsNullOrEmpty(logName) == false)
        {
            logName = LocalizationManager.Instance.Format("{0}_{1}", context.CurModID.ToString(), logName);
        }

        if (MapModel.Instance.SetBattle(BattleType.Kill, logName, enemyList, assistantList, false, false))
        {
            BattleManager.Instance.SetBattleNoEscape(!allowEscape);
            BattleManager.Instance.SetBattleNoDeath(!allowDeath);
        }

        ListPool<int>.Recycle(enemyList);
        ListPool<int>.Recycle(assistantList);

        return null;
    }

    /// <summary>
    /// Adds the battle entity in arg 0 to the targets of the current acting entity's action. It
    /// acts only while that entity's view is in BattleEntityStatePreAct and its action type is
    /// Martial or Kidnap. In any other case, or when the view or target is missing, it returns
    /// without change.
    /// </summary>
    private FunctionReturnData AddBattleActionTarget(CustomFunction function, Context context)
    {
        BattleEntityView view = BattleManager.Instance.GetEntityViewByID(BattleManager.Instance.CurrentEntityID);
        if (view == null)
        {
            return null;
        }

        if (view.IsCurrentState<BattleEntityStatePreAct>() == false)
        {
            return null;
        }

        BattleEntity entity = BattleManager.Instance.GetEntityByID(BattleManager.Instance.CurrentEntityID);
        if (entity.CurrentAction.ActionType != BattleActionType.Martial &&
            entity.CurrentAction.ActionType != BattleActionType.Kidnap)
        {
            return null;
        }

        // The target argument is read only after the state and action checks have passed.
        BattleEntity target = GetArgObjectValue<BattleEntity>(function, 0, context);
        if (target == null)
        {
            return null;
        }

        bool containsTarget = false;
        // Targets are compared by ID. A target already in the list is not added again, and its
        // result data is left as it is.
        foreach (BattleEntity item in entity.CurrentAction.Targets)
        {
            if (item.ID == target.ID)
            {
                containsTarget = true;
                break;
            }
        }
        if (containsTarget == false)
        {
            entity.CurrentAction.Targets.Add(target);
            // For a newly added target, the acting entity's result data for that target ID is
            // fetched and Reset, so the new target starts from a cleared result.
            var resultData = entity.GetResultData(target.ID);
            resultData.Reset();
        }

        return null;
    }
    
    /// <summary>
    /// Starts a Compete battle. The character ID in arg 1 is the only enemy, and the target of the
    /// character entity in arg 2 is the only assistant. Arg 0 is the log name and arg 3 is
    /// allowEscape; there is no death flag. Nothing happens unless arg 2 resolves to a
    /// CharacterEntity.
    /// </summary>
    private FunctionReturnData BattleForCompete(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string logName = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        int charID = arg.IntValue;
        RecycleReturnData(arg);

        arg = function.GetArg(2).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(3).GetValue(context);
        bool allowEscape = arg.BoolValue;
        RecycleReturnData(arg);

        MapEntityData data = MapEntityModel.Instance.GetEntityData(entityID);
        if (data is CharacterEntity entity)
        {
            // Block supplies pooled lists bound to the using scope, replacing the explicit Get and
            // Recycle pairs of the kill battles.
            using (ListPool<int>.Block(out List<int> enemyList))
            using (ListPool<int>.Block(out List<int> assistantList))
            {
                enemyList.Add(charID);
                assistantList.Add(entity.TargetID);

                // The log name gets the same mod ID prefix as in BattleForKill, but only after the
                // entity check has passed.
                if (string.IsNullOrEmpty(logName) == false)
                {
                    logName = LocalizationManager.Instance.Format("{0}_{1}", context.CurModID.ToString(), logName);
                }

                if (MapModel.Instance.SetBattle(BattleType.Compete, logName, enemyList, assistantList, false, true))
                {
                    // Only the no-escape flag is set here, and only when SetBattle succeeds.
                    BattleManager.Instance.SetBattleNoEscape(!allowEscape);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Arg 0 is the flag and arg 1 the entity ID, the reverse of SetEntityFollowPlayer's order. The
    /// request is dropped when the entity is missing or its Character target's IsJoinedSchool is
    /// true; otherwise the flag goes to SetAssistant.
    /// </summary>
    private FunctionReturnData SetAssistantEntity(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        bool req = arg.BoolValue;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData data = MapEntityModel.Instance.GetEntityData(entityID);
        if (data == null || data.GetTarget<Character>().IsJoinedSchool())
        {
            return null;
        }

        MapEntityModel.Instance.SetAssistant(entityID, req);
        
        return null;
    }

    /// <summary>
    /// Arg 0 is an entity ID, arg 1 is whether to add (true) or remove (false), and arg 2 is an int
    /// cast to CharacterEntityProperty. Nothing changes for an entity that is not a CharacterEntity
    /// or for a property value outside the switch.
    /// </summary>
    private FunctionReturnData SetCharacterEntityProperty(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData is CharacterEntity entity)
        {
            // Args 1 and 2 are read only when the entity is a CharacterEntity.
            bool req = GetArgBoolValue(function, 1, context);
            CharacterEntityProperty property = (CharacterEntityProperty)GetArgIntValue(function, 2, context);
            // Every case follows one pattern: it maps to the EntityProperty of the same name,
            // false removes it and true adds it. A new case needs a matching EntityProperty
            // member.
            switch (property)
            {
                case CharacterEntityProperty.Moveable:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.Moveable);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.Moveable);
                    }
                    break;
                case CharacterEntityProperty.NoAcceptItem:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoAcceptItem);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoAcceptItem);
                    }
                    break;
                case CharacterEntityProperty.NoActiveAttack:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoActiveAttack);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoActiveAttack);
                    }
                    break;
                case CharacterEntityProperty.NoContact:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoContact);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoContact);
                    }
                    break;
                case CharacterEntityProperty.NoAttack:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoAttack);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoAttack);
                    }
                    break;
                case CharacterEntityProperty.NoCompete:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoCompete);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoCompete);
                    }
                    break;
                case CharacterEntityProperty.NoFaint:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoFaint);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoFaint);
                    }
                    break;
                case CharacterEntityProperty.NoStealing:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoStealing);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoStealing);
                    }
                    break;
                case CharacterEntityProperty.NoKidnap:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoKidnap);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoKidnap);
                    }
                    break;
                case CharacterEntityProperty.NoAwake:
                    if (req == false)
                    {
                        entity.RemoveProperty(EntityProperty.NoAwake);
                    }
                    else
                    {
                        entity.AddProperty(EntityProperty.NoAwake);
                    }
                    break;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds a custom item to the shop of the entity in arg 0. The entity, its ShopData and the item
    /// info from arg 1 must all exist, or nothing is added. The later arguments are read only after
    /// these checks.
    /// </summary>
    private FunctionReturnData AddShopItem(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        if (MapEntityModel.Instance.TryGetEntityData(entityID, out MapEntityData entityData) == false)
        {
            return null;
        }

        ShopData shopData = ShopModel.Instance.GetShopData(entityID);
        if (shopData == null)
        {
            return null;
        }

        string infoID = this.GetArgObjectValue<string>(function, 1, context);
        if (ItemModel.Instance.TryGetItemInfo(infoID, out ItemInfo itemInfo) == false)
        {
            return null;
        }

        // The probability is clamped into 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
        float probability = Mathf.Clamp(GetArgFloatValue(function, 2, context), 0f, 1f);
        // Season and quality are stored one less than the script value, so 1 becomes 0 and 0
        // becomes -1. Minimum and maximum counts are stored as given.
        int season = GetArgIntValue(function, 3, context) - 1;
        int minCount = GetArgIntValue(function, 4, context);
        int maxCount = GetArgIntValue(function, 5, context);
        int quality = GetArgIntValue(function, 6, context) - 1;
        
        ShopItem shopItem = new ShopItem()
        {
            InfoID = infoID,
            Season = season,
            MinAmount = minCount,
            MaxAmount = maxCount,
            Probability = probability,
            Quality = quality,
            Dirty = true
        };
        // The item is built with Dirty set to true. It is handed to AddCustomShopItem together
        // with the shop data fetched above.
        ShopModel.Instance.AddCustomShopItem(entityID, shopData, shopItem);

        return null;
    }


    /// <summary>
    /// Adds goods with a fixed point price to the point store of the entity in arg 0. The remaining
    /// arguments are item info ID (1), stock (2), points (3), minimum and maximum quality (4, 5),
    /// trigger ID (6) and message (7). Entity info, store info and item info must all exist, or
    /// nothing is added.
    /// </summary>
    private FunctionReturnData AddExchangeGoods_NumericPoint(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        MapEntityInfo entityInfo = MapEntityModel.Instance.GetEntityInfo(entityID);
        if (entityInfo == null)
        {
            return null;
        }

        PointStoreInfo storeInfo = PointStoreModel.Instance.GetStoreInfo(entityID);
        if (storeInfo == null)
        {
            return null;
        }

        string itemInfoID = this.GetArgObjectValue<string>(function, 1, context);
        if (ItemModel.Instance.TryGetItemInfo(itemInfoID, out ItemInfo itemInfo) == false)
        {
            return null;
        }

        // AddStoreData is reached only after all three lookups succeed, and its result receives
        // the new goods.
        PointStoreData storeData = PointStoreModel.Instance.AddStoreData(entityID);

        int stock = GetArgIntValue(function, 2, context);
        int point = GetArgIntValue(function, 3, context);
        int minQuality = GetArgIntValue(function, 4, context);
        int maxQuality = GetArgIntValue(function, 5, context);
        string triggerID = this.GetArgObjectValue<string>(function, 6, context);
        string msg = this.GetArgObjectValue<string>(function, 7, context);

        // A minimum above the maximum is lowered to it, so min 5 and max 3 become 3 and 3. Quality
        // values are stored without the one-off shift that AddShopItem applies.
        if (minQuality > maxQuality)
        {
            minQuality = maxQuality;
        }

        // CreateByTrigger is always true for goods added through these handlers.
        ExchangeGoods good = new ExchangeGoods() 
        {
            CreateByTrigger = true,
            ItemInfoID = itemInfoID, 
            Stock = stock, 
            Point = point, 
            MinQuality = minQuality, 
            MaxQuality = maxQuality,
            TriggerID = triggerID,
            Msg = msg,
        };
        storeData.AddExchangeGoods(good);

        return null;
    }
    
     /// <summary>
     /// Works like AddExchangeGoods_NumericPoint, except that arg 3 is a formula string stored in
     /// PointFormula. Point is not assigned here.
     /// </summary>
     private FunctionReturnData AddExchangeGoods_FormularPoint(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        MapEntityInfo entityInfo = MapEntityModel.Instance.GetEntityInfo(entityID);
        if (entityInfo == null)
        {
            return null;
        }

        PointStoreInfo storeInfo = PointStoreModel.Instance.GetStoreInfo(entityID);
        if (storeInfo == null)
        {
            return null;
        }

        string itemInfoID = this.GetArgObjectValue<string>(function, 1, context);
        if (ItemModel.Instance.TryGetItemInfo(itemInfoID, out ItemInfo itemInfo) == false)
        {
            return null;
        }

        PointStoreData storeData = PointStoreModel.Instance.AddStoreData(entityID);
        
        int stock = GetArgIntValue(function, 2, context);
        string formula = this.GetArgObjectValue<string>(function, 3, context);
        int minQuality = GetArgIntValue(function, 4, context);
        int maxQuality = GetArgIntValue(function, 5, context);
        string triggerID = this.GetArgObjectValue<string>(function, 6, context);
        string msg = this.GetArgObjectValue<string>(function, 7, context);

        // Uses the same lowering of the minimum quality to the maximum as the numeric variant.
        if (minQuality > maxQuality)
        {
            minQuality = maxQuality;
        }

        ExchangeGoods good = new ExchangeGoods() 
        {
            CreateByTrigger = true,
            ItemInfoID = itemInfoID, 
            Stock = stock, 
            PointFormula = formula, 
            MinQuality = minQuality, 
            MaxQuality = maxQuality,
            TriggerID = triggerID,
            Msg = msg,
        };
        storeData.AddExchangeGoods(good);

        return null;
    }
    
    /// <summary>
    /// Works like AddExchangeGoods_NumericPoint but without a trigger ID or message. Only args 0 to
    /// 5 are read, and TriggerID and Msg are not assigned.
    /// </summary>
    private FunctionReturnData AddExchangeGoodsUnconditional_NumericPoint(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        MapEntityInfo entityInfo = MapEntityModel.Instance.GetEntityInfo(entityID);
        if (entityInfo == null)
        {
            return null;
        }

        PointStoreInfo storeInfo = PointStoreModel.Instance.GetStoreInfo(entityID);
        if (storeInfo == null)
        {
            return null;
        }

        string itemInfoID = this.GetArgObjectValue<string>(function, 1, context);
        if (ItemModel.Instance.TryGetItemInfo(itemInfoID, out ItemInfo itemInfo) == false)
        {
            return null;
        }

        PointStoreData storeData = PointStoreModel.Instance.AddStoreData(entityID);

        int stock = GetArgIntValue(function, 2, context);
        int point = GetArgIntValue(function, 3, context);
        int minQuality = GetArgIntValue(function, 4, context);
        int maxQuality = GetArgIntValue(function, 5, context);

        if (minQuality > maxQuality)
        {
            minQuality = maxQuality;
        }

        ExchangeGoods good = new ExchangeGoods() 
        {
            CreateByTrigger = true,
            ItemInfoID = itemInfoID, 
            Stock = stock, 
            Point = point, 
            MinQuality = minQuality, 
            MaxQuality = maxQuality,
        };
        storeData.AddExchangeGoods(good);

        return null;
    }
    
     /// <summary>
     /// Adds formula-priced goods without a trigger ID or message. Only args 0 to 5 are read, and
     /// arg 3 is stored in PointFormula.
     /// </summary>
     private FunctionReturnData AddExchangeGoodsUnconditional_FormularPoint(CustomFunction function, Context context)
    {
        string entityID = this.GetArgObjectValue<string>(function, 0, context);
        MapEntityInfo entityInfo = MapEntityModel.Instance.GetEntityInfo(entityID);
        if (entityInfo == null)
        {
            return null;
        }

        PointStoreInfo storeInfo = PointStoreModel.Instance.GetStoreInfo(entityID);
        if (storeInfo == null)
        {
            return null;
        }

        string itemInfoID = this.GetArgObjectValue<string>(function, 1, context);
        if (ItemModel.Instance.TryGetItemInfo(itemInfoID, out ItemInfo itemInfo) == false)
        {
            return null;
        }

        PointStoreData storeData = PointStoreModel.Instance.AddStoreData(entityID);
        
        int stock = GetArgIntValue(function, 2, context);
        string formula = this.GetArgObjectValue<string>(function, 3, context);
        int minQuality = GetArgIntValue(function, 4, context);
        int maxQuality = GetArgIntValue(function, 5, context);

        if (minQuality > maxQuality)
        {
            minQuality = maxQuality;
        }

        ExchangeGoods good = new ExchangeGoods() 
        {
            CreateByTrigger = true,
            ItemInfoID = itemInfoID, 
            Stock = stock, 
            PointFormula = formula, 
            MinQuality = minQuality, 
            MaxQuality = maxQuality,
        };
        storeData.AddExchangeGoods(good);

        return null;
    }

    /// <summary>
    /// Passes the entity in arg 0 to AllianceModel.EntityBetray, but only when it exists and
    /// GetEntityType reports Character. Other entity types are ignored.
    /// </summary>
    private FunctionReturnData CharacterEntityBetrayAlliance(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData != null)
        {
            if (entityData.GetEntityType() == MapEntityType.Character)
            {
                AllianceModel.Instance.EntityBetray(entityID);
            }
        }

        return null;
    }

    /// <summary>
    /// Sets one temporary value on the entity in arg 0. Arg 1 is an int cast to EntityTempValue and
    /// arg 2 is the value. Args 1 and 2 are read only when the entity exists.
    /// </summary>
    private FunctionReturnData SetEntityTempValue(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData != null)
        {
            arg = function.GetArg(1).GetValue(context);
            EntityTempValue tempValue = (EntityTempValue)arg.IntValue;
            RecycleReturnData(arg);

            arg = function.GetArg(2).GetValue(context);
            int value = arg.IntValue;
            RecycleReturnData(arg);

            entityData.SetTemporaryValue(tempValue, value);
        }
        return null;
    }

    /// <summary>
    /// Sets when the entity is destroyed. The argument is added to TimeModel.TotalQuarters, so it
    /// counts quarters from now. For example, 4 at total 100 stores
    /// 104. Zero or a negative value leaves any existing timer in place.
    /// </summary>
    private FunctionReturnData SetEntityDestructTime(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData != null)
        {
            // The quarter count is read only when the entity exists.
            arg = function.GetArg(1).GetValue(context);
            int quarters = arg.IntValue;
            RecycleReturnData(arg);

            if (quarters > 0)
            {
                entityData.SetTemporaryValue(EntityTempValue.DestructTime, quarters + TimeModel.Instance.TotalQuarters);
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the temporary value named by arg 1, an int cast to EntityTempValue, from the entity
    /// in arg 0. A missing entity ends the call before arg 1 is read.
    /// </summary>
    private FunctionReturnData RemoveEntityTempValue(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData != null)
        {
            arg = function.GetArg(1).GetValue(context);
            EntityTempValue tempValue = (EntityTempValue)arg.IntValue;
            RecycleReturnData(arg);

            entityData.RemoveTemporaryValue(tempValue);
        }
        return null;
    }

    /// <summary>
    /// Passes the map and region from arg 0 to MapModel.MoveTo. A full ID that TrySplitMapRegion
    /// rejects does nothing.
    /// </summary>
    private FunctionReturnData Teleport(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string regionFullID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        if (TrySplitMapRegion(regionFullID, out string mapID, out string regionID))
        {
            MapModel.Instance.MoveTo(mapID, regionID);
        }

        return null;
    }

    /// <summary>
    /// Schedules a move to the region in arg 0 through MapModel.DelayedTeleport, using the delay in
    /// arg 1.
    /// </summary>
    private FunctionReturnData DelayedTeleport(CustomFunction function, Context context)
    {
        // While MapModel has the Teleporting state, the call returns before reading any argument,
        // so no further request is passed on.
        if (MapModel.Instance.HasState(MapPlayerState.Teleporting))
        {
            return null;
        }

        var arg = function.GetArg(0).GetValue(context);
        string regionFullID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        if (TrySplitMapRegion(regionFullID, out string mapID, out string regionID))
        {
            // The delay is read only after the region ID has been split successfully.
            arg = function.GetArg(1).GetValue(context);
            int delay = arg.IntValue;
            RecycleReturnData(arg);

            MapModel.Instance.DelayedTeleport(mapID, regionID, delay);
        }

        return null;
    }

    /// <summary>
    /// Moves the entity in arg 0 to the region in arg 1 through MapModel.MoveEntity. A missing
    /// entity stops the call before arg 1 is read, and MoveEntity's result is not used here.
    /// </summary>
    private FunctionReturnData MoveEntity(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);

        if (entityData != null)
        {
            arg = function.GetArg(1).GetValue(context);
            string regionFullID = arg.ObjectValue as string;
            RecycleReturnData(arg);

            if (TrySplitMapRegion(regionFullID, out string mapID, out string regionID))
            {
                MapModel.Instance.MoveEntity(mapID, regionID, entityData);
            }
        }

        return null;
    }

    /// <summary>
    /// Moves the entity like MoveEntity and then makes the target region its origin location.
    /// </summary>
    private FunctionReturnData MoveEntityAndSetOriginPosition(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData != null)
        {
            arg = function.GetArg(1).GetValue(context);
            string regionFullID = arg.ObjectValue as string;
            RecycleReturnData(arg);

            if (TrySplitMapRegion(regionFullID, out string mapID, out string regionID))
            {
                // The origin location is updated only when MoveEntity returns true, so a failed
                // move keeps the previous origin.
                if (MapModel.Instance.MoveEntity(mapID, regionID, entityData))
                {
                    entityData.SetOriginLocation(mapID, regionID);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Sets the origin location without moving the entity. Both arguments are read first, and the
    /// region must exist according to GetRegionInfo. A missing entity is skipped by the
    /// null-conditional call.
    /// </summary>
    private FunctionReturnData SetOriginLocation(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        string regionFullID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        if (TrySplitMapRegion(regionFullID, out string mapID, out string regionID))
        {
            RegionInfo regionInfo = MapModel.Instance.GetRegionInfo(mapID, regionID);
            if (regionInfo != null)
            {
                MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
                entityData?.SetOriginLocation(mapID, regionID);
            }
        }
        return null;
    }

    /// <summary>
    /// Arg 0 says whether the corpse should decay and is stored inverted: true sets StopDecay to
    /// false, and false sets it to true. Entities that are not a CorpseEntity are ignored through
    /// the as cast.
    /// </summary>
    private FunctionReturnData StopCorpseDecaying(CustomFunction function, Context context)
    {
        bool decay = GetArgBoolValue(function, 0, context);
        string entityID = this.GetArgObjectValue<string>(function, 1, context);
        CorpseEntity corpseEntity = MapEntityModel.Instance.GetEntityData(entityID) as CorpseEntity;
        if (corpseEntity != null)
        {
            corpseEntity.GetTarget<CorpseData>().StopDecay = !decay;
        }
        return null;
    }

    /// <summary>
    /// Passes the flag in arg 1 to SetFollower for the entity in arg 0. The IsJoinedSchool check
    /// applies only to entities whose type is Character; any other existing entity is accepted.
    /// </summary>
    private FunctionReturnData SetEntityFollowPlayer(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        string entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        arg = function.GetArg(1).GetValue(context);
        bool req = arg.BoolValue;
        RecycleReturnData(arg);

        MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
        if (entityData == null || (entityData.GetEntityType() == MapEntityType.Character && entityData.GetTarget<Character>().IsJoinedSchool()))
        {
            return null;
        }

        MapEntityModel.Instance.SetFollower(entityID, req);

        return null;
    }

    /// <summary>
    /// Ties up (arg 0 true) or releases (false) the entity in arg 1, keeping mUserData.HostageID as
    /// the single recorded hostage. A tie-up first releases the previous hostage and clears
    /// HostageID. The new entity is then set to TiedUp, made a follower and recorded.
    /// </summary>
    private FunctionReturnData SetEntityTiedUp(CustomFunction function, Context context)
    {
        var arg = function.GetArg(0).GetValue(context);
        bool req = arg.BoolValue;
        RecycleReturnData(arg);

        string entityID;

        if (req)
        {
            // This release happens before arg 1 is read or checked. If the new entity is then
            // rejected, no hostage is recorded and HostageID stays null.
            if (string.IsNullOrEmpty(MapEntityModel.Instance.mUserData.HostageID) == false)
            {
                var prev = MapEntityModel.Instance.GetEntityData(MapEntityModel.Instance.mUserData.HostageID);
                if (prev != null && prev.State == EntityState.TiedUp)
                {
                    // A previous hostage that is TiedUp and still a follower blocks the new
                    // tie-up. The call returns before reading arg 1, and all state stays as it
                    // was.
                    if (MapEntityModel.Instance.IsFollower(prev.ID))
                    {
                        return null;
                    }
                    else
                    {
                        // A previous hostage that is TiedUp but no longer following goes back to
                        // Normal. HostageID is cleared below even when that entity is missing or
                        // not TiedUp.
                        prev.State = EntityState.Normal;
                    }
                }
                MapEntityModel.Instance.mUserData.HostageID = null;
            }
        }

        arg = function.GetArg(1).GetValue(context);
        entityID = arg.ObjectValue as string;
        RecycleReturnData(arg);

        if (req)
        {
            MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
            // Applies the same rule as SetEntityFollowPlayer: only Character-type entities are
            // checked with IsJoinedSchool.
            if (entityData == null || (entityData.GetEntityType() == MapEntityType.Character && entityData.GetTarget<Character>().IsJoinedSchool()))
            {
                return null;
            }
            
            // The TiedUp state, the follower flag and HostageID are set together. The check on the
            // previous hostage at the top of the method reads these same three values.
            entityData.State = EntityState.TiedUp;
            MapEntityModel.Instance.SetFollower(entityID, true);
            MapEntityModel.Instance.mUserData.HostageID = entityID;
        }
        else
        {
            // Releasing the recorded hostage also clears HostageID and stops it following. A
            // different entity is only reset from TiedUp to Normal, and its follower flag is left
            // untouched.
            if (MapEntityModel.Instance.mUserData.HostageID == entityID)
            {
                MapEntityModel.Instance.mUserData.HostageID = null;
                MapEntityModel.Instance.SetFollower(entityID, false);
            }

            MapEntityData entityData = MapEntityModel.Instance.GetEntityData(entityID);
            if (entityData == null)
            {
                return null;
            }

            // Only a TiedUp state is reset to Normal; any other state is left as it is.
            if (entityData.State == EntityState.TiedUp)
            {
                entityData.State = EntityState.Normal;
            }
        }

        return null;
    }
}
