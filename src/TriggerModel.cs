/*
 * Holds every loaded trigger by ID and decides which ones run when a game event fires, along with
 * the per-save state those triggers read and write: switches, variables, flags, countdowns,
 * delayed runs and dynamic copies. AfterLoadUserData needs both the triggers and the save already
 * loaded, and it registers enabled triggers and saved dynamic triggers under event keys.
 * GenerateRegisterEventKey builds a key from a trigger event's arguments, GenerateTriggerEventKey
 * builds one from the firing context, and TriggerEvent runs the triggers whose keys match.
 * Registration changes from SetTriggerState can wait in SwitchedTriggerMap until
 * CheckTriggerSwitch applies them. The editor side saves, copies and renames triggers and rewrites
 * references to them.
 */
using UnityEngine;
using System.Collections.Generic;
using Custom;
using Custom.Distribution;
using System;
using LitJson;

public class TriggerModel : ModelBase<TriggerModel>, IModel
{
    /// <summary>
    /// Logger handed in by InitModel; the loaders report failures through it and return instead of
    /// throwing.
    /// </summary>
    private ILogService mLogService;

    /// <summary>
    /// Base-game trigger data fetched by LoadGameData; its VariableMap seeds VariableInfoMap, and
    /// its TriggerVariableTypeInfoMap tells the variable getters and setters which field of a
    /// variable to use.
    /// </summary>
    public TriggerGameData mGameData;

    /// <summary>
    /// Per-save state: switches, variables, flags, countdowns, delayed and dynamic triggers. It is
    /// null between UnloadUserData and the next LoadUserData, and most methods below dereference it
    /// without a check, so they need a save loaded.
    /// </summary>
    public TriggerUserData mUserData;

    /// <summary>
    /// Variable data of each loaded mod keyed by mod ID; LoadModGameData fills it, SaveInfo writes
    /// entries back and UnloadModGameData drops them.
    /// </summary>
    public Dictionary<ulong, TriggerModGameData> ModGameDataMap;
    /// <summary>
    /// Every known variable definition, base game and mods merged by ID; a later mod that reuses an
    /// ID replaces the earlier entry. The variable getters and setters stop early for any ID
    /// missing here.
    /// </summary>
    public Dictionary<string, TriggerVariableInfo> VariableInfoMap;

    /// <summary>
    /// Folder prefix for trigger data; LoadTriggerByID builds TriggerPath + ID + "/" + ID, so ID
    /// "t1" reads "Trigger/t1/t1". SaveTrigger writes the same shape from a literal "Trigger/", so
    /// the two must stay equal for saved triggers to load again.
    /// </summary>
    public string TriggerPath = "Trigger/";

    /// <summary>
    /// All loaded triggers by ID, base game and mods together. GetAllTriggers hands out this same
    /// dictionary, so callers that change it change the model.
    /// </summary>
    private Dictionary<string, Trigger> mTriggerMap;
    /// <summary>
    /// Queued registration changes from SetTriggerState with immediate false, trigger ID to new
    /// enabled state. CheckTriggerSwitch applies and clears it; several changes to one ID before
    /// then leave only the last one.
    /// </summary>
    private Dictionary<string, bool> SwitchedTriggerMap = new Dictionary<string, bool>();


    /// <summary>
    /// Event key to (dynamic trigger ID to the index of the matching event in that dynamic
    /// trigger's mEvents). Rebuilt from stored keys in AfterLoadUserData and kept in step by
    /// AddDynamicTrigger and RemoveDynamicTrigger.
    /// </summary>
    public Dictionary<string, Dictionary<int, int>> mRegistedDynamicMap;

    /// <summary>
    /// Event key to (trigger ID to the index in that trigger's mEvents). TriggerEvent looks up the
    /// firing key here, and the index tells it which event of the trigger to hand to the filter
    /// function.
    /// </summary>
    private Dictionary<string, Dictionary<string, int>> mRegisteredTriggerMap;

    /// <summary>
    /// Per-session object cache by string key; LoadUserData empties it, so cached objects never
    /// carry over into another save.
    /// </summary>
    private Dictionary<string, object> GlobalCacheMap = new Dictionary<string, object>();

    /// <summary>
    /// Filter functions by CustomFunctionType value, built by AddTriggerFunction; TriggerEvent
    /// calls the one for the firing type, if any, to accept or reject each candidate event before
    /// conditions are checked.
    /// </summary>
    private Dictionary<int, Func<CustomFunction, Context, bool>> mEventFuncMap;

    #region Model

    /// <summary>
    /// Creates the empty maps and subscribes to mod unloading and the quarter tick. Most loaders
    /// below write into these maps rather than creating them, so this has to run first.
    /// </summary>
    void IModel.InitModel(ILogService logService)
    {
        mLogService = logService;
        mName = "Trigger";
        mTriggerMap = new Dictionary<string, Trigger>();
        mRegisteredTriggerMap = new Dictionary<string, Dictionary<string, int>>();
        mRegistedDynamicMap = new Dictionary<string, Dictionary<int, int>>();
        ModGameDataMap = new Dictionary<ulong, TriggerModGameData>();
        VariableInfoMap = new Dictionary<string, TriggerVariableInfo>();

        EventDispatcher.AddListener<ulong>("UnloadModGameData", UnloadModGameData);
        EventDispatcher.AddListener("Time.UpdateQuarter", OnQuarterChanged);
    }

    /// <summary>
    /// Copies each base-game variable definition into VariableInfoMap. If GlobalManager has no
    /// trigger game data, the error is logged and nothing is copied.
    /// </summary>
    void IModel.LoadGameData()
    {
        if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Trigger, out mGameData))
        {
            mLogService.LogError(mName + "Model 游戏数据加载失败");
            return;
        }

        foreach (var item in mGameData.VariableMap)
        {
            this.VariableInfoMap[item.Key] = item.Value;
        }
    }

    void IModel.LoadInfo()
    {
        LoadAllInfoFromApplicationPath();
    }

    /// <summary>
    /// Reads the packed trigger bundle and makes its DataMap the live trigger map, replacing
    /// whatever was there, then attaches each trigger's text from TextMap by trigger ID. A missing
    /// bundle is logged and the previous map is kept.
    /// </summary>
    private void LoadAllInfoFromApplicationPath()
    {
        var triggerInfo = Singleton<DataManager>.Instance.Load<BuildPackData<Trigger>>(TriggerPath + "Triggers", DataType.Game);
        if (triggerInfo == null)
        {
            mLogService.LogError(mName + "读取游戏数据失败。");
            return;
        }
        mTriggerMap = triggerInfo.DataMap;
        //载入语言数据
        foreach (var keyPair in mTriggerMap)
        {
            LanguageData langData;
            if (triggerInfo.TextMap.TryGetValue(keyPair.Key, out langData))
            {
                langData.Type = LanguageDataType.Trigger;
                keyPair.Value.SetLanguageData(langData);
            }
        }
        // The text now lives on each trigger, so the bundle's copy is dropped; PackGameData
        // rebuilds it from the triggers when packing.
        triggerInfo.TextMap = null;
    }

    void IModel.AfterLoadGameData()
    {

    }

    /// <summary>
    /// Inverse of LoadAllInfoFromApplicationPath: the live trigger map goes out as DataMap, and
    /// each trigger's language data is gathered into a fresh TextMap keyed by trigger ID.
    /// </summary>
    public override void PackGameData()
    {
        BuildPackData<Trigger> trigger = new BuildPackData<Trigger>()
        {
            DataMap = this.mTriggerMap,
            TextMap = new Dictionary<string, LanguageData>()
        };

        foreach (var keyPair in this.mTriggerMap)
        {
            trigger.TextMap.Add(keyPair.Key, keyPair.Value.GetLanguageData());
        }

        // Hands the bundle to JsonMapper.ToJson together with the pack directory GlobalManager
        // gives for triggers.
        JsonMapper.ToJson(GlobalManager.Instance.GetPackGameDataDir("Trigger"), trigger, true, false);
    }
    /// <summary>
    /// Loads one mod's variable data and then its triggers. A mod with no saved data gets an empty
    /// record, so ModGameDataMap gains an entry for every loaded mod and SaveInfo has something to
    /// write.
    /// </summary>
    public void LoadModGameData(Custom.Distribution.ModInfo modInfo)
    {
        ulong modID = modInfo.Id;
        DataType type = modInfo.IsLocal ? DataType.Local : DataType.Workshop;

        TriggerModGameData gameData = Singleton<DataManager>.Instance.Load<TriggerModGameData>(mName, type, null, modID);
        if (gameData == null)
        {
            gameData = new TriggerModGameData()
            {
                VariableMap = new Dictionary<string, TriggerVariableInfo>()
            };
        }

        ModGameDataMap[modID] = gameData;

        // Older mod data lists variables as ID to name in DefinedVariableMap. Each becomes a
        // TriggerVariableInfo with only Name set, never overwriting an entry already in
        // VariableMap; the old map is then cleared so the next save writes only the new form.
        if (gameData.DefinedVariableMap != null)
        {
            if (gameData.VariableMap == null)
            {
                gameData.VariableMap = new Dictionary<string, TriggerVariableInfo>();
            }
            foreach (var keyPair in gameData.DefinedVariableMap)
            {
                if (!gameData.VariableMap.ContainsKey(keyPair.Key))
                {
                    TriggerVariableInfo data = new TriggerVariableInfo()
                    {
                        Name = keyPair.Value
                    };

                    gameData.VariableMap[keyPair.Key] = data;
                }
            }
            //删除老数据
            gameData.DefinedVariableMap = null;
        }

        // Merges this mod's variables over the global map; loading mods in another order changes
        // which definition wins for a shared ID.
        if (gameData.VariableMap != null)
        {
            foreach (var keyPair in gameData.VariableMap)
            {
                this.VariableInfoMap[keyPair.Key] = keyPair.Value;
            }
        }

        // Each path entry is treated as a trigger ID: LoadTriggerByID reads TriggerPath + entry +
        // "/" + entry from this mod's storage.
        List<string> dirs = modInfo.GetModPaths(this.mName);
        for (int i = 0; i < dirs.Count; i++)
        {
            string path = dirs[i];
            this.LoadTriggerByID(path, modInfo);
        }
    }
    /// <summary>
    /// Clears the list from GetModPaths, fills it with the directory names under TriggerPath for
    /// this mod's storage type and ID, and returns how many were found; LoadModGameData walks the
    /// list from the same GetModPaths call.
    /// </summary>
    int IModel.GetModFileCount(ModInfo modInfo)
    {
        var value = ModManager.GetDataTypeAndModID(modInfo);
        var type = value.Item1;
        var modID = value.Item2;

        var dirs = modInfo.GetModPaths(mName);
        dirs.Clear();
        Singleton<DataManager>.Instance.GetAllDirName(ref dirs, TriggerPath, type, -1, modID);
        return dirs.Count;
    }
    /// <summary>
    /// Handler for the UnloadModGameData event. modID 0 means every mod: all triggers with a
    /// nonzero ModID are dropped and ModGameDataMap is emptied. Base-game triggers, with ModID 0,
    /// are never removed here.
    /// </summary>
    private void UnloadModGameData(ulong modID)
    {
        // IDs are collected first and removed afterwards because removing from a Dictionary while
        // enumerating it throws.
        using (ListPool<string>.Block(out var triggers))
        {
            foreach (var keyPair in this.mTriggerMap)
            {
                Trigger trigger = keyPair.Value;
                if (trigger.ModID > 0 && (modID == 0 || modID == trigger.ModID))
                {
                    triggers.Add(trigger.ID);
                }
            }
            
            for (int i = 0; i < triggers.Count; i++)
            {
                string id = triggers[i];
                this.mTriggerMap.Remove(id);
            }
        }

        if (modID == 0)
        {
            ModGameDataMap.Clear();
        }
        else
        {
            ModGameDataMap.Remove(modID);
        }
    }

    /// <summary>
    /// Starts a session's user data: a non-null path loads a save, a null path builds empty state
    /// for a new game. After that, older save formats are converted in place. The object cache is
    /// cleared first in either case.
    /// </summary>
    void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
    {
        GlobalCacheMap.Clear();
        if (path != null)
        {
            this.mUserData = Singleton<DataManager>.Instance.Load<TriggerUserData>(mName, DataType.User, path);
            if (this.mUserData == null)
            {
                // A save that fails to load flags verification failure and leaves mUserData null,
                // skipping every conversion below.
                GlobalManager.VerificationFailed = true;
                return;
            }
        }
        else
        {
            mUserData = new TriggerUserData()
            {
                TriggerSwitchMap = new Dictionary<string, bool>(),
                TriggerVariableMap = new Dictionary<string, TriggerVariableData>(),
                DynamicTriggerMap = new Dictionary<int, DynamicTrigger>(),
                LastCreateDelayTriggerID = -1,
                LastDynamicTriggerID = -1
            };
        }
        // Older saves keep character flags as key sets; each present flag becomes value 1 in
        // CharacterFlagValueMap, so GetCharacterFlagValue reads 1 for it. The old map is then
        // cleared, so this runs only once per save.
        if (this.mUserData.CharacterFlagMap != null && this.mUserData.CharacterFlagMap.Count > 0)
        {
            mUserData.CharacterFlagValueMap = new Dictionary<int, Dictionary<string, int>>();
            foreach (var keyPair in mUserData.CharacterFlagMap)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                mUserData.CharacterFlagValueMap[keyPair.Key] = dict;
                foreach (var key in keyPair.Value)
                {
                    dict[key.Key] = 1;
                }
            }
            mUserData.CharacterFlagMap = null;
        }
        

        // InnerVariableMaps holds four slots, one per VariableFlag value, indexed by flag - 1.
        // Older saves kept character, item and modifier variables in separate maps; those move
        // into slots 0, 1 and 2, and slot 3 starts empty.
        if (mUserData.InnerVariableMaps == null)
        {
            //初始化新版变量
            mUserData.InnerVariableMaps = new List<Dictionary<int, Dictionary<string, TriggerVariableData>>>();
            for (int i = 0; i < 4; i++)
            {
                mUserData.InnerVariableMaps.Add(new Dictionary<int, Dictionary<string, TriggerVariableData>>());
            }

            //转移旧版变量
            if (mUserData.CharacterTriggerVariableMap != null)
            {
                foreach (var keyPair in mUserData.CharacterTriggerVariableMap)
                {
                    mUserData.InnerVariableMaps[0].Add(keyPair.Key, keyPair.Value);
                }
                this.mUserData.CharacterTriggerVariableMap = null;
            }

            if (mUserData.ItemTriggerVariableMap != null)
            {
                foreach (var keyPair in mUserData.ItemTriggerVariableMap)
                {
                    mUserData.InnerVariableMaps[1].Add(keyPair.Key, keyPair.Value);
                }
                this.mUserData.ItemTriggerVariableMap = null;
            }

            if (mUserData.ModifierTriggerVariableMap != null)
            {
                foreach (var keyPair in mUserData.ModifierTriggerVariableMap)
                {
                    mUserData.InnerVariableMaps[2].Add(keyPair.Key, keyPair.Value);
                }
                this.mUserData.ModifierTriggerVariableMap = null;
            }
        }

        // Pads saves with fewer than four slots; with 3 stored, i runs only for 3 and one slot is
        // added. The flag-indexed methods rely on all four existing.
        int count = mUserData.InnerVariableMaps.Count;
        for (int i = count; i < 4; i++)
        {
            mUserData.InnerVariableMaps.Add(new Dictionary<int, Dictionary<string, TriggerVariableData>>());
        }
        
    }
    /// <summary>
    /// Drops the per-save state; any method that reads mUserData fails until the next LoadUserData.
    /// </summary>
    void IModel.UnloadUserData()
    {
        this.mUserData = null;
    }

    /// <summary>
    /// Rebuilds all event registrations for the loaded save. A saved switch wins over a trigger's
    /// configured Enable; triggers without a saved switch fall back to Enable.
    /// </summary>
    void IModel.AfterLoadUserData()
    {
        this.mRegisteredTriggerMap.Clear();
        mRegistedDynamicMap.Clear();

        // allSwitch starts as every saved switch key; each loaded trigger's ID is struck off, so
        // what remains belongs to triggers no longer loaded, and those entries are removed from
        // the save.
        using (DictionaryPool<string, bool>.Block(out var allSwitch))
        {
            //初始化所有trigger
            foreach (var keyPair in mUserData.TriggerSwitchMap)
            {
                allSwitch[keyPair.Key] = true;
            }

            //加载用户数据没有开关数据的Trigger
            foreach (var keyPair in mTriggerMap)
            {
                allSwitch.Remove(keyPair.Key);
                // Ignored triggers were already struck off allSwitch, so their saved switch
                // survives, but they are never registered here.
                if (keyPair.Value.Ignore)
                {
                    continue;
                }
                if (!mUserData.TriggerSwitchMap.TryGetValue(keyPair.Key, out bool enable))
                {
                    //用户没有储存该数据，以配置数据为准
                    enable = keyPair.Value.Enable;
                    // Only true is written back; a trigger configured as disabled gets no entry,
                    // which IsTriggerEnabled reads as false anyway. Example: Enable true with no
                    // saved entry stores true and registers; a saved false keeps the trigger
                    // unregistered whatever Enable says.
                    if (enable)
                    {
                        mUserData.TriggerSwitchMap[keyPair.Key] = true;
                    }
                }
                if (enable)
                {
                    this.RegisterEvent(keyPair.Value);
                }
            }

            //移除用户中多余的数据
            foreach (var keyPair in allSwitch)
            {
                mUserData.TriggerSwitchMap.Remove(keyPair.Key);
            }
        }

        // Dynamic triggers whose source trigger is gone are removed from the save. The rest are
        // registered again from their stored event keys, not from freshly built ones. Ones with an
        // empty TriggerID stay saved but are not registered.
        using (ListPool<int>.Block(out var removedID))
        {
            foreach (var keyPair in mUserData.DynamicTriggerMap)
            {
                DynamicTrigger dynamicTrigger = keyPair.Value;
                if (!string.IsNullOrEmpty(dynamicTrigger.TriggerID))
                {
                    Trigger trigger = this.GetTrigger(dynamicTrigger.TriggerID);
                    if (trigger == null)
                    {
                        removedID.Add(keyPair.Key);
                        continue;
                    }
                    this.RegisterDynamicTrigger(dynamicTrigger);
                }
            }
            foreach (var id in removedID)
            {
                this.mUserData.DynamicTriggerMap.Remove(id);
            }
        }
    }
    /// <summary>
    /// Writes every trigger of the mod, then its variable data; modID 0 means the base game.
    /// </summary>
    void IModel.SaveMod(ulong modID)
    {
        this.SaveByEditor(modID);
        this.SaveInfo(modID);
    }
    #endregion
    /// <summary>
    /// Appends, without clearing list, the IDs of triggers owned by modID whose Catalog equals
    /// catalog exactly; an empty or null catalog adds nothing.
    /// </summary>
    public void GetTriggersByCatalog(List<string> list, string catalog, ulong modID)
    {
        if (string.IsNullOrEmpty(catalog))
        {
            return;
        }
        var triggers = this.GetAllTriggers();
        foreach (var keyPair in triggers)
        {
            if (modID != keyPair.Value.ModID || !catalog.Equals(keyPair.Value.Catalog))
            {
                continue;
            }

            list.Add(keyPair.Key);
        }
    }
    /// <summary>
    /// Builds mEventFuncMap, which TriggerEvent reads without a null check, so this must run before
    /// any event fires. For each function name FunctionModel lists with return type TriggerEvent, a
    /// private instance method of the same name on this class is bound as a Func&lt;CustomFunction,
    /// Context, bool&gt;. TimeEvent and ElapsedTimeEvent below are reached only this way: renaming
    /// one leaves it unbound, and a different signature makes CreateDelegate throw.
    /// </summary>
    public void AddTriggerFunction()
    {
        mEventFuncMap = new Dictionary<int, Func<CustomFunction, Context, bool>>();
        Type type = typeof(TriggerModel);
        var list = SingletonMonoBehaviour<FunctionModel>.Instance.GetFuncListByReturnType(FunctionReturnType.TriggerEvent.ToString());
        for (int i = 0; i < list.Count; i++)
        {
            string name = list[i];
            System.Reflection.MethodInfo info = type.GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // A name that doesn't parse as a CustomFunctionType gives funcType 0 and is filed
            // under key 0.
            Enum.TryParse(name, out CustomFunctionType funcType);
            if (info != null)
            {
                // Binds to SingletonMonoBehaviour<TriggerModel>.Instance rather than this, so the
                // filters act on whichever instance the singleton holds.
                mEventFuncMap.Add((int)funcType, (Func<CustomFunction, Context, bool>)System.Delegate.CreateDelegate(typeof(Func<CustomFunction, Context, bool>), SingletonMonoBehaviour<TriggerModel>.Instance, info));
            }
        }
    }

    /// <summary>
    /// Stores obj under key, replacing any earlier value; null or empty keys are ignored, and a
    /// null obj is stored as is.
    /// </summary>
    public void CacheObj(string key, object obj)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        GlobalCacheMap[key] = obj;
    }

    /// <summary>
    /// Returns null for an empty key, an unknown key, or a key stored with null.
    /// </summary>
    public object GetCacheObj(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        GlobalCacheMap.TryGetValue(key, out var result);
        return result;
    }

    /// <summary>
    /// Removes key if present; an empty key finds nothing, since CacheObj never stores one.
    /// </summary>
    public void RemoveCacheObj(string key)
    {
        if (key != null)
        {
            GlobalCacheMap.Remove(key);
        }
    }

    /// <summary>
    /// Writes the whole per-save state under this model's name to the save at path.
    /// </summary>
    void IModel.SaveGame(string path)
    {
        Singleton<DataManager>.Instance.Save(mName, this.mUserData, DataType.User, path);
    }

    /// <summary>
    /// Stores a numeric flag for one character, creating the outer map and the character's inner
    /// map on first use. A flag set to 0 keeps its entry, but GetCharacterFlagValue can't tell it
    /// from a missing one.
    /// </summary>
    public void SetCharacterFlag(int chrID, string flag, int value)
    {
        if (string.IsNullOrEmpty(flag))
        {
            return;
        }

        if (mUserData.CharacterFlagValueMap == null)
        {
            mUserData.CharacterFlagValueMap = new Dictionary<int, Dictionary<string, int>>();
        }

        if (!mUserData.CharacterFlagValueMap.TryGetValue(chrID, out var map))
        {
            map = new Dictionary<string, int>();
            mUserData.CharacterFlagValueMap[chrID] = map;
        }

        map[flag] = value;

    }

    public void RemoveCharacterFlag(int chrID, string flag)
    {
        if (string.IsNullOrEmpty(flag))
        {
            return;
        }
        if (mUserData.CharacterFlagValueMap != null)
        {
            if (mUserData.CharacterFlagValueMap.TryGetValue(chrID, out var map))
            {
                map.Remove(flag);
                // The character's map is dropped once its last flag goes, so no empty maps are
                // saved.
                if (map.Count == 0)
                {
                    mUserData.CharacterFlagValueMap.Remove(chrID);
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when there is no map, the character or flag is missing, or flag is empty.
    /// </summary>
    public int GetCharacterFlagValue(int chrID, string flag)
    {
        if (mUserData.CharacterFlagValueMap != null && mUserData.CharacterFlagValueMap.TryGetValue(chrID, out var map))
        {
            if (string.IsNullOrEmpty(flag))
            {
                return 0;
            }
            map.TryGetValue(flag, out int value);
            return value;
        }
        return 0;
    }

    /// <summary>
    /// Same shape as the character flags, but keyed by entity ID string; both IDs must be
    /// non-empty.
    /// </summary>
    public void SetEntityCustomValue(string entityID, string flag, int value)
    {
        if (string.IsNullOrEmpty(flag) || string.IsNullOrEmpty(entityID))
        {
            return;
        }

        if (mUserData.EntityCustomValueMap == null)
        {
            mUserData.EntityCustomValueMap = new Dictionary<string, Dictionary<string, int>>();
        }

        if (!mUserData.EntityCustomValueMap.TryGetValue(entityID, out var map))
        {
            map = new Dictionary<string, int>();
            mUserData.EntityCustomValueMap[entityID] = map;
        }

        map[flag] = value;
    }

    /// <summary>
    /// Removes one value and drops the entity's map when it empties.
    /// </summary>
    public void RemoveEntityCustomValue(string entityID, string flag)
    {
        if (string.IsNullOrEmpty(entityID) || string.IsNullOrEmpty(flag))
        {
            return;
        }

        if (mUserData.EntityCustomValueMap != null)
        {
            if (mUserData.EntityCustomValueMap.TryGetValue(entityID, out var map))
            {
                map.Remove(flag);
                if (map.Count == 0)
                {
                    mUserData.EntityCustomValueMap.Remove(entityID);
                }
            }
        }
    }

    /// <summary>
    /// Returns the stored value, or 0 for empty IDs or missing entries.
    /// </summary>
    public int GetEntityCustomValue(string entityID, string flag)
    {
        if (string.IsNullOrEmpty(entityID) || string.IsNullOrEmpty(flag))
        {
            return 0;
        }

        if (mUserData.EntityCustomValueMap != null && mUserData.EntityCustomValueMap.TryGetValue(entityID, out var map))
        {
            map.TryGetValue(flag, out int value);
            return value;
        }
        return 0;
    }

    /// <summary>
    /// Removes every custom value of one entity at once; entity flags live in a separate map and
    /// need RemoveEntityFlags.
    /// </summary>
    public void RemoveEntityCustomValues(string entityID)
    {
        if (string.IsNullOrEmpty(entityID))
        {
            return;
        }

        if (mUserData.EntityCustomValueMap != null)
        {
            mUserData.EntityCustomValueMap.Remove(entityID);
        }
    }
    /// <summary>
    /// 增加实体标签
    /// </summary>
    /// <param name="entityID"></param>
    /// <param name="flag"></param>
    public void SetEntityFlag(string entityID, string flag)
    {
        // Entity flags are presence-only: a stored flag is always true, and CheckEntityFlag tests
        // the key, not the value.
        if (string.IsNullOrEmpty(flag) || string.IsNullOrEmpty(entityID))
        {
            return;
        }

        if (mUserData.EntityFlagMap == null)
        {
            mUserData.EntityFlagMap = new Dictionary<string, Dictionary<string, bool>>();
        }

        if (!mUserData.EntityFlagMap.TryGetValue(entityID, out var map))
        {
            map = new Dictionary<string, bool>();
            mUserData.EntityFlagMap[entityID] = map;

        }
        map[flag] = true;
    }
    /// <summary>
    /// 移除实体所有标签
    /// </summary>
    /// <param name="entityID"></param>
    public void RemoveEntityFlags(string entityID)
    {
        // Removes all flags of an entity; unknown IDs do nothing.
        if (string.IsNullOrEmpty(entityID))
        {
            return;
        }

        if (mUserData.EntityFlagMap != null)
        {
            mUserData.EntityFlagMap.Remove(entityID);
        }
    }
    /// <summary>
    /// 移除实体标签
    /// </summary>
    /// <param name="entityID"></param>
    /// <param name="flag"></param>
    public void RemoveEntityFlag(string entityID, string flag)
    {
        // Removes one flag, dropping the entity's map when it empties.
        if (string.IsNullOrEmpty(entityID) || string.IsNullOrEmpty(flag))
        {
            return;
        }

        if (mUserData.EntityFlagMap != null)
        {
            if (mUserData.EntityFlagMap.TryGetValue(entityID, out var map))
            {
                map.Remove(flag);
                if (map.Count == 0)
                {
                    mUserData.EntityFlagMap.Remove(entityID);
                }
            }
        }
        
    }

    /// <summary>
    /// 检测是否存在指定实体flag
    /// </summary>
    /// <param name="entityID"></param>
    /// <param name="flag"></param>
    /// <returns></returns>
    public bool CheckEntityFlag(string entityID, string flag)
    {
        // False when nothing is stored, when either ID is empty, or when the entity or flag is
        // missing.
        if (mUserData.EntityFlagMap == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(flag) || string.IsNullOrEmpty(entityID))
        {
            return false;
        }

        if (mUserData.EntityFlagMap.TryGetValue(entityID, out var map))
        {
            return map.ContainsKey(flag);
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 设置倒计时flag
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="countdown"></param>
    public void SetCountdownFlag(string flag, int countdown)
    {
        // Stores the quarter at which the flag expires, not the remaining count. Example: at
        // quarter 100 with countdown 8 the map holds 108; setting it again restarts from the
        // current quarter, and OnQuarterChanged removes it on a tick where the current quarter is
        // 108 or later.
        if (string.IsNullOrEmpty(flag))
        {
            return;
        }

        if (mUserData.CountdownFlagMap == null)
        {
            mUserData.CountdownFlagMap = new Dictionary<string, int>();
        }

        mUserData.CountdownFlagMap[flag] = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters + countdown;
    }
    /// <summary>
    /// 移除倒计时flag
    /// </summary>
    /// <param name="flag"></param>
    public void RemoveCountdownFlag(string flag)
    {
        if (string.IsNullOrEmpty(flag))
        {
            return;
        }

        // The null-conditional call lets a save without countdown flags do nothing here.
        mUserData.CountdownFlagMap?.Remove(flag);
    }
    /// <summary>
    /// 是否存在倒计时flag
    /// </summary>
    /// <param name="flag"></param>
    /// <returns></returns>
    public bool HasCountdownFlag(string flag)
    {
        // Only tests presence, so it follows the removal done in OnQuarterChanged, while
        // GetCountdownValue already reads 0 once the stored quarter is reached.
        if (string.IsNullOrEmpty(flag))
        {
            return false;
        }

        if (mUserData.CountdownFlagMap == null)
        {
            return false;
        }

        return mUserData.CountdownFlagMap.ContainsKey(flag);
    }
    /// <summary>
    /// 获取倒计时flag数值
    /// </summary>
    /// <param name="flag"></param>
    /// <returns></returns>
    public int GetCountdownValue(string flag)
    {
        if (string.IsNullOrEmpty(flag))
        {
            return 0;
        }

        if (mUserData.CountdownFlagMap == null)
        {
            return 0;
        }

        // Remaining quarters come from the stored expiry. Example: stored 108 read at quarter 103
        // gives 5; at 108 or later it gives 0, even if the entry still exists.
        if (mUserData.CountdownFlagMap.TryGetValue(flag, out var quarter) && quarter > SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters)
        {
            quarter -= SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters;
            return quarter;
        }
        return 0;
    }
    /// <summary>
    /// Quarter-tick handler, and it needs a loaded save: expires countdown flags, then runs or
    /// applies delayed triggers whose time has come, then applies queued switches.
    /// </summary>
    private void OnQuarterChanged()
    {
        if (mUserData.CountdownFlagMap != null)
        {
            // Keys are copied first because removing from the Dictionary during enumeration
            // throws.
            using (ListPool<string>.Block(out var list))
            {
                foreach (var keyPair in mUserData.CountdownFlagMap)
                {
                    list.Add(keyPair.Key);
                }
                foreach (var key in list)
                {
                    if (mUserData.CountdownFlagMap[key] <= SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters)
                    {
                        mUserData.CountdownFlagMap.Remove(key);
                    }
                }
            }
        }

        if (mUserData.DelayTriggers != null)
        {
            // Walks backwards so RemoveAt(i) doesn't shift entries not yet visited; each due entry
            // is handled once and removed in the same tick.
            for (int i = mUserData.DelayTriggers.Count - 1; i >= 0; i--)
            {
                var delayTrigger = mUserData.DelayTriggers[i];
                if (delayTrigger.QuarterTime <= SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters)
                {
                    // Type 0 runs the trigger now, checking its conditions and running its actions
                    // in a fresh pooled context marked as event-triggered. Any other type sets the
                    // trigger's switch to SetEnabled with the registration change queued.
                    if (delayTrigger.Type == 0)
                    {
                        Context context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
                        context.TriggerByEvent = true;
                        ExecuteIgnoreEvent(delayTrigger.TriggerID, false, context);
                        SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
                    }
                    else
                    {
                        SetTriggerState(delayTrigger.TriggerID, delayTrigger.SetEnabled, false);
                    }

                    mUserData.DelayTriggers.RemoveAt(i);
                }
            }

            // Applies switch changes made by the delayed entries and by the actions they ran.
            CheckTriggerSwitch();
        }
    }

    /// <summary>
    /// Schedules a trigger run or a switch change delay quarters from now. Example: delay 4 at
    /// quarter 100 gives QuarterTime 104, handled on the first tick where the current quarter is at
    /// least 104; a delay of 0 or less is handled on the next tick. IDs come from a counter kept in
    /// the save.
    /// </summary>
    public DelayTrigger AddDelayTrigger(int type, int delay, string triggerID, bool enableFlag)
    {
        if (mUserData.DelayTriggers == null)
        {
            mUserData.DelayTriggers = new List<DelayTrigger>();
        }

        DelayTrigger delayTrigger = new DelayTrigger()
        {
            Type = type,
            ID = mUserData.NextDelayTriggerID++,
            QuarterTime = delay + SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters,
            TriggerID = triggerID,
            SetEnabled = enableFlag
        };
        mUserData.DelayTriggers.Add(delayTrigger);

        return delayTrigger;
    }

    /// <summary>
    /// Cancels a scheduled run by ID. Only type 0 entries match, so scheduled switch changes aren't
    /// cancelled here; an id of 0 or below is ignored, and only the first match is removed.
    /// </summary>
    public void RemoveDelayTrigger(int id)
    {
        if (id <= 0)
        {
            return;
        }

        if (mUserData.DelayTriggers != null)
        {
            for (int i = 0; i < mUserData.DelayTriggers.Count; i++)
            {
                var trigger = mUserData.DelayTriggers[i];
                if (trigger.Type == 0 && trigger.ID == id)
                {
                    mUserData.DelayTriggers.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Null for an empty or unknown ID.
    /// </summary>
    public Trigger GetTrigger(string triggerID)
    {
        if (!string.IsNullOrEmpty(triggerID))
        {
            mTriggerMap.TryGetValue(triggerID, out Trigger info);
            return info;
        }
        return null;
    }
    
    /// <summary>
    /// Creates an enabled trigger owned by modID, with empty event, condition and action lists and
    /// an empty text map, and adds it to the map without saving it. Returns null if the ID is
    /// already taken.
    /// </summary>
    public Trigger CreateTrigger(string triggerID, ulong modID)
    {
        int uniqueID = 0;
        if (mTriggerMap.ContainsKey(triggerID))
        {
            return null;
        }
        while (mTriggerMap.ContainsKey(triggerID))
        {
            uniqueID++;
            triggerID = "New" + uniqueID;
        }
        string name = "未命名触发器" + uniqueID.ToString();
        Trigger newTrigger = new Trigger()
        {
            ID = triggerID,
            Enable = true,
            ModID = modID,
            mEvents = new List<CustomFunction>(),
            mConditions = new List<CustomFunction>(),
            mActions = new List<CustomFunction>(),
            TriggerName = name,
            Comment = string.Empty
        };

        // The text record carries the trigger's ID; CopyTrigger and SetTriggerID re-key it
        // whenever the trigger's ID changes.
        LanguageData data = new LanguageData()
        {
            ID = triggerID,
            Type = LanguageDataType.Trigger,
            Map = new Dictionary<string, string>()
        };

        newTrigger.SetLanguageData(data);

        mTriggerMap[triggerID] = newTrigger;
        return newTrigger;
    }

    /// <summary>
    /// Clones triggerID into targetID for modID and saves the copy at once. Returns null when
    /// targetID is taken; triggerID must exist, since the indexer throws otherwise.
    /// </summary>
    public Trigger CopyTrigger(string triggerID, string targetID, ulong modID, bool copyText)
    {
        if (!mTriggerMap.ContainsKey(targetID))
        {
            var srcTrigger = mTriggerMap[triggerID];
            Trigger targetTrigger = Extension.CloneObject(srcTrigger, copyText);
            int uniqueID = 0;
            string smartTargetID = targetID;

            while (mTriggerMap.ContainsKey(smartTargetID))
            {
                uniqueID++;
                smartTargetID = "New" + uniqueID;
            }

            targetTrigger.ID = smartTargetID;
            targetTrigger.ModID = modID;

            // The clone's language data is re-keyed so its saved text goes under the new ID.
            LanguageData data = targetTrigger.GetLanguageData();
            data.ID = smartTargetID;

            mTriggerMap[smartTargetID] = targetTrigger;
            SaveTrigger(targetTrigger);
            return targetTrigger;
        }

        return null;
    }

    /// <summary>
    /// Loads one trigger from TriggerPath + ID + "/" + ID, from base-game storage when modInfo is
    /// null or else from the mod's local or workshop storage. The file is accepted only if its
    /// ModID equals the source's ID, 0 for the base game; otherwise, or when nothing loads, it
    /// returns false and the map is unchanged.
    /// </summary>
    public bool LoadTriggerByID(string ID, Custom.Distribution.ModInfo modInfo = null)
    {
        DataType type;
        ulong modID = 0;
        string path = this.TriggerPath + ID + "/" + ID;
        if (modInfo == null)
        {
            type = DataType.Game;
        }
        else
        {
            type = modInfo.IsLocal ? DataType.Local : DataType.Workshop;
            modID = modInfo.Id;
        }

        Trigger info = Singleton<DataManager>.Instance.Load<Trigger>(path, type, null, modID);
        if (info != null && info.ModID == modID)
        {
            var langData = Singleton<LocalizationManager>.Instance.LoadLanguageData(LanguageDataType.Trigger, ID, type, modID);
            info.SetLanguageData(langData);

            // An accepted trigger replaces any loaded trigger with the same ID, so a mod's trigger
            // can take the place of a base-game one.
            this.mTriggerMap[ID] = info;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the live map itself; enumerating it while triggers are added or removed throws.
    /// </summary>
    public Dictionary<string, Trigger> GetAllTriggers()
    {
        return this.mTriggerMap;
    }

    /// <summary>
    /// Null for an unknown ID.
    /// </summary>
    public DynamicTrigger GetDynamicTrigger(int ID)
    {
        mUserData.DynamicTriggerMap.TryGetValue(ID, out var info);
        return info;
    }
    /// <summary>
    /// The saved switch changes at once. With immediate true the trigger is registered or
    /// unregistered now, and an unknown ID still gets a saved switch but nothing to register. With
    /// immediate false the change is queued only when it differs from the old saved value, and
    /// CheckTriggerSwitch applies it later, as TriggerEvent does after all actions have run.
    /// </summary>
    public void SetTriggerState(string key, bool enable, bool immediate)
    {
        this.mUserData.TriggerSwitchMap.TryGetValue(key, out var old);
        mUserData.TriggerSwitchMap[key] = enable;

        if (!immediate)
        {
            if (old != enable)
            {
                SwitchedTriggerMap[key] = enable;
            }
        }
        else
        {
            var trigger = GetTrigger(key);
            if (trigger == null)
            {
                return;
            }
            if (enable)
            {
                this.RegisterEvent(trigger);
            }
            else
            {
                this.UnRegisterEvent(trigger);
            }
        }
    }

    /// <summary>
    /// A trigger with no saved switch counts as disabled.
    /// </summary>
    public bool IsTriggerEnabled(string key)
    {
        mUserData.TriggerSwitchMap.TryGetValue(key, out var enable);
        return enable;
    }

    /// <summary>
    /// flag picks the slot as (int)flag - 1, so flag values 1 to 4 are valid; the out map is the
    /// stored per-target dictionary.
    /// </summary>
    public bool TryGetVariableMap(VariableFlag flag, int targetID, out Dictionary<string, TriggerVariableData> map)
    {
        var mapDict = mUserData.InnerVariableMaps[(int)flag - 1];
        return mapDict.TryGetValue(targetID, out map);
    }

    /// <summary>
    /// Replaces the whole variable dictionary of one target; a null map is ignored.
    /// </summary>
    public void SetVariableMap(VariableFlag flag, int targetID, Dictionary<string, TriggerVariableData> map)
    {
        if (map == null)
        {
            return;
        }

        var mapDict = mUserData.InnerVariableMaps[(int)flag - 1];
        mapDict[targetID] = map;
    }

    /// <summary>
    /// Reads or creates a global variable record, so asking for an unknown ID adds an empty record
    /// to the save. Null for an empty ID or when no save is loaded.
    /// </summary>
    public TriggerVariableData GetVariable(string variableID)
    {
        if (string.IsNullOrEmpty(variableID))
        {
            return null;
        }
        if (mUserData == null)
        {
            return null;
        }

        if (!mUserData.TriggerVariableMap.TryGetValue(variableID, out var data))
        {
            data = new TriggerVariableData()
            {
                ID = variableID
            };

            this.mUserData.TriggerVariableMap[variableID] = data;
        }

        return data;
    }

    /// <summary>
    /// Writes returnData into the global variable id. The variable must be defined in
    /// VariableInfoMap, else nothing happens; its type's entry in
    /// mGameData.TriggerVariableTypeInfoMap picks which field is copied, and a type missing there
    /// throws.
    /// </summary>
    public void SetVariableValue(string id, FunctionReturnData returnData)
    {
        var info = GetVariableInfo(id);
        if (info == null)
        {
            return;
        }

        var variable = GetVariable(id);
        if (variable == null)
        {
            return;
        }

        switch ((TriggerVariableValueType)mGameData.TriggerVariableTypeInfoMap[info.Type].VariableValueType)
        {
            case TriggerVariableValueType.Int:
                variable.IntValue = returnData.IntValue;
                break;
            case TriggerVariableValueType.Float:
                variable.FloatValue = returnData.FloatValue;
                break;
            case TriggerVariableValueType.Bool:
                variable.BoolValue = returnData.BoolValue;
                break;
            case TriggerVariableValueType.String:
                variable.StringValue = returnData.ObjectValue as string;
                break;
            // List values are copied into the variable's own list, so later changes to the source
            // list don't reach the variable; a missing or differently typed ObjectValue leaves the
            // list empty.
            case TriggerVariableValueType.IntList:
                if (variable.IntList == null)
                {
                    variable.IntList = new List<int>();
                }
                else
                {
                    variable.IntList.Clear();
                }
                var tmpIntList = returnData.ObjectValue as List<int>;
                if (tmpIntList != null)
                {
                    variable.IntList.AddRange(tmpIntList);
                }
                break;
            case TriggerVariableValueType.FloatList:
                if (variable.FloatList == null)
                {
                    variable.FloatList = new List<float>();
                }
                else
                {
                    variable.FloatList.Clear();
                }
                var tmpFloatList = returnData.ObjectValue as List<float>;
                if (tmpFloatList != null)
                {
                    variable.FloatList.AddRange(tmpFloatList);
                }
                break;
            case TriggerVariableValueType.StringList:
                if (variable.StringList == null)
                {
                    variable.StringList = new List<string>();
                }
                else
                {
                    variable.StringList.Clear();
                }

                var tmpStringList = returnData.ObjectValue as List<string>;
                if (tmpStringList != null)
                {
                    variable.StringList.AddRange(tmpStringList);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Like the global GetVariable, but inside the slot for flag and the dictionary for targetID,
    /// creating both the target's dictionary and the record when missing.
    /// </summary>
    public TriggerVariableData GetVariable(VariableFlag flag, int targetID, string variableID)
    {
        if (string.IsNullOrEmpty(variableID))
        {
            return null;
        }

        var map = mUserData.InnerVariableMaps[(int)flag - 1];
        if (!map.TryGetValue(targetID, out var data))
        {
            data = new Dictionary<string, TriggerVariableData>();
            map[targetID] = data;
        }

        
        if (!data.TryGetValue(variableID, out var value))
        {
            value = new TriggerVariableData()
            {
                ID = variableID
            };

            data[variableID] = value;
        }

        return value;
    }

    /// <summary>
    /// Same write as SetVariableValue(string, FunctionReturnData), aimed at one target's variable
    /// in the flag's slot.
    /// </summary>
    public void SetVariableValue(VariableFlag flag, int targetID, string id, FunctionReturnData returnData)
    {
        var info = GetVariableInfo(id);
        if (info == null)
        {
            return;
        }

        var variable = GetVariable(flag, targetID, id);
        if (variable == null)
        {
            return;
        }

        switch ((TriggerVariableValueType)mGameData.TriggerVariableTypeInfoMap[info.Type].VariableValueType)
        {
            case TriggerVariableValueType.Int:
                variable.IntValue = returnData.IntValue;
                break;
            case TriggerVariableValueType.Float:
                variable.FloatValue = returnData.FloatValue;
                break;
            case TriggerVariableValueType.Bool:
                variable.BoolValue = returnData.BoolValue;
                break;
            case TriggerVariableValueType.String:
                variable.StringValue = returnData.ObjectValue as string;
                break;
            case TriggerVariableValueType.IntList:
                if (variable.IntList == null)
                {
                    variable.IntList = new List<int>();
                }
                else
                {
                    variable.IntList.Clear();
                }
                var tmpIntList = returnData.ObjectValue as List<int>;
                if (tmpIntList != null)
                {
                    variable.IntList.AddRange(tmpIntList);
                }
                break;
            case TriggerVariableValueType.FloatList:
                if (variable.FloatList == null)
                {
                    variable.FloatList = new List<float>();
                }
                else
                {
                    variable.FloatList.Clear();
                }
                var tmpFloatList = returnData.ObjectValue as List<float>;
                if (tmpFloatList != null)
                {
                    variable.FloatList.AddRange(tmpFloatList);
                }
                break;
            case TriggerVariableValueType.StringList:
                if (variable.StringList == null)
                {
                    variable.StringList = new List<string>();
                }
                else
                {
                    variable.StringList.Clear();
                }

                var tmpStringList = returnData.ObjectValue as List<string>;
                if (tmpStringList != null)
                {
                    variable.StringList.AddRange(tmpStringList);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the global variable into the field of returnData its type selects; an undefined
    /// variable leaves returnData untouched.
    /// </summary>
    public void GetVariableValue(string id, FunctionReturnData returnData)
    {
        var info = GetVariableInfo(id);
        if (info == null)
        {
            return;
        }

        var variable = GetVariable(id);
        if (variable == null)
        {
            return;
        }

        switch ((TriggerVariableValueType)mGameData.TriggerVariableTypeInfoMap[info.Type].VariableValueType)
        {
            case TriggerVariableValueType.Int:
                returnData.IntValue = variable.IntValue;
                break;
            case TriggerVariableValueType.Float:
                returnData.FloatValue = variable.FloatValue;
                break;
            case TriggerVariableValueType.Bool:
                returnData.BoolValue = variable.BoolValue;
                break;
            case TriggerVariableValueType.String:
                returnData.ObjectValue = variable.StringValue;
                break;
            // List types hand back the variable's own list, created empty if needed, rather than a
            // copy, so changing returnData.ObjectValue afterwards changes the stored variable.
            case TriggerVariableValueType.IntList:
                if (variable.IntList == null)
                {
                    variable.IntList = new List<int>();
                }
                returnData.ObjectValue = variable.IntList;
                break;
            case TriggerVariableValueType.FloatList:
                if (variable.FloatList == null)
                {
                    variable.FloatList = new List<float>();
                }
                returnData.ObjectValue = variable.FloatList;
                break;
            case TriggerVariableValueType.StringList:
                if (variable.StringList == null)
                {
                    variable.StringList = new List<string>();
                }
                returnData.ObjectValue = variable.StringList;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Per-target read, under the same rules as the global GetVariableValue.
    /// </summary>
    public void GetVariableValue(VariableFlag flag, int targetID, string id, FunctionReturnData returnData)
    {
        var info = GetVariableInfo(id);
        if (info == null)
        {
            return;
        }

        var variable = GetVariable(flag, targetID, id);
        if (variable == null)
        {
            return;
        }

        switch ((TriggerVariableValueType)mGameData.TriggerVariableTypeInfoMap[info.Type].VariableValueType)
        {
            case TriggerVariableValueType.Int:
                returnData.IntValue = variable.IntValue;
                break;
            case TriggerVariableValueType.Float:
                returnData.FloatValue = variable.FloatValue;
                break;
            case TriggerVariableValueType.Bool:
                returnData.BoolValue = variable.BoolValue;
                break;
            case TriggerVariableValueType.String:
                returnData.ObjectValue = variable.StringValue;
                break;
            case TriggerVariableValueType.IntList:
                if (variable.IntList == null)
                {
                    variable.IntList = new List<int>();
                }
                returnData.ObjectValue = variable.IntList;
                break;
            case TriggerVariableValueType.FloatList:
                if (variable.FloatList == null)
                {
                    variable.FloatList = new List<float>();
                }
                returnData.ObjectValue = variable.FloatList;
                break;
            case TriggerVariableValueType.StringList:
                if (variable.StringList == null)
                {
                    variable.StringList = new List<string>();
                }
                returnData.ObjectValue = variable.StringList;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Empty string for an empty or unknown ID.
    /// </summary>
    public string GetVariableName(string variableID)
    {
        if (string.IsNullOrEmpty(variableID))
        {
            return string.Empty;
        }
        if (this.VariableInfoMap.TryGetValue(variableID, out var data))
        {
            return data.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Null for an empty or unknown ID; the getters and setters above stop when this is null.
    /// </summary>
    public TriggerVariableInfo GetVariableInfo(string variableID)
    {
        if (string.IsNullOrEmpty(variableID))
        {
            return null;
        }

        this.VariableInfoMap.TryGetValue(variableID, out var info);
        return info;
    }

    /// <summary>
    /// Registers each of the trigger's events under its key. A preset EventKey is used as is;
    /// otherwise the key is built from the event's arguments in a fresh pooled context. Each key
    /// maps the trigger ID to the event's index, so when two events share a key the later index
    /// wins. Events whose key comes out empty are skipped.
    /// </summary>
    public void RegisterEvent(Trigger trigger)
    {
        if (trigger.mEvents == null)
        {
            return;
        }
        var baseContext = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
        for (int i = 0; i < trigger.mEvents.Count; i++)
        {
            var triggerEvent = trigger.mEvents[i];
            string key = triggerEvent.EventKey;
            if (string.IsNullOrEmpty(key))
            {
                key = GenerateRegisterEventKey(trigger.ModID, triggerEvent, baseContext);
            }
            if (!string.IsNullOrEmpty(key))
            {
                if (!mRegisteredTriggerMap.TryGetValue(key, out var triggerMap))
                {
                    triggerMap = new Dictionary<string, int>();
                    mRegisteredTriggerMap[key] = triggerMap;
                }

                triggerMap[trigger.ID] = i;
            }
        }
        SingletonMonoBehaviour<ContextModel>.Instance.Recycle(baseContext);
    }

    /// <summary>
    /// Keys are rebuilt the way RegisterEvent builds them, and the trigger ID is removed under
    /// each; an empty key finds no entry because RegisterEvent never stores one.
    /// </summary>
    public void UnRegisterEvent(Trigger trigger)
    {
        if (trigger.mEvents == null)
        {
            return;
        }
        var baseContext = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
        foreach (var triggerEvent in trigger.mEvents)
        {
            string key = triggerEvent.EventKey;
            if (string.IsNullOrEmpty(key))
            {
                key = GenerateRegisterEventKey(trigger.ModID, triggerEvent, baseContext);
            }

            if (mRegisteredTriggerMap.TryGetValue(key, out var triggerMap))
            {
                triggerMap.Remove(trigger.ID);
            }
        }
        SingletonMonoBehaviour<ContextModel>.Instance.Recycle(baseContext);
    }
    /// <summary>
    /// 生成事件key，用于约束事件发生的条件，关系到触发器的触发机会
    /// </summary>
    /// <param name="modID"></param>
    /// <param name="triggerEvent"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    public string GenerateRegisterEventKey(ulong modID, CustomFunction triggerEvent, Context context)
    {
        // The key starts with [FuncType] and gains one bracket per distinguishing argument, read
        // from the event's arguments in context, each return data recycled right after reading. It
        // has to equal the string GenerateTriggerEventKey builds from the firing context, or the
        // trigger never fires. Example: a PlayerEvent whose first argument evaluates to a
        // PlayerEvent member gives [PlayerEvent][member name].
        var sb = Util.GetStringBuilder();
        // A FuncType that doesn't parse as a CustomFunctionType appends nothing, so the key is
        // empty and RegisterEvent skips the event; a type with no case below gets only [FuncType]
        // and is told apart by its filter function alone.
        if (Enum.TryParse(triggerEvent.FuncType, out CustomFunctionType eventType))
        {
            sb.AppendFormat("[{0}]", triggerEvent.FuncType);
            switch (eventType)
            {
                case CustomFunctionType.PlayerEvent:
                    var playerParam = triggerEvent.GetArg(0).GetValue(context);
                    int playerEventType = playerParam.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(playerParam);
                    PlayerEvent playerEvent = (PlayerEvent)playerEventType;
                    sb.AppendFormat("[{0}]", playerEvent.FastToString((int)playerEvent));
                    break;
                case CustomFunctionType.BattleEvent:
                    // Battle IDs are scoped by mod: modID 5 and battle b1 give
                    // [BattleEvent][5_b1][result]. GenerateTriggerEventKey writes the context's
                    // BattleID as is, so the two match only when that ID reads 5_b1; the same
                    // holds for the other cases below that write modID_id.
                    var param = triggerEvent.GetArg(0).GetValue(context);
                    string id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    param = triggerEvent.GetArg(1).GetValue(context);

                    BattleResult result = (BattleResult)param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);

                    sb.AppendFormat("[{0}_{1}]", modID.ToString(), id);
                    sb.AppendFormat("[{0}]", result.FastToString((int)result));
                    break;
                case CustomFunctionType.BattleStartEventWithID:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}_{1}]", modID.ToString(), id);
                    break;
                case CustomFunctionType.BattleEventWithoutID:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    result = (BattleResult)param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", result.FastToString((int)result));
                    break;
                case CustomFunctionType.QueueMessageEnd:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}_{1}]", modID.ToString(), id);
                    break;
                case CustomFunctionType.AnyEntityEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    int anyEntityEventType = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    EntityEvent anyEntityEvent = (EntityEvent)anyEntityEventType;
                    sb.AppendFormat("[{0}]", anyEntityEvent.FastToString((int)anyEntityEvent));
                    break;
                case CustomFunctionType.MapActionEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    int mapActionType = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    MapActionType mapAction = (MapActionType)mapActionType;
                    sb.AppendFormat("[{0}]", mapAction.FastToString((int)mapAction));
                    break;
                case CustomFunctionType.MapActionWithPositionEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    string posIDStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    // The position argument is a location/region path; each part gets its own
                    // bracket, and the action type follows only when the path is non-empty. L/R
                    // with action A gives [MapActionWithPositionEvent][L][R][A], the same as the
                    // firing key for location L, region R and action A.
                    if (!string.IsNullOrEmpty(posIDStr))
                    {
                        string[] split = posIDStr.Split('/');
                        for (int i = 0; i < split.Length; i++)
                        {
                            sb.AppendFormat("[{0}]", split[i]);
                        }
                        param = triggerEvent.GetArg(1).GetValue(context);
                        int positionMapActionType = param.IntValue;
                        SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                        MapActionType positionMapAction = (MapActionType)positionMapActionType;
                        sb.AppendFormat("[{0}]", positionMapAction.FastToString((int)positionMapAction));
                    }

                    break;
                case CustomFunctionType.SpecificEntityClicked:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    string tmpStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    // A null entity ID becomes [], which is also what the firing key holds for an
                    // entity whose ID is null.
                    if (tmpStr == null)
                    {
                        tmpStr = string.Empty;
                    }
                    sb.AppendFormat("[{0}]", tmpStr);
                    break;
                case CustomFunctionType.SpecificEntityEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    tmpStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    param = triggerEvent.GetArg(1).GetValue(context);
                    var specificEntityEventType = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);

                    if (tmpStr == null)
                    {
                        tmpStr = string.Empty;
                    }
                    sb.AppendFormat("[{0}]", tmpStr);

                    EntityEvent specificEntityEvent = (EntityEvent)specificEntityEventType;
                    sb.AppendFormat("[{0}]", specificEntityEvent.FastToString((int)specificEntityEvent));
                    break;
                case CustomFunctionType.EquipmentEvent_0:
                case CustomFunctionType.EquipmentEvent_1:
                case CustomFunctionType.ItemReadEvent:
                case CustomFunctionType.ItemUsedEvent:
                case CustomFunctionType.ItemWashEvent:
                    // Item events key on the item's info ID; the firing side looks the manipulated
                    // item up and writes its InfoID.
                    param = triggerEvent.GetArg(0).GetValue(context);
                    tmpStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    if (tmpStr == null)
                    {
                        tmpStr = string.Empty;
                    }
                    sb.AppendFormat("[{0}]", tmpStr);
                    break;
                case CustomFunctionType.SpecificBuildingStart:
                    var buildingStartParam = triggerEvent.GetArg(0).GetValue(context);
                    sb.AppendFormat("[{0}]", buildingStartParam.IntValue.ToString());
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(buildingStartParam);
                    break;
                case CustomFunctionType.SpecificBuildingDone:
                    var buildingDoneParam = triggerEvent.GetArg(0).GetValue(context);
                    sb.AppendFormat("[{0}]", buildingDoneParam.IntValue.ToString());
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(buildingDoneParam);
                    break;
                case CustomFunctionType.PlayerMoveEvent:
                case CustomFunctionType.PlayerLeaveEvent:
                    // Move and leave events split a location/region path into separate brackets,
                    // and an empty path leaves only [FuncType]. The firing side writes the current
                    // location and region for moves and the previous ones for leaves.
                    param = triggerEvent.GetArg(0).GetValue(context);
                    string idStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    if (!string.IsNullOrEmpty(idStr))
                    {
                        string[] split = idStr.Split('/');
                        for (int i = 0; i < split.Length; i++)
                        {
                            sb.AppendFormat("[{0}]", split[i]);
                        }
                    }
                    break;
                case CustomFunctionType.EnterMapnEvent:
                case CustomFunctionType.LeaveMapnEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    var locationIDStr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", locationIDStr);
                    break;
                case CustomFunctionType.BattleGridCellClickedEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    var cellID = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", cellID);
                    break;
                case CustomFunctionType.DialogClickEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    var dialogID =  param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}_{1}]", modID.ToString(), dialogID);
                    break;
                case CustomFunctionType.InputCancelEvent:
                case CustomFunctionType.InputConfirmEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}_{1}]", modID.ToString(), id);
                    break;
                case CustomFunctionType.QuestEvent:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    param = triggerEvent.GetArg(1).GetValue(context);
                    var stageID = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", id);
                    sb.AppendFormat("[{0}]", stageID.ToString());
                    break;
                case CustomFunctionType.GenericEntitySpecificMovesCasted:
                case CustomFunctionType.GenericEntitySpecificMovesDamage:
                case CustomFunctionType.GenericEntitySpecificMovesKill:
                case CustomFunctionType.GenericEntitySpecificMovesPerformed:
                case CustomFunctionType.GenericEntitySpecificMovesStart:
                case CustomFunctionType.GenericEnttiySpecificMovesCommand:
                    // Martial and move IDs come as one path: m1/v2 gives [m1][v2], matching the
                    // firing entity's current martial and move IDs.
                    param = triggerEvent.GetArg(0).GetValue(context);
                    string idstr = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    if (!string.IsNullOrEmpty(idstr))
                    {
                        string[] split = idstr.Split('/');
                        for (int i = 0; i < split.Length; i++)
                        {
                            sb.AppendFormat("[{0}]", split[i]);
                        }
                    }
                    break;
                case CustomFunctionType.GenericEntitySpecificMartialStart:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    var martialID = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", martialID);
                    break;
                case CustomFunctionType.MartialBattleStart:
                case CustomFunctionType.MartialBeforeDeath:
                case CustomFunctionType.MartialDeath:
                case CustomFunctionType.MartialTurnEnd:
                case CustomFunctionType.MartialTurnStart:
                    // Martial type first, then skill ID; the firing side finds the skill on the
                    // entity's character by that same type.
                    param = triggerEvent.GetArg(0).GetValue(context);
                    var martialType = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    param = triggerEvent.GetArg(1).GetValue(context);
                    var skillID = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", martialType.ToString());
                    sb.AppendFormat("[{0}]", skillID);
                    break;
                case CustomFunctionType.SecondMartialBeforeDeath:
                case CustomFunctionType.SecondMartialDeath:
                case CustomFunctionType.SecondMartialBattleStart:
                case CustomFunctionType.SecondMartialTurnEnd:
                case CustomFunctionType.SecondMartialTurnStart:

                    param = triggerEvent.GetArg(0).GetValue(context);
                    martialType = param.IntValue;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", martialType);

                    param = triggerEvent.GetArg(1).GetValue(context);
                    skillID = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", skillID);

                    break;
                case CustomFunctionType.ItemBattleBegin:
                case CustomFunctionType.ItemBattleEnd:
                case CustomFunctionType.ItemTurnBegin:
                case CustomFunctionType.ItemTurnEnd:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", id);
                    break;
                case CustomFunctionType.ModifierAdded:
                case CustomFunctionType.ModifierBattleOver:
                case CustomFunctionType.ModifierBattleStart:
                case CustomFunctionType.ModifierCostMP:
                case CustomFunctionType.ModifierBeforeDeath:
                case CustomFunctionType.ModifierDeath:
                case CustomFunctionType.ModifierOver:
                case CustomFunctionType.ModifierRecoverHP:
                case CustomFunctionType.ModifierRecoverMP:
                case CustomFunctionType.ModifierRefresh:
                case CustomFunctionType.ModifierTurnEnd:
                case CustomFunctionType.ModifierTurnStart:
                case CustomFunctionType.ModifierRemoved:
                    param = triggerEvent.GetArg(0).GetValue(context);
                    id = param.ObjectValue as string;
                    SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
                    sb.AppendFormat("[{0}]", id);
                    break;

            }
        }
        string eventKey = string.Empty;
        if (sb.Length > 0)
        {
            eventKey = sb.ToString();
        }
        Util.RecycleStringBuiler(sb);
        return eventKey;
    }

    /// <summary>
    /// Registers under the keys stored on the dynamic trigger, one per event by index, so
    /// mRegistedEventKey must be at least as long as mEvents.
    /// </summary>
    public void RegisterDynamicTrigger(DynamicTrigger dynamicTrigger)
    {
        for (int i = 0; i < dynamicTrigger.mEvents.Count; i++)
        {
            string key = dynamicTrigger.mRegistedEventKey[i];

            if (!mRegistedDynamicMap.TryGetValue(key, out var map))
            {
                map = new Dictionary<int, int>();
                this.mRegistedDynamicMap[key] = map;
            }
            map[dynamicTrigger.ID] = i;
        }
    }

    /// <summary>
    /// Creates a saved dynamic copy of triggerID. Each event's key is built once here from context,
    /// so argument values are fixed at creation; the keys use the source trigger's ModID, while the
    /// copy records modID. The copy is stored in the save, which lets AfterLoadUserData register it
    /// again.
    /// </summary>
    public DynamicTrigger AddDynamicTrigger(ulong modID, string triggerID, Context context, List<CustomFunction> events = null)
    {
        // The counter lives in the save, so numbering continues where the save left off.
        int id = mUserData.NextDynamicTriggerID++;
        DynamicTrigger dynamicTrigger = new DynamicTrigger()
        {
            ModID = modID,
            ID = id,
            mEvents = new List<CustomFunction>(),
            TriggerID = triggerID,
            mRegistedEventKey = new List<string>()
        };

        var trigger = this.GetTrigger(dynamicTrigger.TriggerID);

        if (events != null)
        {
            dynamicTrigger.mEvents.AddRange(events);
        }
        // The trigger's own events are appended after any extra events, so extra events take the
        // lower indices. triggerID must name a loaded trigger.
        // They are copies, so the values cached on them below stay with this instance.
        foreach (var triggerEvent in trigger.mEvents)
        {
            dynamicTrigger.mEvents.Add(triggerEvent.CloneObject());
        }

        for (int i = 0; i < dynamicTrigger.mEvents.Count; i++)
        {
            CustomFunction triggerEvent = dynamicTrigger.mEvents[i];

            // ElapsedTimeEvent's second argument is evaluated once, here, with the creating
            // context, and the quarter that many quarters from now is cached under key 1.
            // ElapsedTimeEvent later compares the current quarter against this stored number
            // instead of re-evaluating the argument.
            if (triggerEvent.FuncType == "ElapsedTimeEvent")
            {
                triggerEvent.IntCacheValues = new Dictionary<int, int>();
                int allQuatter = triggerEvent.GetArg(1).GetValue(context).IntValue;
                triggerEvent.IntCacheValues[1] = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters + allQuatter;
            }
            var key = GenerateRegisterEventKey(trigger.ModID, triggerEvent, context);
            dynamicTrigger.mRegistedEventKey.Add(key);
        }

        mUserData.DynamicTriggerMap[id] = dynamicTrigger;
        RegisterDynamicTrigger(dynamicTrigger);
        return dynamicTrigger;
    }

    /// <summary>
    /// Unregisters the copy under each stored key, then deletes it from the save; an unknown ID
    /// does nothing.
    /// </summary>
    public void RemoveDynamicTrigger(int dynamicTriggerID)
    {
        if (mUserData.DynamicTriggerMap.TryGetValue(dynamicTriggerID, out var trigger))
        {
            for (int i = 0; i < trigger.mRegistedEventKey.Count; i++)
            {
                string subKey = trigger.mRegistedEventKey[i];
                if (mRegistedDynamicMap.TryGetValue(subKey, out var map))
                {
                    map.Remove(dynamicTriggerID);
                }
            }
            mUserData.DynamicTriggerMap.Remove(dynamicTriggerID);
        }
    }

    /// <summary>
    /// Builds the key of a firing event from the context that describes it, in the same [type][...]
    /// shape GenerateRegisterEventKey builds from a trigger's arguments; TriggerEvent looks this
    /// key up in both registration maps.
    /// </summary>
    public string GenerateTriggerEventKey(CustomFunctionType eventType, Context context)
    {
        var sb = Util.GetStringBuilder();
        sb.AppendFormat("[{0}]", eventType.FastToString((int)eventType));
        switch (eventType)
        {
            case CustomFunctionType.PlayerEvent:
                context.TryGetIntArg(ContextArgType.TriggerPlayerEvent, out int playerEventType);
                PlayerEvent playerEvent = (PlayerEvent)playerEventType;
                sb.AppendFormat("[{0}]", playerEvent.FastToString((int)playerEvent));
                break;
            case CustomFunctionType.BattleEvent:
                var id = context.GetObjectArg<string>(ContextArgType.BattleID);
                sb.AppendFormat("[{0}]", id);

                context.TryGetIntArg(ContextArgType.BattleResult, out int resultValue);
                BattleResult battleResult = (BattleResult)resultValue;
                sb.AppendFormat("[{0}]", battleResult.FastToString((int)battleResult));
                break;
            case CustomFunctionType.BattleStartEventWithID:
                id = context.GetObjectArg<string>(ContextArgType.BattleID);
                sb.AppendFormat("[{0}]", id);
                break;
            case CustomFunctionType.BattleEventWithoutID:
                context.TryGetIntArg(ContextArgType.BattleResult, out resultValue);
                battleResult = (BattleResult)resultValue;
                sb.AppendFormat("[{0}]", battleResult.FastToString((int)battleResult));
                break;
            case CustomFunctionType.QueueMessageEnd:
                var msgID = context.GetObjectArg<string>(ContextArgType.QueueMsgID);
                sb.AppendFormat("[{0}]", msgID);
                break;
            case CustomFunctionType.AnyEntityEvent:
                context.TryGetIntArg(ContextArgType.TriggerMapEntityEvent, out int anyEntityEventType);
                EntityEvent anyEntityEvent = (EntityEvent)anyEntityEventType;
                sb.AppendFormat("[{0}]", anyEntityEvent.FastToString((int)anyEntityEvent));
                break;
            case CustomFunctionType.MapActionEvent:
                context.TryGetIntArg(ContextArgType.TriggerMapAction, out int mapActionType);
                MapActionType mapAction = (MapActionType)mapActionType;
                sb.AppendFormat("[{0}]", mapAction.FastToString((int)mapAction));
                break;
            case CustomFunctionType.MapActionWithPositionEvent:
                // Location, then region, then action type, matching the bracket order the register
                // side gets by splitting a location/region path.
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LocationID));
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.RegionID));

                context.TryGetIntArg(ContextArgType.TriggerMapAction, out int positionMapActionType);
                MapActionType positionMapAction = (MapActionType)positionMapActionType;
                sb.AppendFormat("[{0}]", positionMapAction.FastToString((int)positionMapAction));
                break;
            case CustomFunctionType.SpecificEntityClicked:
                sb.AppendFormat("[{0}]", context.GetObjectArg<MapEntityData>(ContextArgType.TriggerMapEntity).ID);
                break;
            case CustomFunctionType.SpecificEntityEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<MapEntityData>(ContextArgType.TriggerMapEntity).ID);
                context.TryGetIntArg(ContextArgType.TriggerMapEntityEvent, out int specificEntityEventType);
                EntityEvent specificEntityEvent = (EntityEvent)specificEntityEventType;
                sb.AppendFormat("[{0}]", specificEntityEvent.FastToString((int)specificEntityEvent));
                break;
            case CustomFunctionType.EquipmentEvent_0:
            case CustomFunctionType.EquipmentEvent_1:
            case CustomFunctionType.ItemReadEvent:
            case CustomFunctionType.ItemUsedEvent:
            case CustomFunctionType.ItemWashEvent:
                // An unknown item gives [], since itemData?.InfoID is null.
                context.TryGetIntArg(ContextArgType.ManipulatedItem, out int itemID);
                var itemData = SingletonMonoBehaviour<ItemModel>.Instance.GetItemDataByID(itemID);
                sb.AppendFormat("[{0}]", itemData?.InfoID);
                break;
            case CustomFunctionType.SpecificBuildingStart:
                sb.AppendFormat("[{0}]", context.GetObjectArg<BuildingData>(ContextArgType.TriggerBuilding).InfoID);
                break;
            case CustomFunctionType.SpecificBuildingDone:
                sb.AppendFormat("[{0}]", context.GetObjectArg<BuildingData>(ContextArgType.TriggerBuilding).InfoID);
                break;

            case CustomFunctionType.PlayerMoveEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LocationID));
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.RegionID));
                break;
            case CustomFunctionType.PlayerLeaveEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LastLocationID));
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LastRegionID));
                break;
            case CustomFunctionType.LeaveMapnEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LastLocationID));
                break;
            case CustomFunctionType.EnterMapnEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.LocationID));
                break;
            case CustomFunctionType.BattleGridCellClickedEvent:
                // Without a clicked cell the key uses cell 1024, so it matches only keys
                // registered for cell 1024.
                if (!context.TryGetIntArg(ContextArgType.ClickedCellID, out int cellID))
                {
                    cellID = 1024;
                }
                sb.AppendFormat("[{0}]", cellID);
                break;
            case CustomFunctionType.DialogClickEvent:
                var dialogID = context.GetObjectArg<string>(ContextArgType.ClickedDialogID);
                sb.AppendFormat("[{0}]", dialogID);
                break;
            case CustomFunctionType.InputCancelEvent:
            case CustomFunctionType.InputConfirmEvent:
                id = context.GetObjectArg<string>(ContextArgType.TriggerInputID);
                sb.AppendFormat("[{0}]", id);
                break;
            case CustomFunctionType.QuestEvent:
                sb.AppendFormat("[{0}]", context.GetObjectArg<string>(ContextArgType.TriggerQuest));
                context.TryGetIntArg(ContextArgType.TriggerQuestStage, out int stage);
                sb.AppendFormat("[{0}]", stage);
                break;
            case CustomFunctionType.GenericEntitySpecificMovesCasted:
            case CustomFunctionType.GenericEntitySpecificMovesDamage:
            case CustomFunctionType.GenericEntitySpecificMovesKill:
            case CustomFunctionType.GenericEntitySpecificMovesPerformed:
            case CustomFunctionType.GenericEntitySpecificMovesStart:
            case CustomFunctionType.GenericEnttiySpecificMovesCommand:
                var entity = context.GetObjectArg<BattleEntity>(ContextArgType.TriggerBattleEntity);
                // Expects the entity to have a current action with martial and move info; the two
                // IDs line up with a registered martial/move path.
                sb.AppendFormat("[{0}]", entity.CurrentAction.AtkMartialInfo.ID);
                sb.AppendFormat("[{0}]", entity.CurrentAction.AtkMoveInfo.ID);
                break;
            case CustomFunctionType.GenericEntitySpecificMartialStart:
                entity = context.GetObjectArg<BattleEntity>(ContextArgType.TriggerBattleEntity);
                sb.AppendFormat("[{0}]", entity.CurrentAction.AtkMartialInfo.ID);
                break;
            case CustomFunctionType.MartialBattleStart:
            case CustomFunctionType.MartialBeforeDeath:
            case CustomFunctionType.MartialDeath:
            case CustomFunctionType.MartialTurnEnd:
            case CustomFunctionType.MartialTurnStart:
                entity = context.GetObjectArg<BattleEntity>(ContextArgType.TriggerBattleEntity);
                context.TryGetIntArg(ContextArgType.TriggerMartialType, out int martialType);
                sb.AppendFormat("[{0}]", martialType);
                sb.AppendFormat("[{0}]", entity.Chr.GetMartialSkillByType(martialType, true).ID);
                break;
            case CustomFunctionType.SecondMartialBeforeDeath:
            case CustomFunctionType.SecondMartialDeath:
            case CustomFunctionType.SecondMartialBattleStart:
            case CustomFunctionType.SecondMartialTurnEnd:
            case CustomFunctionType.SecondMartialTurnStart:
                entity = context.GetObjectArg<BattleEntity>(ContextArgType.TriggerBattleEntity);
                context.TryGetIntArg(ContextArgType.TriggerMartialType, out int secondMartialType);
                sb.AppendFormat("[{0}]", secondMartialType);
                var skill = entity.Chr.GetSecondMartialSkillByType(secondMartialType);
                // With no second skill of that type only the type bracket is written, which
                // matches no key GenerateRegisterEventKey builds for these types, since that side
                // always adds a skill bracket.
                if (skill != null)
                {
                    sb.AppendFormat("[{0}]", skill.ID);
                }
                break;
            case CustomFunctionType.ItemBattleBegin:
            case CustomFunctionType.ItemBattleEnd:
            case CustomFunctionType.ItemTurnBegin:
            case CustomFunctionType.ItemTurnEnd:
                // With no item arg or an unknown item, no bracket is added and the key is just
                // [type]; GenerateRegisterEventKey always adds one for these types, so none of its
                // keys match then.
                if (context.TryGetIntArg(ContextArgType.TriggerItem, out int triggerItemID))
                {
                    var item = SingletonMonoBehaviour<ItemModel>.Instance.GetItemDataByID(triggerItemID);
                    if (item != null)
                    {
                        sb.AppendFormat("[{0}]", item.InfoID);
                    }
                }
                break;
            case CustomFunctionType.ModifierAdded:
            case CustomFunctionType.ModifierBattleOver:
            case CustomFunctionType.ModifierBattleStart:
            case CustomFunctionType.ModifierCostMP:
            case CustomFunctionType.ModifierBeforeDeath:
            case CustomFunctionType.ModifierDeath:
            case CustomFunctionType.ModifierOver:
            case CustomFunctionType.ModifierRecoverHP:
            case CustomFunctionType.ModifierRecoverMP:
            case CustomFunctionType.ModifierRefresh:
            case CustomFunctionType.ModifierTurnEnd:
            case CustomFunctionType.ModifierTurnStart:
            case CustomFunctionType.ModifierRemoved:
                // Same rule for modifiers: no modifier arg or an unknown modifier leaves the key
                // as just [type].
                if (context.TryGetIntArg(ContextArgType.Modifier, out int modifierID))
                {
                    var modifier = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifier(modifierID);
                    if (modifier != null)
                    {
                        sb.AppendFormat("[{0}]", modifier.InfoID);
                    }
                }
                break;
        }
        // Unlike the register side, this key is never empty, because the type bracket is always
        // written.
        string eventKey = sb.ToString();
        Util.RecycleStringBuiler(sb);
        return eventKey;
    }

    /// <summary>
    /// Runs a trigger by ID without an event: its conditions, unless ignoreCondition, then its
    /// actions. An unknown ID passes CheckCondition and ExecuteAction then does nothing, so it
    /// still returns true. showFailedMsg shows the failing condition's description.
    /// </summary>
    public bool ExecuteIgnoreEvent(string triggerID, bool showFailedMsg, Context context, bool ignoreCondition = false)
    {
        bool checkSuccess = false;
        var trigger = GetTrigger(triggerID);
        if (ignoreCondition || this.CheckCondition(trigger, showFailedMsg, context))
        {
            checkSuccess = true;
            this.ExecuteAction(trigger, context);
        }
        return checkSuccess;
    }

    /// <summary>
    /// Same for a trigger object, always checking conditions and never showing a failure message.
    /// </summary>
    public bool ExecuteIgnoreEvent(Trigger trigger, Context context)
    {
        bool checkSuccess = false;
        if (this.CheckCondition(trigger, false, context))
        {
            checkSuccess = true;
            this.ExecuteAction(trigger, context);
        }
        return checkSuccess;
    }

    /// <summary>
    /// Dispatches one game event. Every matching trigger's conditions are checked before any action
    /// runs, so one trigger's actions can't change whether another passes in this dispatch. Each
    /// candidate gets its own pooled context built from globalContext, and all of them are recycled
    /// at the end, failed ones included. Returns true if any trigger passed its conditions.
    /// </summary>
    public bool TriggerEvent(CustomFunctionType eventType, Context globalContext)
    {
        bool checkSuccess = false;
        var triggerContextMap = DictionaryPool<string, Context>.Get();
        var dynamicTriggerContextMap = DictionaryPool<int, Context>.Get();
        var commonAvaliableTriggers = ListPool<Trigger>.Get();
        var dynamicAvaliableTriggers = ListPool<DynamicTrigger>.Get();
        string key = this.GenerateTriggerEventKey(eventType, globalContext);
        //生成触发器集合，用于检测
        //筛选满足该事件的触发器
        if (mRegisteredTriggerMap.TryGetValue(key, out var registeredTriggers))
        {
            // The filter for this event type, if AddTriggerFunction bound one; it receives the
            // exact event that matched, found by the stored index, plus the global context.
            mEventFuncMap.TryGetValue((int)eventType, out var eventFunc);
            foreach (var item in registeredTriggers)
            {
                var triggerKey = item.Key;
                // The switch is checked even though only enabled triggers get registered, because
                // a queued disable hasn't removed the registration yet.
                if (!this.IsTriggerEnabled(triggerKey))
                {
                    continue;
                }
                var trigger = this.GetTrigger(triggerKey);

                if (eventFunc != null)
                {
                    if (!eventFunc.Invoke(trigger.mEvents[item.Value], globalContext))
                    {
                        continue;
                    }
                }

                // CurModID and TriggerByEvent are set here; CheckCondition then sets CurModID and
                // CurTrigger again from the trigger.
                var newContext = SingletonMonoBehaviour<ContextModel>.Instance.GetContext(globalContext, false);
                newContext.CurModID = trigger.ModID;
                newContext.TriggerByEvent = true;
                triggerContextMap[triggerKey] = newContext;
                if (this.CheckCondition(trigger, false, newContext))
                {
                    checkSuccess = true;
                    commonAvaliableTriggers.Add(trigger);
                }
            }
        }
        //筛选动态触发器
        if (mRegistedDynamicMap.TryGetValue(key, out var dynamicTrigggers))
        {
            mEventFuncMap.TryGetValue((int)eventType, out var eventFunc);
            foreach (var item in dynamicTrigggers)
            {
                var id = item.Key;
                // Registrations can outlive the save entry, so a missing dynamic trigger is
                // skipped.
                if (!mUserData.DynamicTriggerMap.TryGetValue(id, out var dynamicTrigger))
                {
                    continue;
                }
                var triggerEvent = dynamicTrigger.mEvents[item.Value];
                if (eventFunc != null)
                {
                    if (!eventFunc.Invoke(triggerEvent, globalContext))
                    {
                        continue;
                    }
                }
                var trigger = this.GetTrigger(dynamicTrigger.TriggerID);

                // A dynamic trigger runs its source trigger's conditions and actions, so a missing
                // source skips it.
                if (trigger == null)
                {
                    continue;
                }

                var newContext = SingletonMonoBehaviour<ContextModel>.Instance.GetContext(globalContext, false);
                newContext.CurModID = dynamicTrigger.ModID;
                newContext.TriggerByEvent = true;
                dynamicTriggerContextMap[id] = newContext;
                if (this.CheckCondition(trigger, false, newContext))
                {
                    checkSuccess = true;
                    dynamicAvaliableTriggers.Add(dynamicTrigger);
                }
            }
        }


        //执行条件集合
        foreach (var trigger in commonAvaliableTriggers)
        {
            // Actions run in the same context whose conditions passed. An AutoDisable trigger is
            // switched off with the registration change queued, so it takes effect at
            // CheckTriggerSwitch below.
            Context context = triggerContextMap[trigger.ID];
            this.ExecuteAction(trigger, context);
            if (trigger.AutoDisable)
            {
                SetTriggerState(trigger.ID, false, false);
            }
        }

        foreach (var trigger in dynamicAvaliableTriggers)
        {
            var info = GetTrigger(trigger.TriggerID);
            Context context = dynamicTriggerContextMap[trigger.ID];
            // Actions can read which dynamic copy fired through CurDynamicTrigger. An AutoDisable
            // source removes this copy, not the source trigger.
            context.SetIntArg(ContextArgType.CurDynamicTrigger, trigger.ID);
            this.ExecuteAction(info, context);
            if (info.AutoDisable)
            {
                RemoveDynamicTrigger(trigger.ID);
            }
        }

        // Applies switch changes queued by these actions and by AutoDisable before the pooled
        // objects are returned.
        CheckTriggerSwitch();

        foreach (var item in triggerContextMap)
        {
            SingletonMonoBehaviour<ContextModel>.Instance.Recycle(item.Value);
        }
        foreach (var item in dynamicTriggerContextMap)
        {
            SingletonMonoBehaviour<ContextModel>.Instance.Recycle(item.Value);
        }
        DictionaryPool<string, Context>.Recycle(triggerContextMap);
        DictionaryPool<int, Context>.Recycle(dynamicTriggerContextMap);
        ListPool<Trigger>.Recycle(commonAvaliableTriggers);
        ListPool<DynamicTrigger>.Recycle(dynamicAvaliableTriggers);

        return checkSuccess;
    }

    /// <summary>
    /// Registers or unregisters each queued trigger, skipping IDs no longer loaded, then empties
    /// the queue.
    /// </summary>
    private void CheckTriggerSwitch()
    {
        if (SwitchedTriggerMap.Count > 0)
        {
            foreach (var item in SwitchedTriggerMap)
            {
                var trigger = this.GetTrigger(item.Key);
                if (trigger == null)
                {
                    continue;
                }
                if (item.Value)
                {
                    this.RegisterEvent(trigger);
                }
                else
                {
                    this.UnRegisterEvent(trigger);
                }
            }
            SwitchedTriggerMap.Clear();
        }
    }

    /// <summary>
    /// Filter bound through AddTriggerFunction. The first argument is the comparison type for
    /// Util.Compare and the second a quarter count that TimeModel.CalcTotalQuarters turns into a
    /// target; the current total quarters are compared against that target.
    /// </summary>
    private bool TimeEvent(CustomFunction triggerEvent, Context context)
    {
        var param = triggerEvent.GetArg(0).GetValue(context);
        int compareType = param.IntValue;
        SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
        param = triggerEvent.GetArg(1).GetValue(context);
        int allQuatter = param.IntValue;
        SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);

        int totalQuater = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters;
        int targetStage = SingletonMonoBehaviour<TimeModel>.Instance.CalcTotalQuarters(allQuatter);
        return Util.Compare(totalQuater, targetStage, compareType);
    }

    /// <summary>
    /// Filter bound through AddTriggerFunction. Compares the current quarter with the target cached
    /// under key 1 when the dynamic trigger was created; an event without that cache compares
    /// against 0.
    /// </summary>
    private bool ElapsedTimeEvent(CustomFunction triggerEvent, Context context)
    {
        var param = triggerEvent.GetArg(0).GetValue(context);
        int compareType = param.IntValue;
        SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(param);
        int allQuatter = 0;
        if (triggerEvent.IntCacheValues != null)
        {
            triggerEvent.IntCacheValues.TryGetValue(1, out allQuatter);
        }
        int totalQuater = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters;
        return Util.Compare(totalQuater, allQuatter, compareType);
    }

    /// <summary>
    /// Looks the trigger up by ID first; an unknown ID counts as passing.
    /// </summary>
    public bool CheckCondition(string triggerID, bool showFailedMsg, Context context)
    {
        return this.CheckCondition(GetTrigger(triggerID), showFailedMsg, context);
    }
    /// <summary>
    /// Checks conditions in order and stops at the first false one; a null trigger or a trigger
    /// with no conditions passes. The context is marked with the trigger's mod and the trigger
    /// itself first, so conditions can read them.
    /// </summary>
    public bool CheckCondition(Trigger trigger, bool showFailedMsg, Context context)
    {
        if (trigger == null)
        {
            return true;
        }
        bool checkSuccess = true;
        context.CurModID = trigger.ModID;
        context.SetObjectArg(ContextArgType.CurTrigger, trigger);
        if (trigger.mConditions != null)
        {
            for (int i = 0; i < trigger.mConditions.Count; i++)
            {
                CustomFunction conditionItem = trigger.mConditions[i];
                var result = conditionItem.Execute(context);
                checkSuccess = result.BoolValue;
                SingletonMonoBehaviour<FunctionModel>.Instance.RecycleReturnData(result);
                // Only the first failing condition shows its description, and only when
                // showFailedMsg is set.
                if (!checkSuccess)
                {
                    if (showFailedMsg)
                    {
                        trigger.mConditions[i].ShowFailedDesc(trigger.GetLanguageData(), context);
                    }
                    break;
                }
            }
        }
        return checkSuccess;
    }


    /// <summary>
    /// Runs actions in order; an action that sets context.Returned stops the rest.
    /// </summary>
    public void ExecuteAction(Trigger trigger, Context context)
    {
        if (trigger != null)
        {
            context.CurModID = trigger.ModID;
            context.SetObjectArg(ContextArgType.CurTrigger, trigger);
            for (int i = 0; i < trigger.mActions.Count; i++)
            {
                trigger.mActions[i].Execute(context);
                if (context.Returned)
                {
                    break;
                }
            }
        }
        // Returned is cleared even for a null trigger, so the flag doesn't carry into the next use
        // of this context.
        context.Returned = false;
    }

    /// <summary>
    /// Saves to the trigger's owner: base-game storage when its ModID is not a known mod, else the
    /// mod's local or workshop storage. The trigger goes to Trigger/ID/ID and its text goes through
    /// LocalizationManager.
    /// </summary>
    public void SaveTrigger(Trigger trigger)
    {
        DataType type;
        var mod = Custom.Distribution.ModManager.GetModInfo(trigger.ModID);
        ulong modID = 0;
        if (mod == null)
        {
            type = DataType.Game;
        }
        else
        {
            modID = trigger.ModID;
            type = mod.IsLocal ? DataType.Local : DataType.Workshop;
        }
        Singleton<DataManager>.Instance.Save("Trigger/" + trigger.ID + "/" + trigger.ID, trigger, type, null, modID);
        // ChildMap is cleared on the trigger's language data before the text is saved, and it is
        // not restored afterwards.
        trigger.GetLanguageData().ChildMap = null;
        Singleton<LocalizationManager>.Instance.SaveLanguageData(LanguageDataType.Trigger, trigger.ID, trigger.GetLanguageData(), trigger.ModID);
    }
    /// <summary>
    /// Saves each trigger owned by modID; the default 0 saves the base-game triggers.
    /// </summary>
    public void SaveByEditor(ulong modID = 0UL)
    {
        foreach (var item in mTriggerMap)
        {
            if (item.Value.ModID == modID)
            {
                SaveTrigger(item.Value);
            }
        }
    }

    /// <summary>
    /// modID 0 saves the base-game data through GlobalManager; a mod saves its ModGameDataMap
    /// entry, if that mod is loaded.
    /// </summary>
    public void SaveInfo(ulong modID)
    {
        DataType type = ModManager.GetDataTypeByModID(modID);
        if (modID != 0)
        {
            if (ModGameDataMap.TryGetValue(modID, out var gameData))
            {
                Singleton<DataManager>.Instance.Save(mName, gameData, type, null, modID);
            }
        }
        else
        {
            SingletonMonoBehaviour<GlobalManager>.Instance.SaveGameData(GameDataType.Trigger);
        }
    }

    /// <summary>
    /// Replaces srcValue with targetValue in the named property of every trigger owned by modID,
    /// including triggers embedded in that mod's modifiers and in its martial skills' moves; only
    /// changed owners are saved.
    /// </summary>
    public void ReplaceTriggerProperty(string propertyKey, string srcValue, string targetValue, ulong modID)
    {
        var triggerMap = this.GetAllTriggers();
        foreach (var keyPair in triggerMap)
        {
            if (keyPair.Value.ModID == modID)
            {
                if (keyPair.Value.ReplaceProperty(propertyKey, srcValue, targetValue))
                {
                    SaveTrigger(keyPair.Value);
                }
            }
        }

        // A modifier is saved once for each of its embedded triggers that changed.
        foreach (var item in SingletonMonoBehaviour<ModifierModel>.Instance.ModifierInfoMap)
        {
            if (item.Value.ModID == modID)
            {
                if (item.Value.TriggerMap != null)
                {
                    foreach (var pair in item.Value.TriggerMap)
                    {
                        if (pair.Value.ReplaceProperty(propertyKey, srcValue, targetValue))
                        {
                            SingletonMonoBehaviour<ModifierModel>.Instance.SaveModifierInfo(item.Value);
                        }
                    }
                }
            }
        }

        var martialInfoMap = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetAllMartialSkillInfos();
        foreach (var item in martialInfoMap)
        {
            if (item.Value.ModID != modID)
            {
                continue;
            }
            // A martial skill is saved once however many of its move triggers changed.
            bool saveMark = false;
            foreach (var movePair in item.Value.MovesInfoMap)
            {
                if (movePair.Value.TriggerMap != null)
                {
                    foreach (var pair in movePair.Value.TriggerMap)
                    {
                        if (pair.Value.ReplaceProperty(propertyKey, srcValue, targetValue))
                        {
                            saveMark = true;
                        }
                    }
                }
            }
            if (saveMark)
            {
                SingletonMonoBehaviour<MartialSkillModel>.Instance.SaveMartialInfo(item.Value);
            }
        }
    }

    /// <summary>
    /// Renames a trigger and updates every stored reference to it; oldID must name a loaded
    /// trigger. A null targetID removes the trigger and sets the references to null. Returns false,
    /// changing nothing, when targetID is already in use.
    /// </summary>
    public bool SetTriggerID(string oldID, string targetID)
    {
        Trigger trigger = GetTrigger(oldID);
        if ((targetID != null && mTriggerMap.ContainsKey(targetID)) == false)
        {
            // Storage type for deleting the old folder: Local for any mod trigger, Game otherwise.
            DataType type = (trigger.ModID > 0 ? DataType.Local : DataType.Game);
            trigger.ID = targetID;
            mTriggerMap.Remove(oldID);
            // The trigger is saved under its new ID before the old folder is deleted below.
            if (targetID != null)
            {
                LanguageData data = trigger.GetLanguageData();
                data.ID = targetID;
                mTriggerMap.Add(targetID, trigger);
                this.SaveTrigger(trigger);
            }
            Singleton<DataManager>.Instance.DeleteDir(this.TriggerPath + oldID, type, null, trigger.ModID);
            // The reference scans from here cover all loaded data, not only the trigger's mod, and
            // each store that changed is saved.
            Dictionary<string, MapInfo> mapInfoDict = SingletonMonoBehaviour<MapModel>.Instance.GetAllMapInfos();
            var tmpMaps = ListPool<string>.Get();
            foreach (KeyValuePair<string, MapInfo> mapKeyPair in mapInfoDict)
            {
                MapInfo mapInfo = mapKeyPair.Value;
                foreach (var regionKeyPair in mapInfo.RegionDataDict)
                {
                    var regionInfo = regionKeyPair.Value;
                    foreach (var exitInfo in regionInfo.ExitInfoList)
                    {
                        if (exitInfo.TriggerID == oldID)
                        {
                            exitInfo.TriggerID = targetID;
                            // tmpMaps holds each changed map once, so each is saved once.
                            if (!tmpMaps.Contains(mapInfo.ID))
                            {
                                tmpMaps.Add(mapInfo.ID);
                            }
                        }
                    }
                }
            }

            foreach (var mapID in tmpMaps)
            {
                SingletonMonoBehaviour<MapModel>.Instance.SaveMapByEditor(mapID, true);
            }
            ListPool<string>.Recycle(tmpMaps);
            // Triggers, modifiers and martial skills of the same mod whose Trigger property holds
            // oldID.
            this.ReplaceTriggerProperty("Trigger", oldID, targetID, trigger.ModID);
            //地图中的特殊交互
            bool saveMark = false;
            // Special interactions can name the trigger as action, condition or display trigger;
            // all three are rewritten and the set is saved once, under the trigger's mod.
            var specialInteractionMap = SingletonMonoBehaviour<MapInteractionModel>.Instance.GetAllSpecialInteractions();
            foreach (var item in specialInteractionMap)
            {
                SpecialInteraction data = item.Value;
                if (data.TriggerID == oldID)
                {
                    data.TriggerID = targetID;
                    saveMark = true;
                }
                if (data.ConditionTrigger == oldID)
                {
                    data.ConditionTrigger = targetID;
                    saveMark = true;
                }
                if (data.ShowTrigger == oldID)
                {
                    data.ShowTrigger = targetID;
                    saveMark = true;
                }
            }
            if (saveMark)
            {
                SingletonMonoBehaviour<MapInteractionModel>.Instance.SaveAllSpecialInteracion(trigger.ModID);
            }
            //学校行动

            saveMark = false;
            // School events are rewritten in place and saved together.
            foreach (var keyPair in SingletonMonoBehaviour<SchoolModel>.Instance.mGameData.SchoolEvents)
            {
                foreach (var schoolEvent in keyPair.Value)
                {
                    if (schoolEvent.TriggerID == oldID)
                    {
                        schoolEvent.TriggerID = targetID;
                        saveMark = true;
                    }
                }
            }
            if (saveMark)
            {
                SingletonMonoBehaviour<SchoolModel>.Instance.SaveByEditor();
            }

            //物品参数
            var itemInfoMap = SingletonMonoBehaviour<ItemModel>.Instance.GetAllItemInfoMap();
            // Item attack and defence effects use the trigger as a condition; each changed item is
            // saved on its own.
            foreach (var item in itemInfoMap)
            {
                var itemInfo = item.Value;
                bool localSaveMark = false;
                if (itemInfo.AttackEffectList != null)
                {
                    for (int i = 0; i < itemInfo.AttackEffectList.Count; i++)
                    {
                        var effectInfo = itemInfo.AttackEffectList[i];
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            effectInfo.ConditionTrigger = targetID;
                            localSaveMark = true;
                        }
                    }
                }
                if (itemInfo.DefenceEffectList != null)
                {
                    for (int i = 0; i < itemInfo.DefenceEffectList.Count; i++)
                    {
                        var effectInfo = itemInfo.DefenceEffectList[i];
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            effectInfo.ConditionTrigger = targetID;
                            localSaveMark = true;
                        }
                    }
                }
                if (localSaveMark)
                {
                    SingletonMonoBehaviour<ItemModel>.Instance.SaveItemInfo(itemInfo.ID);
                }
            }
            //修正相关预设和参数的判断条件
            foreach (var item in SingletonMonoBehaviour<ModifierModel>.Instance.ModifierInfoMap)
            {
                // Same check on modifier effects, saving each changed modifier.
                var modifierInfo = item.Value;
                bool localSaveMark = false;
                if (modifierInfo.AttackEffectList != null)
                {
                    for (int i = 0; i < modifierInfo.AttackEffectList.Count; i++)
                    {
                        var effectInfo = modifierInfo.AttackEffectList[i];
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            effectInfo.ConditionTrigger = targetID;
                            localSaveMark = true;
                        }
                    }
                }
                if (modifierInfo.DefenceEffectList != null)
                {
                    for (int i = 0; i < modifierInfo.DefenceEffectList.Count; i++)
                    {
                        var effectInfo = modifierInfo.DefenceEffectList[i];
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            effectInfo.ConditionTrigger = targetID;
                            localSaveMark = true;
                        }
                    }
                }
                if (localSaveMark)
                {
                    SingletonMonoBehaviour<ModifierModel>.Instance.SaveModifierInfo(modifierInfo.ID);
                }
            }
            // Martial skills refer to triggers through perform info, perform modifiers, perform
            // effects, and attack and defence conditions; any change saves all martial infos of
            // the trigger's mod once.
            saveMark = false;
            var martialInfos = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetAllMartialSkillInfos();
            foreach (var item in martialInfos)
            {
                var martialInfo = item.Value;
                foreach (var keyPair in martialInfo.MovesInfoMap)
                {
                    var moveInfo = keyPair.Value;
                    if (moveInfo.PerformInfo != null)
                    {
                        if (moveInfo.PerformInfo.TriggerID == oldID)
                        {
                            saveMark = true;
                            moveInfo.PerformInfo.TriggerID = targetID;
                        }
                        if (moveInfo.PerformInfo.PerformModifiers != null)
                        {
                            foreach (var performModifier in moveInfo.PerformInfo.PerformModifiers)
                            {
                                if (performModifier.TriggerID == oldID)
                                {
                                    saveMark = true;
                                    performModifier.TriggerID = targetID;
                                }
                            }
                        }

                        if (moveInfo.PerformInfo.PerformEffects != null)
                        {
                            foreach (var performEffect in moveInfo.PerformInfo.PerformEffects)
                            {
                                if (performEffect.TriggerID == oldID)
                                {
                                    saveMark = true;
                                    performEffect.TriggerID = targetID;
                                }
                            }
                        }

                    }
                }
                if (martialInfo.AttackEffectList != null)
                {
                    foreach (var effectInfo in martialInfo.AttackEffectList)
                    {
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            saveMark = true;
                            effectInfo.ConditionTrigger = targetID;
                        }
                    }
                }
                if (martialInfo.DefenceEffectList != null)
                {
                    foreach (var effectInfo in martialInfo.DefenceEffectList)
                    {
                        if (effectInfo.ConditionTrigger == oldID)
                        {
                            saveMark = true;
                            effectInfo.ConditionTrigger = targetID;
                        }
                    }
                }
            }
            if (saveMark)
            {
                SingletonMonoBehaviour<MartialSkillModel>.Instance.SaveAllMartialInfos(trigger.ModID);
            }
            //随机任务
            foreach (var item in SingletonMonoBehaviour<RandomQuestModel>.Instance.mQuestInfoMap)
            {
                // Random quests list triggers directly; each changed quest is saved by its key.
                var questInfo = item.Value;
                bool localSaveMark = false;
                for (int i = 0; i < questInfo.TriggerList.Count; i++)
                {
                    var questTrigger = questInfo.TriggerList[i];
                    if (questTrigger.TriggerID == oldID)
                    {
                        questTrigger.TriggerID = targetID;
                        localSaveMark = true;
                    }
                }
                if (localSaveMark)
                {
                    SingletonMonoBehaviour<RandomQuestModel>.Instance.SaveQuestInfo(item.Key);
                }
            }

            // Quest stage messages can name the trigger; each changed quest is saved by its key.
            foreach (var item in SingletonMonoBehaviour<QuestModel>.Instance.mQuestInfoMap)
            {
                var questInfo = item.Value;
                bool localSaveMark = false;
                if (questInfo.QuestStageMap != null)
                {
                    foreach (var keyPair in questInfo.QuestStageMap)
                    {
                        if (keyPair.Value.MessageList != null)
                        {
                            foreach (var message in keyPair.Value.MessageList)
                            {
                                if (message.TriggerID == oldID)
                                {
                                    message.TriggerID = targetID;
                                    localSaveMark = true;
                                }
                            }
                        }
                    }
                }
                if (localSaveMark)
                {
                    SingletonMonoBehaviour<QuestModel>.Instance.SaveQuestInfo(item.Key);
                }
            }


            return true;
        }
        else
        {
            return false;
        }
    }
}
