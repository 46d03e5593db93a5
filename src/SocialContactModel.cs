/*
 * Keeps each character's social state (relations, lovers, mates, impressions, hatred and text
 * records) in a user-data map keyed by character ID, and turns relation-code chains into relation
 * IDs and display names using game-data tables and regex filters. The IModel hooks run in order:
 * InitModel builds the placeholder map, LoadGameData compiles the filter regexes, LoadUserData
 * loads or creates the map, and AfterLoadUserData removes entries and links that point at
 * characters that no longer exist. Selector2ID and GetID rewrite selectors with the filters,
 * GetDataById looks up names, and ReverseRelation inverts a chain for the other side of a
 * relation. Pursuit, marriage, breakup, divorce and revenge flows change both characters'
 * ChrSocialData, apply modifiers and add records. When the leader is the target, the change is
 * deferred to a dialog callback.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The IModel members are implemented explicitly, so the lifecycle hooks can only be called through
/// an IModel reference, not on the class directly.
/// </summary>
public class SocialContactModel : ModelBase<SocialContactModel>, IModel
{
    /// <summary>
    /// Set in InitModel. Its only use here is reporting a failed game-data load in LoadGameData.
    /// </summary>
    private ILogService mLogService;

    /// <summary>
    /// 用户数据
    /// </summary>
    public SocialContactUserData mUserData;
    /// <summary>
    /// 游戏数据
    /// </summary>
    public SocialContactGameData mGameData;
    /// <summary>
    /// 解析父子关系的正则表达式
    /// </summary>
    public Dictionary<Regex, string> RelationFilterMap;
    /// <summary>
    /// 表达式值的占位符
    /// </summary>
    private Dictionary<int, string> RegexReplaceHolderMap;
    /// <summary>
    /// 正检测-性别w,h
    /// </summary>
    private Regex GayRegex = new Regex(",[w1],w|,[h0],h");
    /// <summary>
    /// 称呼属性的过滤器
    /// </summary>
    private Regex PropertyFilter = new Regex("&[olx]");
    /// <summary>
    /// 去除大小的正则
    /// </summary>
    private Regex OldLittleRegex = new Regex("[ol]");
    /// <summary>
    /// Used by GetDataById as a last lookup attempt, swapping every "x" for "l" and then for "o".
    /// </summary>
    private Regex XRegex = new Regex("x");
    /// <summary>
    /// In ReverseRelation, any ",f", ",h" or ",s", and any ",ob", ",lb" or ",xb", is rewritten to
    /// ",0" so that step becomes a gender digit.
    /// </summary>
    private Regex MaleRegex = new Regex(",[fhs]|,[olx]b");
    /// <summary>
    /// The counterpart of MaleRegex: ",m", ",w", ",d" and ",os", ",ls" or ",xs" are rewritten to
    /// ",1".
    /// </summary>
    private Regex FemaleRegex = new Regex(",[mwd]|,[olx]s");
    /// <summary>
    /// Strips an "&amp;o" or "&amp;l" suffix before a chain is reversed or split into per-code
    /// names.
    /// </summary>
    private Regex AndOldLittleRegex = new Regex("&[ol]");

    /// <summary>
    /// 当前被报复的Entity的ID
    /// </summary>
    public int CurrentRevengeTargetID;

    /// <summary>
    /// 当前报复者的ID
    /// </summary>
    public int CurrentRevengerID;

    /// <summary>
    /// Must run before GetID, which indexes this map by capture-group number. Only keys 1 to 4
    /// exist, so a filter pattern with more than four capture groups would make that lookup throw.
    /// </summary>
    void IModel.InitModel(ILogService logService)
    {
        this.mLogService = logService;
        mName = "SocialContact";
        RegexReplaceHolderMap = new Dictionary<int, string>();
        for (int i = 1; i < 5; i++)
        {
            // Each key i maps to the literal text "$" followed by i, for example 2 to "$2". GetID
            // replaces these tokens with the matching group's captured text.
            RegexReplaceHolderMap[i] = "$" + i;
        }
    }

    /// <summary>
    /// A failed TryGetGameData is only logged; the method still goes on to read mGameData.Filters.
    /// </summary>
    void IModel.LoadGameData()
    {
        if (!GlobalManager.Instance.TryGetGameData(GameDataType.SocialContact, out mGameData))
        {
            mLogService.LogError(mName + "Model 游戏数据加载失败");
        }

        // Rebuilt on every load. Regex does not override equality, so two filters with the same
        // pattern become two separate keys. GetID tries the filters in this dictionary's
        // enumeration order.
        RelationFilterMap = new Dictionary<Regex, string>();
        foreach (var item in mGameData.Filters)
        {
            var iReg = new Regex(item.exp);
            RelationFilterMap[iReg] = item.str;
        }
    }

    void IModel.LoadInfo() { }

    void IModel.AfterLoadGameData() { }

    /// <summary>
    /// A null path means a new game with an empty map. The other user-data collections, such as
    /// WeddingRecordMap, are left null and are created on first use.
    /// </summary>
    void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
    {
        if (path != null)
        {
            // If the load returns null, the model flags verification failure and returns with
            // mUserData still null, so later hooks that read mUserData depend on that flag being
            // handled.
            mUserData = DataManager.Instance.Load<SocialContactUserData>(mName, DataType.User, path);
            if (mUserData == null)
            {
                GlobalManager.VerificationFailed = true;
                return;
            }
        }
        else
        {
            mUserData = new SocialContactUserData()
            {
                ChrSocialMap = new Dictionary<int, ChrSocialData>(),
            };
        }
    }

    void IModel.UnloadUserData()
    {
        mUserData = null;
    }

    /// <summary>
    /// Must run after characters are loaded, because it asks CharacterModel whether each ID still
    /// exists and removes data for those that do not.
    /// </summary>
    void IModel.AfterLoadUserData()
    {
        // Loaded saves may carry a null map, so pruning is skipped entirely in that case.
        if (mUserData.ChrSocialMap != null)
        {
            // Missing character IDs are collected here and removed after the loop.
            // RemoveSocialData removes keys from ChrSocialMap, which cannot be changed while this
            // foreach is enumerating it.
            using (ListPool<int>.Block(out List<int> chrIDList))
            {
                foreach (var pair in mUserData.ChrSocialMap)
                {
                    var iSocialData = pair.Value;
                    var iChrID = iSocialData.ChrID;
                    var iChr = CharacterModel.Instance.GetChrByID(iChrID);
                    if (iChr == null)
                    {
                        // The character itself is gone. Its whole entry, and every other
                        // character's links to it, are dropped below.
                        chrIDList.Add(iChrID);
                    }
                    else
                    {
                        // 处理不存在的关联者
                        using (ListPool<int>.Block(out List<int> temp))
                        {
                            // Stale relation keys are gathered first and removed in a second loop,
                            // for the same reason: a dictionary cannot be modified while it is
                            // being enumerated.
                            foreach (var relationPair in iSocialData.RelationMap)
                            {
                                if (CharacterModel.Instance.GetChrByID(relationPair.Key) == null)
                                {
                                    temp.Add(relationPair.Key);
                                }
                            }
                            foreach (var key in temp)
                            {
                                iSocialData.RelationMap.Remove(key);
                            }
                        }

                        // 检索失效伴侣
                        iSocialData.ValidMateList();

                        // 处理见证人不存在的情况
                        if (iSocialData.MateWithWitness > -1 && !CharacterModel.Instance.IsChrExists(iSocialData.MateWithWitness))
                            iSocialData.MateWithWitness = -1;
                    }
                }

                // 移除不存在的ChrID
                foreach (var iRemainID in chrIDList)
                {
                    // Passes isDead as false, so removing a vanished character adds no
                    // deceased-relative records, mourning or modifiers to anyone.
                    RemoveSocialData(iRemainID, false);
                }
            }
        }

        // A value of 0 means the field was never set. It is initialised to one in-game day from
        // now; for example, TotalMinutes 5000 gives 5000 + OneDayMinutes.
        if (mUserData.PublicRevengeTime == 0)
        {
            mUserData.PublicRevengeTime = TimeModel.Instance.TotalMinutes + GameConst.OneDayMinutes;
        }
    }

    /// <summary>
    /// Writes mUserData exactly as it is, including any entries that GetSocialData has created
    /// lazily.
    /// </summary>
    void IModel.SaveGame(string path)
    {
        DataManager.Instance.Save(mName, mUserData, DataType.User, path);
    }

    /// <summary>
    /// The mod hooks do nothing: this model saves no mod data, reports zero mod files and loads no
    /// mod game data.
    /// </summary>
    void IModel.SaveMod(ulong modID) { }

    int IModel.GetModFileCount(Custom.Distribution.ModInfo modInfo) { return 0; }

    void IModel.LoadModGameData(Custom.Distribution.ModInfo modInfo) { }

    /// <summary>
    /// 记录结婚
    /// </summary>
    public void RecordWedding(int targetID)
    {
        // The map is created lazily, because new-game data from LoadUserData does not include it.
        if (mUserData.WeddingRecordMap == null)
        {
            mUserData.WeddingRecordMap = new Dictionary<int, bool>();
        }
        // Only the key's presence matters, since the stored value is always true. Recording the
        // same target twice has no further effect.
        mUserData.WeddingRecordMap[targetID] = true;
    }

    /// <summary>
    /// 是否存件结婚记录
    /// </summary>
    public bool HaveWeddingRecord(int targetID)
    {
        // A null map counts as "no record", so this check is safe to call before any wedding has
        // been recorded.
        if (mUserData.WeddingRecordMap != null && mUserData.WeddingRecordMap.ContainsKey(targetID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取角色的社交数据
    /// </summary>
    public ChrSocialData GetSocialData(int chrID)
    {
        // Never returns null. A missing entry is created and stored, so even read-only callers add
        // a map entry for the ID they ask about.
        if (!mUserData.ChrSocialMap.TryGetValue(chrID, out ChrSocialData socialData))
        {
            socialData = new ChrSocialData();
            socialData.ChrID = chrID;
            // The first travel time is now plus one value taken from the AI model's
            // TravelInterval. For example, TotalMinutes 1000 and an interval value of 300 give
            // 1300.
            socialData.SetTime(SocialTimeEnum.NextTravel, TimeModel.Instance.TotalMinutes + MapEntityAIModel.Instance.mGameData.TravelInterval.GetValue());
            mUserData.ChrSocialMap[chrID] = socialData;
        }

        return socialData;
    }

    /// <summary>
    /// 添加社交数据
    /// </summary>
    public ChrSocialData AddSocialData(int chrID)
    {
        // Behaves exactly like GetSocialData: it returns the existing entry, or creates one with
        // the same initial travel time.
        if (!mUserData.ChrSocialMap.TryGetValue(chrID, out ChrSocialData socialData))
        {
            socialData = new ChrSocialData();
            socialData.ChrID = chrID;
            socialData.SetTime(SocialTimeEnum.NextTravel, TimeModel.Instance.TotalMinutes + MapEntityAIModel.Instance.mGameData.TravelInterval.GetValue());
            mUserData.ChrSocialMap[chrID] = socialData;
        }

        return socialData;
    }

    /// <summary>
    /// 移除社交数据
    /// </summary>
    public void RemoveSocialData(int chrID, bool isDead)
    {
        // Can be null, for example when AfterLoadUserData removes a character that no longer
        // exists. In that case no deceased records are made.
        var chr = CharacterModel.Instance.GetChrByID(chrID);

        // Only other entries' inner collections change during this loop. The outer map is changed
        // only after the loop ends, at the Remove call below.
        foreach (var pair in mUserData.ChrSocialMap)
        {
            var otherChrID = pair.Key;
            if (chrID == otherChrID)
                continue;

            var otherSocialData = pair.Value;

            var wasMate = false;
            // Every other character drops chrID as a lover, whatever their relation was.
            otherSocialData.RemoveLover(chrID, false);

            // The mate status must be read before RemoveMate, because the mourning step below
            // depends on it.
            if (otherSocialData.IsMate(chrID))
            {
                wasMate = true;
                otherSocialData.RemoveMate(chrID, false);
            }

            // The relation is captured before it is removed, so it can be kept as a
            // deceased-relative record.
            if (otherSocialData.RelationMap.TryGetValue(chrID, out var relation))
            {
                otherSocialData.RelationMap.Remove(chrID);
                // 如果是亲人或者好友则保存数据用于亡故消息的展示
                if (isDead && chr != null && (relation.IsRelative() || relation.IsFriend()))
                {
                    if (otherSocialData.DeceasedRelatives == null)
                    {
                        otherSocialData.DeceasedRelatives = new List<ChrRelation>();
                    }

                    // The name is stored on the relation itself, because after this removal the ID
                    // can no longer be used to look it up.
                    relation.Name = chr.GetName();
                    otherSocialData.DeceasedRelatives.Add(relation);

                    if (wasMate)
                    {
                        // 伴侣死亡进入哀悼状态
                        otherSocialData.SetTime(SocialTimeEnum.Mourning, TimeModel.Instance.TotalMinutes + GameConst.OneDayMinutes * 5);
                    }

                    var otherChr = CharacterModel.Instance.GetChrByID(otherChrID);
                    if (otherChr != null && otherChr.IsJoinedSchool())
                    {
                        // Only characters who have joined the school receive the timed modifier.
                        // It lasts five days, like the mourning.
                        otherChr.AddModifier(ModifierModel.Instance.GetStaticModifierID("RelativeDie"), GameConst.OneDayMinutes * 5, 1);
                    }

                    otherSocialData.AddRecord("60086", chr.GetName());
                }
            }

            // Broadcast once for every other entry in the map, not once per call, so listeners may
            // receive many identical events.
            EventDispatcher.Broadcast("Character.RelationChanged", chrID);
        }
        // Removing the entry after the loop keeps the enumeration above valid.
        mUserData.ChrSocialMap.Remove(chrID);
    }

    /// <summary>
    /// Returns null both for a null or empty id and for an id that has no entry in WeddingInfoMap.
    /// </summary>
    public WeddingInfo GetWeddingInfo(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        else
        {
            mGameData.WeddingInfoMap.TryGetValue(id, out WeddingInfo weddingInfo);
            return weddingInfo;
        }
    }

    /// <summary>
    /// 根据选择器解析出角色ID
    /// </summary>
    public List<string> Selector2ID(string selector, int sex)
    {
        // iHash records every selector string that GetID has already expanded. This stops the
        // recursion when filters rewrite a selector back into one seen before.
        var result = new List<string>();
        var iHash = new Dictionary<string, bool>();

        // 无条件判断性别
        if (sex < 0)
        {
            // A negative sex means "unknown". It is inferred only when the selector starts with
            // ",w" or ",h"; otherwise it stays negative and no gender prefix is added.
            if (selector.IndexOf(",w") == 0)
            {
                sex = (int)GenderType.Female;
            }
            else if (selector.IndexOf(",h") == 0)
            {
                sex = (int)GenderType.Male;
            }
        }
        if (sex > -1)
        {
            // A known sex is added as a leading token. For example, a sex value S and selector
            // ",f" give "," + S + ",f".
            selector = "," + sex + selector;
        }
        // A match returns null rather than an empty list, so callers must check for null.
        // SetRelateSocial does.
        if (GayRegex.Match(selector).Success)
        {
            return null;
        }
        GetID(selector, iHash, result);
        // Different filter paths can produce the same ID, so duplicates are removed before
        // returning.
        Custom.Util.Unique(result);
        return result;
    }

    /// <summary>
    /// 替换子关系中的条件表达式
    /// </summary>
    public void GetID(string selector, Dictionary<string, bool> hash, List<string> result)
    {
        // Each selector is expanded at most once per Selector2ID call, because the shared hash
        // marks it as seen. Results are appended to the caller's list.
        var iOld = string.Empty;
        if (!hash.ContainsKey(selector))
        {
            hash[selector] = true;
            var empty = true;
            //循环替换直到不能替换位置
            do
            {
                iOld = selector;
                foreach (var kv in RelationFilterMap)
                {
                    var match = kv.Key.Match(selector);
                    if (match.Success)
                    {
                        // The regex is applied with its replacement string, and then any literal
                        // "$1" to "$4" still left in the text is replaced with the captured groups
                        // from the match taken before this step.
                        selector = kv.Key.Replace(selector, kv.Value);
                        for (int i = 1; i < match.Groups.Count; i++)
                        {
                            selector = selector.Replace(RegexReplaceHolderMap[i], match.Groups[i].Value);
                        }
                    }
                    //变为子关系集则循环递归查找
                    if (selector.IndexOf('#') > -1)
                    {
                        // A '#' splits the selector into alternatives, and each one is resolved
                        // recursively. Setting empty to false means the combined string is never
                        // added as a result itself.
                        var res = selector.Split('#');
                        for (int i = 0; i < res.Length; i++)
                        {
                            GetID(res[i], hash, result);
                        }
                        empty = false;
                        break;
                    }
                }
            }
            while (iOld != selector);
            if (empty)
            {
                // Gender digit tokens are removed, along with any other ",0" or ",1" text. For
                // example, ",1,f" becomes ",f", and then the leading comma is cut off to give "f".
                var iRelationID = selector.Replace(",0", "");
                iRelationID = iRelationID.Replace(",1", "");
                // A selector reduced to "" or "," adds nothing.
                if (iRelationID.Length > 1)
                {
                    iRelationID = iRelationID.Substring(1); //去除前面的逗号
                    result.Add(iRelationID);
                }
                else
                {
                    //该选择器无效，可能是并不属于子集或以避免循环的结果
                }
            }
        }
    }

    /// <summary>
    /// 根据关系ID取关系数据
    /// </summary>
    public void GetDataById(string id, List<string> items)
    {
        // An exact key adds all of its names, for example both a name and its respectful form. The
        // fallbacks below add only the first name of each key they match.
        if (mGameData.RelationNameMap.ContainsKey(id))
        {
            items.AddRange(mGameData.RelationNameMap[id]);
        }
        else
        {
            // Keys are compared with their "&o", "&l" or "&x" markers removed, so a plain id can
            // match several marked keys.
            GetData(id, items);
            if (items.Count == 0)
            {
                //联系过滤&o
                id = OldLittleRegex.Replace(id, "x");
                GetData(id, items);
                // 如果取不到值，兼容扬州的x
                if (items.Count == 0)
                {
                    // Both the "l" and the "o" variants are looked up, so both sets of names can
                    // be appended. The list is never cleared, so the caller's earlier entries stay
                    // in front.
                    var newString = XRegex.Replace(id, "l");
                    GetData(newString, items);
                    newString = XRegex.Replace(id, "o");
                    GetData(newString, items);
                }
            }
        }
    }

    /// <summary>
    /// 取关系数据
    /// </summary>
    private void GetData(string id, List<string> res)
    {
        // This is a linear scan over every key, stripping the marker each time. It can add several
        // first-names when more than one key reduces to the same id.
        foreach (var key in mGameData.RelationNameMap.Keys)
        {
            if (PropertyFilter.Replace(key, "") == id)
            {
                res.Add(mGameData.RelationNameMap[key][0]);
            }
        }
    }

    /// <summary>
    /// 反转关系
    /// </summary>
    public string ReverseRelation(string relation, int sex)
    {
        // Every code in the chain must be a ReverseMap key, and each entry must have a slot for
        // every gender value used. Otherwise the lookup below throws.
        var reverseRules = mGameData.ReverseMap;
        var lastRule = string.Empty;
        // The older/younger marker is swapped for the reverse view: "&o" becomes "&l" and "&l"
        // becomes "&o". It is re-appended after the reversed chain.
        if (relation.IndexOf("&o") > -1)
        {
            lastRule = "&l";
        }
        else if (relation.IndexOf("&l") > -1)
        {
            lastRule = "&o";
        }
        if (!string.IsNullOrEmpty(relation))
        {
            relation = AndOldLittleRegex.Replace(relation, "");
            // Any sex other than Male, including -1, is treated as Female.
            sex = sex == (int)GenderType.Male ? (int)GenderType.Male : (int)GenderType.Female;
            var s = Custom.Util.GetStringBuilder();
            // Starting from the self's sex, each step's gender is written in front of the codes.
            // MaleRegex and FemaleRegex then turn every code into the gender digit of the person
            // that code reaches.
            s.Append(",").Append(sex).Append(",").Append(relation);
            var exp = s.ToString();
            //将子关系的性别转变
            exp = MaleRegex.Replace(exp, ",0");
            exp = FemaleRegex.Replace(exp, ",1");
            // The last gender is dropped, because each reversed code needs the gender of the
            // person one step nearer the origin. Example with sex written as M: "f,s" gives
            // ",M,f,s", then ",M,0,0", then ",M,0".
            exp = exp.Substring(0, exp.LastIndexOf(","));
            var originalRel = ListPool<string>.Get();
            var res = ListPool<int>.Get();
            var temp = ListPool<string>.Get();
            originalRel.AddRange(relation.Split(','));
            originalRel.Reverse();
            var expWords = exp.Split(',');
            for (int i = 0; i < expWords.Length; i++)
            {
                // The empty entry produced by the leading comma parses to 0. That value ends up
                // last after the reverse and is never read.
                if (!int.TryParse(expWords[i], out int w))
                {
                    w = 0;
                }
                res.Add(w);
            }
            res.Reverse();
            for (int i = 0; i < originalRel.Count; i++)
            {
                // Continuing the example: originalRel reversed is ["s","f"] and res reversed is
                // [0,M,0]. So "s" is looked up at index 0 and "f" at index M, giving
                // ReverseMap["s"][0] followed by ReverseMap["f"][M].
                temp.Add(reverseRules[originalRel[i]][res[i]]);
            }
            s.Clear();
            for (int i = 0; i < temp.Count; i++)
            {
                s.Append(temp[i]);
                if (i != temp.Count - 1)
                    s.Append(",");
            }
            s.Append(lastRule);
            var sRel = s.ToString();
            // The pooled builder and lists are returned only on this success path.
            Custom.Util.RecycleStringBuiler(s);
            ListPool<int>.Recycle(res);
            ListPool<string>.Recycle(temp);
            ListPool<string>.Recycle(originalRel);
            return sRel;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// 根据关系链获取关系连的字符
    /// </summary>
    public string GetChainByRelation(string relation)
    {
        // Each code must exist in RelationNameMap once its "&o" or "&l" marker is removed; a
        // missing key throws. For example, "f,m" becomes the first names of "f" and "m", joined by
        // "的".
        var relArray = relation.Split(',');
        var res = new List<string>();
        for (int i = 0; i < relArray.Length; i++)
        {
            var re = AndOldLittleRegex.Replace(relArray[i], "");
            res.Add(mGameData.RelationNameMap[re][0]);
        }
        return string.Join("的", res);
    }

    /// <summary>
    /// 通过关系链获取关系
    /// </summary>
    public string GetRelationName(string relation)
    {
        // Returns the first name found by GetDataById, or an empty string when no lookup step
        // finds anything.
        using (ListPool<string>.Block(out List<string> relationList))
        {
            GetDataById(relation, relationList);
            if (relationList.Count > 0)
            {
                return relationList[0];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Prefers the second name, the respectful form, falls back to the first, and returns an empty
    /// string if neither exists.
    /// </summary>
    public string GetRelationRespect(string relation)
    {
        using (ListPool<string>.Block(out List<string> relationList))
        {
            GetDataById(relation, relationList);
            if (relationList.Count > 1)
            {
                return relationList[1];
            }
            else if (relationList.Count > 0)
            {
                return relationList[0];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 设置关系
    /// </summary>
    public void SetRelateSocial(Character self, Character target, string relationID)
    {
        // Extends self's relations through target. For each character X that target has a relation
        // to, the method builds a relation from self to X and a reversed relation from X to self.
        // Both entries are created if they are missing.
        var selfSocialData = GetSocialData(self.ID);
        var targetSocialData = GetSocialData(target.ID);

        // 找出target是self的关系
        foreach (var pair in targetSocialData.RelationMap)
        {
            var newAccompanyRelationID = pair.Key;
            // Self and characters that self already has a relation with are skipped, so existing
            // relations are never overwritten here.
            if (self.ID == newAccompanyRelationID || selfSocialData.RelationMap.ContainsKey(newAccompanyRelationID))
                continue;

            var newAccompanyRelation = pair.Value;

            using (ListPool<string>.Block(out List<string> newRelationList))
            {
                var sb = Custom.Util.GetStringBuilder();
                // A null RelationList is handled and simply yields no new relations for that
                // character.
                for (int i = 0; newAccompanyRelation.RelationList != null && i < newAccompanyRelation.RelationList.Count; i++)
                {
                    var accompanyRelation = newAccompanyRelation.RelationList[i];
                    // 表哥之类的特殊处理
                    if (accompanyRelation == "b" || accompanyRelation == "g")
                        continue;

                    // The selector is the new link followed by target's code for X. For example,
                    // relationID "f" and code "m" give ",f,m", which Selector2ID then prefixes
                    // with self's gender.
                    sb.Append(",").Append(relationID).Append(",").Append(accompanyRelation);
                    if ((relationID == "m" || relationID == "f") &&
                        (accompanyRelation == "s" || accompanyRelation == "d"))
                    {
                        // Here X must exist as a character, because its age is read below.
                        var newAccompanyRelationChr = CharacterModel.Instance.GetChrByID(newAccompanyRelationID);
                        // 弟弟妹妹的区分 姐姐妹妹的区分
                        if (self.GetRealAge() > newAccompanyRelationChr.GetRealAge())
                        {
                            // If self is older than X, the marker is "&l"; if they are the same
                            // age or self is younger, it is "&o".
                            sb.Append("&l");
                        }
                        else
                        {
                            sb.Append("&o");
                        }
                    }
                    // Only the first resolved ID is kept. A null result from the GayRegex
                    // rejection or an empty list adds nothing.
                    var rels = Selector2ID(sb.ToString(), self.Gender);
                    if (rels != null && rels.Count > 0)
                        newRelationList.Add(rels[0]);

                    sb.Clear();
                }
                Custom.Util.RecycleStringBuiler(sb);

                if (newRelationList.Count > 0)
                {
                    var impression = 0; var hatred = 0;

                    // 感觉实际应该是好感，但是好感是int类型，因此数值设计成和好感一样
                    impression = UnityEngine.Random.Range(0, 100001);
                    var relation = new ChrRelation
                    {
                        RelationList = new List<string>(newRelationList),
                        Nums = new int[] { impression, hatred },
                    };

                    // This replaces any previous entry, although the skip check above already
                    // excludes characters self has a relation with.
                    selfSocialData.RelationMap[newAccompanyRelationID] = relation;

                    if (self != null)
                    {
                        var newAccompanyRelationSocialData = GetSocialData(newAccompanyRelationID);
                        var newAccompanyRelationSelfRelation = new ChrRelation
                        {
                            RelationList = new List<string>(),
                            Nums = new int[] { impression, hatred },
                        };
                        for (int i = 0; i < relation.RelationList.Count; i++)
                        {
                            // Each relation self now holds is reversed using self's gender, so X's
                            // entry describes self from X's side.
                            var reverse = ReverseRelation(relation.RelationList[i], self.Gender);
                            newAccompanyRelationSelfRelation.RelationList.Add(reverse);
                        }
                        newAccompanyRelationSocialData.RelationMap[self.ID] = newAccompanyRelationSelfRelation;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the chooser's social entry if needed and passes the change to it.
    /// </summary>
    public void ChangeImpression(int chrID, int targetChrID, int value)
    {
        var socialData = GetSocialData(chrID);
        socialData.ChangeImpression(targetChrID, value);
    }

    /// <summary>
    /// Creates the entry if needed and passes the value and relativeFactor through unchanged.
    /// </summary>
    public void ChangeHatred(int chrID, int targetChrID, int value, float relativeFactor)
    {
        var socialData = GetSocialData(chrID);
        socialData.ChangeHatred(targetChrID, value, relativeFactor);
    }

    /// <summary>
    /// 根据具体的好感度获取对应的名称
    /// </summary>
    public string GetImpressionName(int impression)
    {
        // Impression 0 has its own name at index 0.
        if (impression == 0)
        {
            return mGameData.ImpressionNames[0];
        }
        else
        {
            // Each band is 20000 wide. For example, 1 to 20000 gives index 1, 20001 to 40000 gives
            // index 2, and 100000 gives index 5. The result is clamped to the last name in the
            // table.
            var index = Mathf.Clamp((impression - 1) / 20000 + 1, 0, mGameData.ImpressionNames.Count - 1);
            return mGameData.ImpressionNames[index];
        }
    }

    public string GetHatredName(int hatred)
    {
        // Each band is 20 wide and begins at index 0. For example, 0 to 20 gives index 0, 21 to 40
        // gives index 1, and 45 gives index 2. The result is clamped to the table.
        var index = Mathf.Clamp((hatred - 1) / 20, 0, mGameData.HatredNames.Count - 1);
        return mGameData.HatredNames[index];
    }

    /// <summary>
    /// 报复玩家
    /// </summary>
    public void RevengePlayer(CharacterEntity revenger, CharacterEntity player, bool kill)
    {
        // Targeting the leader uses the localized "You" text instead of the entity's name.
        string playerName;
        if (player.TargetID == CharacterModel.Instance.mUserData.LeaderChrID)
        {
            playerName = LocalizationManager.Instance.GetText(ConstText.You);
        }
        else
        {
            playerName = player.GetName();
        }
        var content = LocalizationManager.Instance.FormatTextID("1136", revenger.GetName(), playerName);
        var dialogId = "Revenge_" + revenger.TargetID;
        // The button id is ignored, so the single button always starts the battle between the
        // dispatched characters and the revenger.
        Action<int> callback = delegate (int id)
        {
            using (ListPool<int>.Block(out List<int> chrIDList))
            {
                using (ListPool<int>.Block(out List<int> attackerIDList))
                {
                    chrIDList.AddRange(MapModel.Instance.mUserData.DispatchedChrIDList);
                    attackerIDList.Add(revenger.TargetID);

                    MapModel.Instance.SetBattle(BattleType.Kill, MapEntityAIModel.Instance.mGameData.RevengeBattleID, chrIDList, attackerIDList, false, true);
                    if (!kill)
                    {
                        // With kill false, the battle is set so that no one dies.
                        BattleManager.Instance.SetBattleNoDeath(true);
                    }
                }
            }
        };
        UIManager.Instance.OpenUnique(PanelEnum.Dialog, new DialogData { Content = content, DialogID = dialogId, Type = DialogType.Custom, ChrID = revenger.TargetID, Callback = callback });
        EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 0, LocalizationManager.Instance.GetText("1137"));
    }

    /// <summary>
    /// 报复玩家通知
    /// </summary>
    public void RevengePlayer(List<string> killers, bool kill)
    {
        // Depends on CurrentRevengeTargetID being set before the call, and on killers containing
        // at least one entry, since killers[0] names the dialog.
        var targetChr = CharacterModel.Instance.GetChrByID(CurrentRevengeTargetID);
        string playerName;
        if (targetChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
        {
            playerName = LocalizationManager.Instance.GetText(ConstText.You);
        }
        else
        {
            playerName = targetChr.GetName();
        }

        var content = LocalizationManager.Instance.FormatTextID("1226",
            LocalizationManager.Instance.GetChineseNumber(killers.Count), playerName);
        var dialogId = "Revenge_" + killers[0];

        var leader = CharacterModel.Instance.GetLeader();

        var leaderRank = leader.GetRank();
        // The costs grow with the leader's rank. For example, rank 2 gives a prestige loss of 30
        // and a money loss of 6000, or 7500 when kill is true.
        var lostPrestige = (leaderRank + 1) * 10;
        int lostMoney;
        if (!kill)
        {
            lostMoney = (leaderRank + 1) * 2000;
        }
        else
        {
            lostMoney = (leaderRank + 1) * 2500;
        }

        Action<int> callback = delegate (int id)
        {
            // Button 0 fights. Killer entity IDs are turned into target IDs, and any killer
            // without entity data is left out of the battle.
            if (id == 0)
            {//玩家报复凶手
                using (ListPool<int>.Block(out List<int> chrIDList))
                {
                    chrIDList.AddRange(MapModel.Instance.mUserData.DispatchedChrIDList);
                    using (ListPool<int>.Block(out List<int> srcIDList))
                    {
                        foreach (var killerID in killers)
                        {
                            var data = MapEntityModel.Instance.GetEntityData(killerID);
                            if (data != null)
                            {
                                srcIDList.Add(data.TargetID);
                            }
                        }

                        MapModel.Instance.SetBattle(BattleType.Kill, MapEntityAIModel.Instance.mGameData.RevengeKillerBattleID, chrIDList, srcIDList, false, true);

                        if (!kill)
                        {
                            BattleManager.Instance.SetBattleNoDeath(true);
                        }
                    }
                }
            }
            else//玩家放弃报复
            {
                // Giving up records the money loss and removes every killer entity. It also costs
                // prestige through the school model and deducts lostMoney.
                string text;
                if (targetChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
                {
                    text = LocalizationManager.Instance.FormatTextID("1228", lostMoney.ToString(), LocalizationManager.Instance.GetText(ConstText.Self));
                }
                else
                {
                    text = LocalizationManager.Instance.FormatTextID("1228", lostMoney.ToString(), playerName);
                }
                RecordModel.Instance.AddRecord(CustomColor.Normal, text);
                RecordModel.Instance.AddRecord(CustomColor.Normal, LocalizationManager.Instance.GetText("1234"));

                foreach (var killerID in killers)
                {
                    MapEntityModel.Instance.AddToDestructionList(killerID, false);
                }

                // 声望损失
                SchoolModel.Instance.LostPrestigeByPercentage(0.05f, lostPrestige, MsgShowType.Record, -1);

                // 金钱损失
                ItemModel.Instance.AddMoney(-lostMoney, MsgShowType.All);
            }
        };

        UIManager.Instance.OpenUnique(PanelEnum.Dialog, new DialogData { Content = content, DialogID = dialogId, Type = DialogType.Custom, ChrID = -1, Callback = callback });
        EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 0, LocalizationManager.Instance.GetText("1137"));
        // The give-up button is offered only if the player can pay lostMoney, so a player who
        // cannot afford it sees only the fight option.
        if (lostMoney <= ItemModel.Instance.GetMoney())
        {
            EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 1, LocalizationManager.Instance.FormatTextID("1233", ItemModel.Instance.GetMoneyText(lostMoney)));
        }
    }

    /// <summary>
    /// 获取追求分数
    /// </summary>
    public (int chaserScore, int targetScore) GetPursuePointsForLeader(Character selfChr, Character targetChr)
    {
        // Both characters' social entries are created if missing. The target's impression of the
        // chaser adds one point per 1000.
        var targetSocialData = GetSocialData(targetChr.ID);
        var targetImpression = targetSocialData.GetImpression(selfChr.ID);

        // Worked example: appearance 50, no lovers or mates, impression 30000, rank 2, male, same
        // moral sign, age gap 4. This gives 10 + 50 + 30 + 20 = 110.
        var chaserScore = 10 +
            selfChr.GetCurrentValue(CharacterPropertyType.Appearance);

        var selfSocialData = GetSocialData(selfChr.ID);
        if (selfSocialData.LoversCount > 0)
        {
            chaserScore -= selfSocialData.LoversCount;
        }

        if (targetSocialData.LoversCount > 0)
        {
            chaserScore -= targetSocialData.LoversCount;
        }

        if (selfSocialData.HasMate())
        {
            chaserScore -= 10;
        }

        if (targetSocialData.HasMate())
        {
            chaserScore -= 5;
        }

        chaserScore += targetImpression / 1000 + selfChr.GetRank() * 10;
        var targetScore = targetChr.GetCurrentValue(CharacterPropertyType.Appearance);

        if (selfChr.Gender == (int)GenderType.Female)
        {
            chaserScore += 25;
        }

        // A negative product means the two morals have opposite signs. If either moral is zero,
        // the penalty never applies.
        if (selfChr.GetCurrentValue(CharacterPropertyType.Moral) * targetChr.GetCurrentValue(CharacterPropertyType.Moral) < 0)
        {
            chaserScore -= 35;
        }

        var gap = Mathf.Abs(targetChr.GetRealAge() - selfChr.GetRealAge());
        if (gap >= 10)
        {
            // A gap of 10 years or more costs gap + 5; for example, a gap of 12 costs 17.
            chaserScore -= gap + 5;
        }

        // Continuing the example: a target with appearance 60 and rank 3 scores 60 + 54 = 114,
        // which beats the chaser's 110.
        targetScore += targetChr.GetRank() * 18;
        return (chaserScore, targetScore);
    }

    /// <summary>
    /// 玩家主动请求追求
    /// </summary>
    public bool PlayerTryToPursue(int targetChrID)
    {
        var selfChr = CharacterModel.Instance.GetLeader();
        var targetChr = CharacterModel.Instance.GetChrByID(targetChrID);

        var (chaserScore, targetScore) = GetPursuePointsForLeader(selfChr, targetChr);
        // A tie counts as success.
        if (chaserScore >= targetScore)
        {
            OnPursueSuccess(selfChr, targetChr);
            return true;
        }
        else
        {
            OnPursueFailed(selfChr, targetChr);
            return false;
        }
    }

    /// <summary>
    /// 一般角色成功追求获取分数
    /// </summary>
    public bool CanNpcPursueSuccessfully(Character selfChr, Character targetChr)
    {
        // Each path records its outcome through OnPursueSuccess or OnPursueFailed, except for a
        // leader target, whose result is settled later by the dialog.
        var success = false;
        var targetSocialData = GetSocialData(targetChr.ID);
        var targetImpression = targetSocialData.GetImpression(selfChr.ID);
        // When the leader is the target, an AI flag is set, a Yes/No dialog opens and the method
        // returns false at once. The dialog callback applies success or refusal later.
        if (targetChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
        {
            MapEntityAIManager.Instance.mAIFlag |= AIFlag.HaveChaser;
            string content = null;
            if (selfChr.GetGender() == (int)GenderType.Female)
            {
                content = LocalizationManager.Instance.FormatTextID("1055", selfChr.GetName());
            }
            else
            {
                content = LocalizationManager.Instance.FormatTextID("1056", selfChr.GetName());
            }
            var dialogId = "Chase_" + selfChr.ID;
            Action<int> callback = delegate (int id)
            {
                if (id == 0)
                {
                    OnPursueSuccess(selfChr, targetChr);
                    UIManager.Instance.OpenUnique(PanelEnum.Prompt, new PromptData
                    {
                        Buttons = PromptButton.Yes,
                        Content = LocalizationManager.Instance.FormatTextID("1057", selfChr.GetName()),
                        YesText = LocalizationManager.Instance.GetText(ConstText.Confirm),
                    });
                }
                else
                {
                    // This matches OnPursueFailed, with an extra prompt telling the player about
                    // the refusal.
                    AddRecord(selfChr.ID, ConstText.EntityChaseRefused, targetChr.GetName());
                    AddRecord(targetChr.ID, ConstText.EntityChasedRefuse, selfChr.GetName());
                    selfChr.AddModifier(ModifierModel.Instance.GetStaticModifierID("ChaseFailed"), GameConst.OneDayMinutes, 1);
                    UIManager.Instance.OpenUnique(PanelEnum.Prompt, new PromptData
                    {
                        Buttons = PromptButton.Yes,
                        Content = LocalizationManager.Instance.FormatTextID("1058", selfChr.GetName()),
                        YesText = LocalizationManager.Instance.GetText(ConstText.Confirm),
                    });
                }
            };
            // DefaultBtnID 1 refers to the "No" button created two lines below.
            UIManager.Instance.OpenUnique(PanelEnum.Dialog, new DialogData { Content = content, DialogID = dialogId, Type = DialogType.Custom, ChrID = selfChr.ID, DefaultBtnID = 1, Countdown = 30f, Callback = callback });
            EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 0, LocalizationManager.Instance.GetText(ConstText.Yes));
            EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 1, LocalizationManager.Instance.GetText(ConstText.No));
            return false;
        }
        else
        {
            // The target's impression must be strictly above the configured minimum, and the
            // target must also pass its own WhetherToCheat roll.
            if (targetImpression > mGameData.ChaseAgreeImpressionMin &&
                WhetherToCheat(targetChr, targetSocialData))
            {
                // 此概率可由程序自行调整
                var rate = (targetImpression - mGameData.ChaseAgreeImpressionMin) * mGameData.ChaseAgreeImpressionFactor + mGameData.ChaseAgreeImpressionBaseRate;
                var randomRate = UnityEngine.Random.Range(0, 1f);
                if (randomRate < rate)
                {
                    success = true;
                }
            }
            if (success)
            {
                OnPursueSuccess(selfChr, targetChr);
            }
            else
            {
                OnPursueFailed(selfChr, targetChr);
            }
            return success;
        }
    }

    /// <summary>
    /// 设置情人关系
    /// </summary>
    public void SetLover(Character selfChr, Character targetChr)
    {
        // Hatred is reset on both sides, but only self's impression is raised to the pursuit
        // minimum. The lover link is added in both directions.
        var selfSocialData = GetSocialData(selfChr.ID);
        var targetSocialData = GetSocialData(targetChr.ID);

        //重置恨意
        selfSocialData.SetHatred(targetChr.ID, 0);
        targetSocialData.SetHatred(selfChr.ID, 0);

        //最小好感
        if (selfSocialData.GetImpression(targetChr.ID) < mGameData.ChaseAgreeImpressionMin)
        {
            selfSocialData.SetImpression(targetChr.ID, mGameData.ChaseAgreeImpressionMin);
        }

        selfSocialData.AddLover(targetChr);
        targetSocialData.AddLover(selfChr);

        AddRecord(selfChr.ID, "60097", targetChr.GetName());
        AddRecord(targetChr.ID, "60097", selfChr.GetName());
    }

    /// <summary>
    /// 追求成功
    /// </summary>
    public void OnPursueSuccess(Character selfChr, Character targetChr)
    {
        // Current partners are told first, then the new lover link is made. This leaves out the
        // ChaseSuccess modifier that SetLover also does without.
        var selfSocialData = GetSocialData(selfChr.ID);
        var targetSocialData = GetSocialData(targetChr.ID);

        if (selfSocialData.LoverList != null)
        {
            //通知自己的情人
            foreach (var id in selfSocialData.LoverList)
            {
                var lover = GetSocialData(id);
                // A lover who has more than one lover is skipped. Only lovers for whom this is
                // their sole relationship lose impression and get the modifier and record.
                if (lover.LoversCount > 1)
                    continue;

                //好感降低
                ChangeImpression(id, selfChr.ID, -4000);

                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    // The lover's record is added even if the character cannot be resolved; only
                    // the modifier needs a live character.
                    chr.AddModifier("158", GameConst.OneDayMinutes, 1);
                }
                lover.AddRecord("60104", selfChr.GetName(), targetChr.GetName());
            }
        }

        //通知追求目标的情人
        if (targetSocialData.LoverList != null)
        {
            foreach (var id in targetSocialData.LoverList)
            {
                var lover = GetSocialData(id);
                if (lover.LoversCount > 1)
                    continue;

                //好感降低
                ChangeImpression(id, targetChr.ID, -4000);
                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    chr.AddModifier("158", GameConst.OneDayMinutes, 1);
                }
                lover.AddRecord("60104", targetChr.GetName(), selfChr.GetName());
            }
        }

        //通知自己的配偶
        if (selfSocialData.HasMate())
        {
            // Mates lose twice the impression that lovers lose. Unlike lovers, a mate that cannot
            // be resolved gets neither the modifier nor the record.
            foreach (var id in selfSocialData.MateList)
            {
                //好感降低
                ChangeImpression(id, selfChr.ID, -8000);

                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    chr.AddModifier("160", GameConst.OneDayMinutes, 1);
                    var spouseSocialData = GetSocialData(chr.ID);
                    spouseSocialData.AddRecord("60104", selfChr.GetName(), targetChr.GetName());
                }
            }
        }

        //通知追求目标的配偶
        if (targetSocialData.HasMate())
        {
            foreach (var id in targetSocialData.MateList)
            {
                //好感降低
                ChangeImpression(id, targetChr.ID, -8000);

                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    chr.AddModifier("160", GameConst.OneDayMinutes, 1);
                    var spouseSocialData = GetSocialData(chr.ID);
                    spouseSocialData.AddRecord("60104", targetChr.GetName(), selfChr.GetName());
                }
            }
        }

        //重置恨意
        selfSocialData.SetHatred(targetChr.ID, 0);
        targetSocialData.SetHatred(selfChr.ID, 0);

        //最小好感
        if (selfSocialData.GetImpression(targetChr.ID) < mGameData.ChaseAgreeImpressionMin)
        {
            selfSocialData.SetImpression(targetChr.ID, mGameData.ChaseAgreeImpressionMin);
        }

        selfSocialData.AddLover(targetChr);
        targetSocialData.AddLover(selfChr);

        selfChr.AddModifier(ModifierModel.Instance.GetStaticModifierID("ChaseSuccess"), GameConst.OneDayMinutes, 1);
        AddRecord(selfChr.ID, ConstText.EntityChaseAgreed, targetChr.GetName());
        AddRecord(targetChr.ID, ConstText.EntityChasedAgree, selfChr.GetName());
    }

    /// <summary>
    /// 追求失败
    /// </summary>
    private void OnPursueFailed(Character selfChr, Character targetChr)
    {
        AddRecord(selfChr.ID, ConstText.EntityChaseRefused, targetChr.GetName());
        AddRecord(targetChr.ID, ConstText.EntityChasedRefuse, selfChr.GetName());
        selfChr.AddModifier(ModifierModel.Instance.GetStaticModifierID("ChaseFailed"), GameConst.OneDayMinutes, 1);
    }
    /// <summary>
    /// 设置配偶关系
    /// </summary>
    public void Marry(int selfID, int targetID, bool withoutWitness)
    {
        // Both IDs must resolve to characters, because their names are used for records. Social
        // entries are created if missing.
        var selfSocialData = GetSocialData(selfID);
        var targetSocialData = GetSocialData(targetID);

        var selfChr = CharacterModel.Instance.GetChrByID(selfID);
        var targetChr = CharacterModel.Instance.GetChrByID(targetID);

        // The method does nothing if each side already lists the other as a mate. A one-sided mate
        // link is completed by the steps below.
        if (selfSocialData.IsMate(targetID) && targetSocialData.IsMate(selfID))
            return;

        if (selfSocialData.LoverList != null)
        {
            //通知自己的情人
            foreach (var id in selfSocialData.LoverList)
            {
                // The partner being married is skipped, so they are not penalised as a jilted
                // lover.
                if (id == targetID)
                {
                    continue;
                }

                var lover = GetSocialData(id);
                if (lover.LoversCount > 1)
                    continue;

                //好感降低
                ChangeImpression(id, selfID, -4000);

                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    chr.AddModifier("161", GameConst.OneDayMinutes, 1);
                }
                lover.AddRecord("60105", selfChr.GetName(), targetChr.GetName());
            }
        }

        //通知追求目标的情人
        if (targetSocialData.LoverList != null)
        {
            foreach (var id in targetSocialData.LoverList)
            {
                if (id == selfID)
                {
                    continue;
                }

                var lover = GetSocialData(id);
                if (lover.LoversCount > 1)
                    continue;

                //好感降低
                ChangeImpression(id, targetID, -4000);

                var chr = CharacterModel.Instance.GetChrByID(id);
                if (chr != null)
                {
                    chr.AddModifier("161", GameConst.OneDayMinutes, 1);
                }
                lover.AddRecord("60105", targetChr.GetName(), selfChr.GetName());
            }
        }

        // 重置恨意
        selfSocialData.SetHatred(targetID, 0);
        targetSocialData.SetHatred(selfChr.ID, 0);

        if (!withoutWitness)
        {
            // A witnessed marriage stores each partner's ID as the other's MateWithWitness.
            // AfterLoadUserData clears this field again if the partner no longer exists.
            selfSocialData.MateWithWitness = targetID;
            targetSocialData.MateWithWitness = selfID;
        }

        // 最小好感
        if (selfSocialData.GetImpression(targetID) < mGameData.MarryAgreeImpressionMin)
        {
            selfSocialData.SetImpression(targetID, mGameData.MarryAgreeImpressionMin);
        }

        if (targetSocialData.GetImpression(selfID) < mGameData.MarryAgreeImpressionMin)
        {
            targetSocialData.SetImpression(selfID, mGameData.MarryAgreeImpressionMin);
        }

        // 将情人关系调理为配偶关系
        selfSocialData.RemoveLover(targetID, true);
        targetSocialData.RemoveLover(selfID, true);

        selfSocialData.AddMate(targetChr);
        targetSocialData.AddMate(selfChr);

        AddRecord(selfChr.ID, ConstText.EntityMarryAgree, targetChr.GetName());
        AddRecord(targetChr.ID, ConstText.EntityMarryAgree, selfChr.GetName());
    }

    /// <summary>
    /// 分手
    /// </summary>
    public void Breakup(Character selfChr, Character targetChr)
    {
        // When the leader is the one being left, a flag is set and a single-button dialog opens.
        // Its text depends on whether the leader is in the school, and the breakup itself runs in
        // the callback.
        if (targetChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
        {
            MapEntityAIManager.Instance.mAIFlag |= AIFlag.HaveBreakup;
            string content = null;
            string buttonText = null;
            if (!targetChr.IsInSchool())
            {
                content = LocalizationManager.Instance.FormatTextID("1147", selfChr.GetName());
                buttonText = LocalizationManager.Instance.GetText("1148");
            }
            else
            {
                content = LocalizationManager.Instance.FormatTextID("1166", selfChr.GetName());
                buttonText = LocalizationManager.Instance.GetText(ConstText.Confirm);
            }
            var dialogId = "Breakup_" + selfChr.ID;
            Action<int> callback = null;
            // The callback ignores the button id, so the breakup happens however the dialog
            // reports its choice.
            callback = delegate (int id)
            {
                OnBreakup(selfChr, targetChr);
            };
            UIManager.Instance.OpenUnique(PanelEnum.Dialog, new DialogData { Content = content, DialogID = dialogId, Type = DialogType.Custom, ChrID = selfChr.ID, DefaultBtnID = 0, Countdown = 30f, Callback = callback });
            EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 0, buttonText);
        }
        else
        {
            OnBreakup(selfChr, targetChr);
        }
    }

    /// <summary>
    /// 分手处理
    /// </summary>
    private void OnBreakup(Character selfChr, Character targetChr)
    {
        // Effects apply only if both sides were lovers. Only the left target receives the Breakup
        // modifier.
        if (UnsetLover(selfChr, targetChr))
        {
            if (selfChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
            {
                EventDispatcher.Broadcast("EntityDetail.UpdateFavor");
            }

            var modifierID = ModifierModel.Instance.GetStaticModifierID("Breakup");
            targetChr.AddModifier(modifierID, GameConst.OneDayMinutes, 1);
        }
    }

    /// <summary>
    /// 取消情人关系
    /// </summary>
    public bool UnsetLover(Character selfChr, Character targetChr)
    {
        // Each side is checked and cleared on its own, so a one-sided link is still removed even
        // though the method returns false.
        var result = true;
        var selfSocialData = GetSocialData(selfChr.ID);
        if (selfSocialData.IsLover(targetChr.ID))
        {
            selfSocialData.AddRecord(ConstText.EntitySeparate, targetChr.GetName());
            selfSocialData.RemoveLover(targetChr.ID, true);
            // After the split, impression is reset to 0 rather than kept.
            selfSocialData.SetImpression(targetChr.ID, 0);
        }
        else
        {
            result = false;
        }

        var targetSocialData = GetSocialData(targetChr.ID);
        if (targetSocialData.IsLover(selfChr.ID))
        {
            targetSocialData.AddRecord(ConstText.EntitySeparate, selfChr.GetName());
            targetSocialData.RemoveLover(selfChr.ID, true);
            targetSocialData.SetImpression(selfChr.ID, 0);
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Passing showDialog false skips the leader's confirmation dialog and divorces at once.
    /// </summary>
    public void Divorce(Character selfChr, Character targetChr, bool showDialog = true)
    {
        if (targetChr.ID == CharacterModel.Instance.mUserData.LeaderChrID && showDialog)
        {
            MapEntityAIManager.Instance.mAIFlag |= AIFlag.HaveDivorce;
            string content = null;
            string buttonText = null;
            if (!targetChr.IsInSchool())
            {
                content = LocalizationManager.Instance.FormatTextID("1152", selfChr.GetName());
                buttonText = LocalizationManager.Instance.GetText("1153");
            }
            else
            {
                content = LocalizationManager.Instance.FormatTextID("1164", selfChr.GetName());
                buttonText = LocalizationManager.Instance.GetText(ConstText.Confirm);
            }
            var dialogId = "Divorce_" + selfChr.ID;
            Action<int> callback = delegate (int id)
            {
                OnDivorce(selfChr, targetChr);
            };
            UIManager.Instance.OpenUnique(PanelEnum.Dialog, new DialogData { Content = content, DialogID = dialogId, Type = DialogType.Custom, ChrID = selfChr.ID, DefaultBtnID = 0, Countdown = 30f, Callback = callback });
            EventDispatcher.Broadcast("Dialog.CreateButton", dialogId, 0, buttonText);
        }
        else
        {
            OnDivorce(selfChr, targetChr);
        }
    }

    /// <summary>
    /// Unlike a breakup, both spouses receive the Divorce modifier, and only if the mate link
    /// existed on both sides.
    /// </summary>
    private void OnDivorce(Character selfChr, Character targetChr)
    {
        if (!UnsetMate(selfChr, targetChr))
            return;

        if (selfChr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
        {
            EventDispatcher.Broadcast("EntityDetail.UpdateFavor");
        }
        var modifierID = ModifierModel.Instance.GetStaticModifierID("Divorce");
        selfChr.AddModifier(modifierID, GameConst.OneDayMinutes, 1);
        targetChr.AddModifier(modifierID, GameConst.OneDayMinutes, 1);
    }

    /// <summary>
    /// 取消配偶关系
    /// </summary>
    public bool UnsetMate(Character selfChr, Character targetChr)
    {
        // Mirrors UnsetLover for mates: each side is cleared independently, and the result is true
        // only when both sides listed the other.
        var result = true;
        var selfSocialData = GetSocialData(selfChr.ID);
        if (selfSocialData.IsMate(targetChr.ID))
        {
            selfSocialData.AddRecord(ConstText.EntityDivorce, targetChr.GetName());
            selfSocialData.RemoveMate(targetChr.ID, true);
            selfSocialData.SetImpression(targetChr.ID, 0);
        }
        else
        {
            result = false;
        }

        var targetSocialData = GetSocialData(targetChr.ID);
        if (targetSocialData.IsMate(selfChr.ID))
        {
            targetSocialData.AddRecord(ConstText.EntityDivorce, selfChr.GetName());
            targetSocialData.RemoveMate(selfChr.ID, true);
            targetSocialData.SetImpression(selfChr.ID, 0);
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// 检测追求的共同前提条件
    /// </summary>
    public bool CheckWooCommonCondition(Character character)
    {
        // Rejects characters with no info entry, students, non-humans and anyone under 15 before
        // any random roll is made.
        var charaInfo = CharacterModel.Instance.GetChrInfoByID(character.InfoID);
        if (charaInfo == null || character.ChrClass == (int)Character.Class.Student)
        {
            return false;
        }
        if (!character.IsHuman())
        {
            return false;
        }
        if (character.GetRealAge() < 15)
        {
            return false;
        }
        var socialData = GetSocialData(character.ID);
        // Each existing lover lowers the chance by 0.25. For example, 0 lovers pass always, 1
        // passes at 0.75, 2 at 0.5, and 4 or more fail outright.
        var chance = Mathf.Max(1 - socialData.LoversCount * 0.25f, 0);
        if (chance == 0 || UnityEngine.Random.value > chance)
        {
            return false;
        }

        if (!WantRelationshipWithOthers(character, socialData))
        {
            return false;
        }

        if (!WhetherToCheat(character, socialData))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检测求婚的共同前提条件
    /// </summary>
    public bool CheckProposalCommonCondition(ChrSocialData socialData)
    {
        // A proposal needs no current mate, at least one lover, and no running mourning period.
        if (socialData.HasMate())
        {
            return false;
        }
        if (socialData.LoversCount == 0)
        {
            return false;
        }
        if (socialData.GetTime(SocialTimeEnum.Mourning) > TimeModel.Instance.TotalMinutes)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否想要发展多段关系
    /// </summary>
    public bool WantRelationshipWithOthers(Character character, ChrSocialData socialData)
    {
        //处于哀悼期间
        if (socialData.GetTime(SocialTimeEnum.Mourning) > TimeModel.Instance.TotalMinutes)
        {
            return false;
        }
        if (DemandLoyalty(character, socialData))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否要求忠诚
    /// </summary>
    public bool DemandLoyalty(Character character, ChrSocialData socialData)
    {
        // This holds only for a character who already has a lover or mate and has the Loyal
        // characteristic flag.
        if ((socialData.LoversCount > 0 || socialData.HasMate()) &&//已经有情侣或配偶
            character.ContainCharacteristicFlag(CharacteristicFlags.Loyal))//角色有专一倾向
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否要进行见不得人的活动
    /// </summary>
    public bool WhetherToCheat(Character character, ChrSocialData socialData)
    {
        // 此概率可由程序自行调整
        var rate = 1f;
        if (socialData.HasMate())
        {
            // A mate of the leader can still stray with a chance that depends on nature, for
            // example 0.2 for Sinister or Cruel. Being a mate of anyone else sets the rate to 0.
            if (socialData.IsMate(CharacterModel.Instance.mUserData.LeaderChrID))
            {
                switch ((ChrNature)character.Nature)
                {
                    case ChrNature.Sinister:
                    case ChrNature.Cruel:
                        rate = 0.2f;
                        break;
                    case ChrNature.Cunning:
                        rate = 0.1f;
                        break;
                    default:
                        rate = 0;
                        break;
                }
            }
            else
            {
                rate = 0;
            }
        }
        else if (socialData.LoversCount > 0)
        {
            // With lovers but no mate, the rates are 0.3 for Sinister or Cruel, 0.15 for Cunning
            // and 0.08 for every other nature.
            switch ((ChrNature)character.Nature)
            {
                case ChrNature.Sinister:
                case ChrNature.Cruel:
                    rate = 0.3f;
                    break;
                case ChrNature.Cunning:
                    rate = 0.15f;
                    break;
                default:
                    rate = 0.08f;
                    break;
            }
        }
        return UnityEngine.Random.value <= rate;
    }

    /// <summary>
    /// 添加记录
    /// </summary>
    public void AddRecord(int chrID, string text, bool isTextID = true)
    {
        // Every AddRecord overload creates the social entry if it is missing and passes the text
        // and its arguments to ChrSocialData.AddRecord.
        var socialData = GetSocialData(chrID);
        socialData.AddRecord(text, isTextID);
    }

    /// <summary>
    /// 增加纪录
    /// </summary>
    public void AddRecord(int chrID, string textID, string arg0)
    {
        var socialData = GetSocialData(chrID);
        socialData.AddRecord(textID, arg0);
    }

    /// <summary>
    /// 增加纪录
    /// </summary>
    public void AddRecord(int chrID, string textID, string arg0, string arg1)
    {
        var socialData = GetSocialData(chrID);
        socialData.AddRecord(textID, arg0, arg1);
    }

    /// <summary>
    /// 增加纪录
    /// </summary>
    public void AddRecord(int chrID, string textID, string arg0, string arg1, string arg2)
    {
        var socialData = GetSocialData(chrID);
        socialData.AddRecord(textID, arg0, arg1, arg2);
    }

    /// <summary>
    /// 增加纪录
    /// </summary>
    public void AddRecord(int chrID, string textID, string arg0, string arg1, string arg2, string arg3)
    {
        var socialData = GetSocialData(chrID);
        socialData.AddRecord(textID, arg0, arg1, arg2, arg3);
    }
}
