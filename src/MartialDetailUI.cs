/*
 * Builds the martial-skill detail panel: it fills headers, flags, feature and type text, then
 * rebuilds every scrolling list from one MartialSkillInfo and an optional character. Init must run
 * first, because it stores the TransformContainer that every later lookup by child path goes
 * through. The public ShowInfo resolves the character and then calls the private ShowInfo, which
 * clears all lists and refills them on each call. Rows that come from TextList are reparented into
 * several roots (knowledge, prerequisites, chokepoint, effects, moves and passives), so one list
 * feeds many sections. SetMoveUI fills one active move or child-move row, including costs that
 * depend on whether the character is in battle.
 */
using System.Collections.Generic;
using System.Text;
using Custom;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MartialDetailUI : MonoBehaviour
{
    /// <summary>
    /// Rows holding each positive property value; the list is hidden when it ends up empty.
    /// </summary>
    public ItemList mFactorList;
    /// <summary>
    /// One row per skill type, filled from the first passive move of that type.
    /// </summary>
    public ItemList mPassiveMovesList;
    /// <summary>
    /// One row per attack skill type that has normal moves, showing that type's attack distance.
    /// </summary>
    public ItemList mCounterDistanceList;

    /// <summary>
    /// Shared pool of single-line text rows; each row is moved under whichever section root needs
    /// it.
    /// </summary>
    public ItemList TextList;
    public ItemList InfoItemList;
    public ItemList MoveItemList;

    public TextMeshProUGUI FeatureText;
    public TextMeshProUGUI MartialNameText;
    public TextMeshProUGUI MartialDescText;
    public TextMeshProUGUI MartialGradeText;
    public TextMeshProUGUI MartialTypeText;
    public TextMeshProUGUI ModNameText;

    public Transform EffectRoot;
    public Transform MoveRoot;

    public GameObject CollectFlag;
    public GameObject SummaryFlag;
    public GameObject ForbidWrite;
    /// <summary>
    /// Character whose stats drive the computed values; it can stay null in editor mode, and the
    /// null paths then show base numbers or "N/A".
    /// </summary>
    private Character Chr;
    private MartialSkillInfo MartialInfo;
    private TransformContainer mContainer;

    public void Init(TransformContainer container)
    {
        // Must be set before ShowInfo, since every child lookup and every item-to-container lookup
        // goes through it.
        mContainer = container;
        TextList.Init(null);
        InfoItemList.Init(null);
        MoveItemList.Init(null);
        mFactorList.Init(null);
        mPassiveMovesList.Init(null);
        mCounterDistanceList.Init(null);
    }

    public void ShowInfo(int chrID, MartialSkillInfo martialInfo)
    {
        MartialInfo = martialInfo;
        // An unknown ID falls back to the leader, except in editor mode, where Chr may stay null
        // and the later null branches handle it.
        Chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(chrID);
        if (Chr == null && !GameTempValue.EditorMode)
        {
            Chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader();
        }
        // Chr and MartialInfo are fields because SetMoveUI reads them as well as ShowInfo.
        ShowInfo();
    }

    private void ShowInfo()
    {
        // Resets the view to the top, since a value of 1 on a vertical scrollbar or normalized
        // position is the top; without the reset, a new entry could open at the old scroll offset.
        ScrollRect scrollRect = mContainer["Scroll View"].ScrollRect;
        var verticalScrollbar = scrollRect.verticalScrollbar;
        if (verticalScrollbar != null)
        {
            verticalScrollbar.value = 1;
        }
        else
        {
            scrollRect.verticalNormalizedPosition = 1;
        }

        // All lists are cleared before any row is instantiated, because this method is called
        // again for each entry shown and only ever adds rows afterwards.
        InfoItemList.Clear(true);
        MoveItemList.Clear(true);
        TextList.Clear(true);
        mFactorList.Clear(true);
        mPassiveMovesList.Clear(true);
        mCounterDistanceList.Clear(true);

        ForbidWrite.SetActive(MartialInfo.ForbidWrite);
        CollectFlag.SetActive(SingletonMonoBehaviour<MartialSkillModel>.Instance.HasCollectMartial(MartialInfo.ID));
        SummaryFlag.SetActive(!GameTempValue.EditorMode && SingletonMonoBehaviour<TrainingRoomModel>.Instance.ContainsSummary(MartialInfo.ID));
        // Reads activeSelf right after the three SetActive calls, so the flag row shows when at
        // least one flag is on.
        mContainer["FlagRoot"].Active = ForbidWrite.activeSelf || CollectFlag.activeSelf || SummaryFlag.activeSelf;

        // The builder is reused: first for the joined type names, then, after a Clear, for each
        // property label below.
        StringBuilder sb = Util.GetStringBuilder();
        MartialNameText.text = MartialInfo.GetColorName();
        MartialDescText.text = MartialInfo.GetDesc();
        MartialGradeText.text = MartialInfo.GetGradeName();
        if (MartialInfo.ModID != 0)
        {
            Custom.Distribution.ModInfo modInfo = Custom.Distribution.ModManager.GetModInfo(MartialInfo.ModID);
            string modName = modInfo != null ? modInfo.GetName() : Singleton<LocalizationManager>.Instance.GetText(ConstText.Unknown);
            ModNameText.text = Singleton<LocalizationManager>.Instance.FormatTextID("1938", modName);
            ModNameText.gameObject.SetActive(true);
        }
        else
        {
            ModNameText.gameObject.SetActive(false);
        }

        // Joins localized type names with "、" between them but not after the last one, so types A,
        // B and C give "A、B、C".
        for (int i = 0; i < MartialInfo.TypeList.Count; i++)
        {
            MartialSkillTypeInfo typeInfo = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillTypeInfo(MartialInfo.TypeList[i]);
            sb.Append(Singleton<LocalizationManager>.Instance.GetText(typeInfo.NameID));
            if (i != MartialInfo.TypeList.Count - 1)
            {
                sb.Append("、");
            }
        }
        MartialTypeText.text = sb.ToString();
        sb.Clear();

        // Feature is used as a direct index into MartialFeatureList, so it must be a valid
        // position in that list.
        MartialFeature feature = SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.MartialFeatureList[MartialInfo.Feature];
        string featureName = Singleton<LocalizationManager>.Instance.GetText(feature.NameID);
        // Features with damage factors get the three-slot feature text; the Magical feature fills
        // both counter slots with the same text ID, while other features look up their counter and
        // countered features.
        if (feature.DamageFactorMap.Count > 0)
        {
            if (feature.ID == (int)MartialFeatureId.Magical)
            {
                FeatureText.text = Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.MartialFeatureText, featureName, Singleton<LocalizationManager>.Instance.GetText("1413"), Singleton<LocalizationManager>.Instance.GetText("1413"));
            }
            else
            {
                feature = SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.MartialFeatureList[feature.CounterFeature];
                string counterFeatureName = Singleton<LocalizationManager>.Instance.GetText(feature.NameID);
                // The original feature is indexed again here because the variable was overwritten
                // with the counter feature on the line above.
                feature = SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.MartialFeatureList[SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.MartialFeatureList[MartialInfo.Feature].BeCounterFeature];
                string beCounterFeatureName = Singleton<LocalizationManager>.Instance.GetText(feature.NameID);
                FeatureText.text = Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.MartialFeatureText, featureName, counterFeatureName, beCounterFeatureName);
            }
        }
        else
        {
            FeatureText.text = Singleton<LocalizationManager>.Instance.GetText(feature.NameID);
        }

        mContainer["Scroll View/Viewport/Content/InfoRoot/TypeRoot/PracticeFactor/Text"].TextMeshProUGUI.SetText("{0}", MartialInfo.ConversionFactor);

        if (MartialInfo.ImpactKnowledge != null)
        {
            // The knowledge section shows only when the linked knowledge ID resolves; otherwise
            // the whole root is hidden.
            KnowledgeSkillInfo skillInfo = SingletonMonoBehaviour<KnowledgeModel>.Instance.GetKnowledgeInfoByID(MartialInfo.ImpactKnowledge.KnowledgeID);
            if (skillInfo != null)
            {
                mContainer["KnowledgeRoot"].Active = true;
                // The first row states the required knowledge name and minimum level; the second
                // row shows this character's knowledge factor.
                TransformContainer itemContainer = mContainer[TextList.InstantiateItem()];
                itemContainer.TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.FormatTextID("943", skillInfo.GetName(), MartialInfo.ImpactKnowledge.MinLvl.ToString()));
                itemContainer.transform.SetParent(mContainer["KnowledgeRoot"].transform);
                itemContainer = mContainer[TextList.InstantiateItem()];
                itemContainer.transform.SetParent(mContainer["KnowledgeRoot"].transform);
                // The factor is shown times 100 with text 944 when it is at least 1 and text 945
                // below that, so 1.2 is shown as 120 and 0.8 as 80.
                float knowledgeFactor = MartialInfo.GetKnowledgeFactor(Chr);
                if (knowledgeFactor >= 1f)
                {
                    itemContainer.TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.GetText("944"), knowledgeFactor * 100f);
                }
                else
                {
                    itemContainer.TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.GetText("945"), knowledgeFactor * 100f);
                }
            }
            else
            {
                mContainer["KnowledgeRoot"].Active = false;
            }
        }
        else
        {
            mContainer["KnowledgeRoot"].Active = false;
        }

        if (MartialInfo.NormalMovesListMap != null && MartialInfo.NormalMovesListMap.Count > 0)
        {
            // Walks skill types from Weapon to Throw inclusive, in enum order, so rows follow that
            // order.
            for (int skillType = (int)MartialSkillType.Weapon; skillType <= (int)MartialSkillType.Throw; skillType++)
            {
                if (MartialInfo.NormalMovesListMap.TryGetValue(skillType, out var moveList) && moveList.Count > 0)
                {
                    MartialSkillTypeInfo typeInfo = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillTypeInfo(skillType);
                    if (typeInfo.IsAttackType)
                    {
                        // Only the first normal move of each attack type supplies the distance for
                        // that type.
                        MartialMoveInfo moveInfo = MartialInfo.GetMoveInfo(moveList[0]);
                        TransformContainer itemContainer = mContainer[mCounterDistanceList.InstantiateItem()];
                        itemContainer["Label"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.FormatTextID("1414", typeInfo.GetName());
                        int minDis = moveInfo.GetProperty(MartialMoveProperty.MinDistance);
                        int maxDis = moveInfo.GetProperty(MartialMoveProperty.MaxDistance);
                        // Equal bounds print once, so 2 and 2 give "2", while 1 and 3 give "1~3".
                        if (minDis == maxDis)
                        {
                            itemContainer["Distance"].TextMeshProUGUI.SetText("{0}", minDis);
                        }
                        else
                        {
                            itemContainer["Distance"].TextMeshProUGUI.SetText("{0}~{1}", minDis, maxDis);
                        }
                    }
                }
            }
        }
        mCounterDistanceList.gameObject.SetActive(mCounterDistanceList.Count > 0);

        //解锁条件
        string lockText = MartialInfo.GetRequirementsText();
        // Prerequisite text becomes a single row under LearnPrerequisite, and an empty string
        // hides the section.
        if (lockText.Length > 0)
        {
            TransformContainer itemContainer = mContainer[TextList.InstantiateItem()];
            itemContainer.TextMeshProUGUI.text = lockText;
            itemContainer.transform.SetParent(mContainer["LearnPrerequisite"].transform);
            mContainer["LearnPrerequisite"].SetActive(true);
        }
        else
        {
            mContainer["LearnPrerequisite"].SetActive(false);
        }

        // 破绽
        if (MartialInfo.Grade > 0 && MartialInfo.ChokepointInfos != null)
        {
            string chokePointText = MartialInfo.GetChokepointText();
            if (chokePointText.Length > 0)
            {
                TransformContainer itemContainer = mContainer[TextList.InstantiateItem()];
                itemContainer.TextMeshProUGUI.text = chokePointText;
                itemContainer.transform.SetParent(mContainer["Chokepoint"].transform);
                mContainer["Chokepoint"].Active = true;
            }
            else
            {
                mContainer["Chokepoint"].Active = false;
            }
        }
        else
        {
            mContainer["Chokepoint"].Active = false;
        }

        // 基础属性
        MartialSkillData chrMartialData = Chr?.GetMartialSkillDataByID(MartialInfo.ID);
        // When the character has not learned this skill, or there is no character, default data
        // with this skill's ID stands in, so the stat calculations below always receive data.
        if (chrMartialData == null)
        {
            chrMartialData = MartialSkillData.GetDefaultData();
            chrMartialData.ID = MartialInfo.ID;
        }

        bool effectVisible = false;
        bool moveVisible = false;

        // Basic skills skip properties, effects and moves entirely, so their lists stay empty and
        // are hidden at the end.
        if (!SingletonMonoBehaviour<MartialSkillModel>.Instance.IsBasicSkill(MartialInfo.ID))
        {
            if (Chr != null)
            {
                // Picks the attack type whose basic skill has the highest level, used for the
                // attack-based stats; ties keep the earlier type, and if no level is above 0,
                // attackType stays 0.
                int maxLv = 0;
                int attackType = 0;
                foreach (int skillType in MartialInfo.TypeList)
                {
                    MartialSkillTypeInfo typeInfo = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillTypeInfo(skillType);
                    if (typeInfo.IsAttackType)
                    {
                        MartialSkillData basicData = Chr.GetBasicMartialSkillByType(skillType);
                        if (basicData != null)
                        {
                            if (basicData.Lvl > maxLv)
                            {
                                maxLv = basicData.Lvl;
                                attackType = skillType;
                            }
                        }
                    }
                }

                // Iterates every sort ID from DefFactor up to but not including Max, so the
                // display order follows the enum; only properties with a value above 0 get a row.
                for (var sortType = MartialPropertySortID.DefFactor; sortType < MartialPropertySortID.Max; sortType++)
                {
                    string propKey = sortType.FastToString((int)sortType);
                    if (MartialInfo.Properties.TryGetValue(propKey, out var value) && value > 0)
                    {
                        TransformContainer itemContainer = mContainer[mFactorList.InstantiateItem()];
                        sb.Clear();
                        sb.Append(SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialPropertyName(propKey)).Append("：");
                        itemContainer["Name"].TextMeshProUGUI.text = sb.ToString();

                        bool isPercent = false;
                        int realValue = 0;
                        // Each property shows the raw skill value followed by the character's
                        // computed stat; the chance-type stats are divided by their property's
                        // ValueFactor and marked as a percent.
                        switch (sortType)
                        {
                            case MartialPropertySortID.DefFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcDef(Chr, chrMartialData);
                                break;
                            case MartialPropertySortID.ForceDefFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcForceDef(Chr, chrMartialData);
                                break;
                            case MartialPropertySortID.HPFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcHP(Chr, chrMartialData);
                                break;
                            case MartialPropertySortID.MPFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcMP(Chr, chrMartialData);
                                break;
                            case MartialPropertySortID.AtkFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcAtk(Chr, attackType, chrMartialData);
                                break;
                            case MartialPropertySortID.ForceAtkFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcForceAtk(Chr, attackType, chrMartialData);
                                break;
                            case MartialPropertySortID.HitChanceFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcHitChance(Chr, attackType, chrMartialData);
                                // realValue is an int, so the division drops the remainder; for
                                // example, 1234 with a factor of 100 shows as 12%.
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.HitChance).ValueFactor;
                                isPercent = true;
                                break;
                            case MartialPropertySortID.PoZhaoFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcPoZhao(Chr, attackType, chrMartialData);
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.PoZhao).ValueFactor;
                                isPercent = true;
                                break;
                            case MartialPropertySortID.ForcePenetrationFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcForcePenetration(Chr, attackType, chrMartialData);
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.ForcePenetration).ValueFactor;
                                isPercent = true;
                                break;
                            case MartialPropertySortID.DodgeFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcDodgeChance(Chr, chrMartialData);
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.DodgeChance).ValueFactor;
                                isPercent = true;
                                break;
                            case MartialPropertySortID.ParryFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcParryChance(Chr, chrMartialData);
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.ParryChance).ValueFactor;
                                isPercent = true;
                                break;
                            case MartialPropertySortID.ForceResistanceFactor:
                                realValue = SingletonMonoBehaviour<CharacterStatUtility>.Instance.CalcForceResistance(Chr, chrMartialData);
                                realValue /= SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.ForceResistance).ValueFactor;
                                isPercent = true;
                                break;
                        }
                        if (isPercent)
                        {
                            itemContainer["Value"].TextMeshProUGUI.SetText("{0}(<color=#80ff80>{1}%</color>)", value, realValue);
                        }
                        else
                        {
                            itemContainer["Value"].TextMeshProUGUI.SetText("{0}(<color=#80ff80>{1}</color>)", value, realValue);
                        }
                    }
                }
            }
            else
            {
                // Without a character, only the skill's raw property values are listed, with no
                // computed stat.
                for (var sortType = MartialPropertySortID.DefFactor; sortType < MartialPropertySortID.Max; sortType++)
                {
                    string propKey = sortType.FastToString((int)sortType);
                    if (MartialInfo.Properties.TryGetValue(propKey, out var value) && value > 0)
                    {
                        TransformContainer itemContainer = mContainer[mFactorList.InstantiateItem()];
                        sb.Clear();
                        sb.Append(SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialPropertyName(propKey)).Append("：");
                        itemContainer["Name"].TextMeshProUGUI.text = sb.ToString();
                        itemContainer["Value"].TextMeshProUGUI.SetText("{0}", value);
                    }
                }
            }

            // 特效
            int chokePointIndex = 0;
            if (chrMartialData != null)
            {
                chokePointIndex = chrMartialData.Chokepoint;
            }

            if (MartialInfo.AttackEffectList != null)
            {
                // Attack effects are red with sprite index 1; defence effects below are green with
                // sprite index 0. Effects without a name are skipped.
                foreach (var effect in MartialInfo.AttackEffectList)
                {
                    if (!string.IsNullOrEmpty(effect.Name))
                    {
                        // The pooled list is returned when the using block ends, so texts must not
                        // be kept past it.
                        using (ListPool<string>.Block(out List<string> texts))
                        {
                            effectVisible = true;
                            effect.GetDesc(MartialInfo, chokePointIndex, texts);

                            TransformContainer itemContainer = mContainer[InfoItemList.InstantiateItem()];
                            itemContainer["SubRoot"].Active = false;
                            itemContainer.transform.SetParent(EffectRoot);
                            itemContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.Format("<color=#ff0000>{0}</color><sprite=\"icon_sword_shield\" index=1 color=#ff0000>", effect.Name);

                            // Only round-based cooldowns show the cooldown root; a cooldown of 0
                            // or less shows text 883 instead of a number.
                            if (effect.CooldownType == EffectCooldownType.Round)
                            {
                                itemContainer["CDRoot"].Active = true;
                                if (effect.Cooldown > 0)
                                {
                                    itemContainer["Cooldown"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.GetText(ConstText.MoveCDText), effect.Cooldown);
                                }
                                else
                                {
                                    itemContainer["Cooldown"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText("883");
                                }
                            }
                            else
                            {
                                itemContainer["CDRoot"].Active = false;
                            }

                            // GetDesc must produce at least one line; the first line goes into
                            // Desc, and each further line becomes its own TextList row under
                            // TextRoot.
                            itemContainer["Desc"].TextMeshProUGUI.text = texts[0];
                            itemContainer["TextRoot"].Active = texts.Count > 1;
                            for (int j = 1; j < texts.Count; j++)
                            {
                                TransformContainer textContainer = mContainer[TextList.InstantiateItem()];
                                textContainer.transform.SetParent(itemContainer["TextRoot"].transform);
                                textContainer.TextMeshProUGUI.text = texts[j];
                            }
                        }
                    }
                }
            }

            if (MartialInfo.DefenceEffectList != null)
            {
                foreach (var effect in MartialInfo.DefenceEffectList)
                {
                    if (!string.IsNullOrEmpty(effect.Name))
                    {
                        using (ListPool<string>.Block(out List<string> texts))
                        {
                            effectVisible = true;
                            effect.GetDesc(MartialInfo, chokePointIndex, texts);

                            TransformContainer itemContainer = mContainer[InfoItemList.InstantiateItem()];
                            itemContainer["SubRoot"].Active = false;
                            itemContainer.transform.SetParent(EffectRoot);
                            itemContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.Format("<color=#00ff00>{0}</color><sprite=\"icon_sword_shield\" index=0 color=#00ff00>", effect.Name);

                            if (effect.CooldownType == EffectCooldownType.Round)
                            {
                                itemContainer["CDRoot"].Active = true;
                                if (effect.Cooldown > 0)
                                {
                                    itemContainer["Cooldown"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.GetText(ConstText.MoveCDText), effect.Cooldown);
                                }
                                else
                                {
                                    itemContainer["Cooldown"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText("883");
                                }
                            }
                            else
                            {
                                itemContainer["CDRoot"].Active = false;
                            }

                            itemContainer["Desc"].TextMeshProUGUI.text = texts[0];
                            itemContainer["TextRoot"].Active = texts.Count > 1;
                            for (int j = 1; j < texts.Count; j++)
                            {
                                TransformContainer textContainer = mContainer[TextList.InstantiateItem()];
                                textContainer.transform.SetParent(itemContainer["TextRoot"].transform);
                                textContainer.TextMeshProUGUI.text = texts[j];
                            }
                        }
                    }
                }
            }

            // 武功招式
            for (int skillType = (int)MartialSkillType.Weapon; skillType <= (int)MartialSkillType.Throw; skillType++)
            {
                if (MartialInfo.ActiveMovesListMap.TryGetValue(skillType, out var moveList) && moveList.Count > 0)
                {
                    foreach (var moveId in moveList)
                    {
                        MartialMoveInfo moveInfo = MartialInfo.GetMoveInfo(moveId);
                        // Moves flagged HideDetail get no row and do not count toward showing
                        // MoveRoot.
                        if (!moveInfo.HideDetail)
                        {
                            moveVisible = true;
                            using (ListPool<string>.Block(out List<string> texts))
                            {
                                TransformContainer itemContainer = mContainer[MoveItemList.InstantiateItem()];
                                moveInfo.GetActiveDesc(MartialInfo, Chr, texts);
                                SetMoveUI(itemContainer, moveInfo, false, MoveRoot, texts);

                                bool childVisible = false;
                                if (moveInfo.ChildMoveList != null && moveInfo.ChildMoveList.Count > 0)
                                {
                                    foreach (var childInfo in moveInfo.ChildMoveList)
                                    {
                                        MartialMoveInfo childMoveInfo = MartialInfo.GetMoveInfo(childInfo.ID);
                                        if (childMoveInfo == null)
                                        {
                                            continue;
                                        }
                                        if (!childInfo.Show)
                                        {
                                            continue;
                                        }

                                        childVisible = true;
                                        // The same pooled list is reused for each child, so it is
                                        // cleared before every GetActiveDesc call.
                                        texts.Clear();
                                        TransformContainer childContainer = mContainer[InfoItemList.InstantiateItem()];
                                        childContainer["SubRoot"].Active = false;
                                        childMoveInfo.GetActiveDesc(MartialInfo, Chr, texts);
                                        SetMoveUI(childContainer, childMoveInfo, true, itemContainer["SubRoot"].transform, texts);
                                    }
                                }
                                // SubRoot shows only when at least one child was actually added.
                                itemContainer["SubRoot"].Active = childVisible;
                            }
                        }
                    }
                }
                // Only the first passive move of each type is described; each line of its text
                // becomes a row parented under that passive item.
                if (MartialInfo.PassiveMovesListMap.TryGetValue(skillType, out moveList) && moveList.Count > 0)
                {
                    MartialMoveInfo moveInfo = MartialInfo.GetMoveInfo(moveList[0]);
                    TransformContainer itemContainer = mContainer[mPassiveMovesList.InstantiateItem()];
                    using (ListPool<string>.Block(out List<string> texts))
                    {
                        moveInfo.GetPassiveDesc(MartialInfo, Chr, texts);
                        foreach (var text in texts)
                        {
                            TransformContainer textContainer = mContainer[TextList.InstantiateItem()];
                            textContainer.transform.SetParent(itemContainer.transform);
                            textContainer.TextMeshProUGUI.text = text;
                        }
                    }
                }
            }
        }
        // Section visibility is set last, from row counts and the flags gathered above, so empty
        // sections never show.
        mFactorList.gameObject.SetActive(mFactorList.Count > 0);
        EffectRoot.gameObject.SetActive(effectVisible);
        MoveRoot.gameObject.SetActive(moveVisible);
        mPassiveMovesList.gameObject.SetActive(mPassiveMovesList.Count > 0);
    }

    /// <summary>
    /// Fills one move row and parents it under the given parent. Top-level moves show the one-time
    /// flag, costs, cooldown and cast area unless they are hidden in battle; child moves only hide
    /// their cooldown root. Both kinds get the description lines.
    /// </summary>
    private void SetMoveUI(TransformContainer container, MartialMoveInfo moveInfo, bool isChildMove, Transform parent, List<string> texts)
    {
        // Move names come from the skill's language data keyed by the move ID as a string, so each
        // move needs an entry there.
        LanguageData languageData = MartialInfo.GetLanguageData()[moveInfo.ID.ToString()];
        container.transform.SetParent(parent);
        container["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.Format("<color=#00ffff>{0}</color>", languageData.GetText("Name"));
        if (!isChildMove)
        {
            container["OneTimeUseText"].Active = moveInfo.UseOnce;
            if (!moveInfo.HideInBattle)
            {
                if (Chr != null)
                {
                    int cost = 0;

                    //消耗显示扣除了真气再显示, 直接获取战斗中的显示
                    BattleEntity entity = BattleManager.Instance.GetEntityByChrID(Chr.ID);
                    if (entity != null)
                    {
                        cost = entity.GetFinalMPCost(MartialInfo.ID, moveInfo);
                    }
                    else
                    {
                        // Outside battle, the cost is estimated as MPCost × BaseManaCost × (1 +
                        // MPCostFactor × 0.01) × the grade's table factor, then truncated. For
                        // example, 2 × 10 × 1.5 × 1 gives 30.
                        int chrBaseManaCost = Chr.GetCurrentValue(CharacterPropertyType.BaseManaCost);
                        float fCost = moveInfo.GetFloatProperty(MartialMoveProperty.MPCost) * chrBaseManaCost;
                        // Grade is used as a direct index into MPCostFactorTable.
                        float costFactor = SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.MPCostFactorTable[MartialInfo.Grade];
                        fCost *= (1 + Chr.GetCurrentValue(CharacterPropertyType.MPCostFactor) * 0.01f) * costFactor;
                        cost = (int)fCost;
                    }
                    // A cost of 0 or less shows the "none" text instead of a number.
                    if (cost > 0)
                    {
                        container["MP"].TextMeshProUGUI.SetText("{0}", cost);
                    }
                    else
                    {
                        container["MP"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText);
                    }
                }
                else
                {
                    // Without a character, only whether the move costs MP can be known, so a
                    // positive base cost shows "N/A".
                    float fCost = moveInfo.GetFloatProperty(MartialMoveProperty.MPCost);
                    if (fCost > 0)
                    {
                        container["MP"].TextMeshProUGUI.text = "N/A";
                    }
                    else
                    {
                        container["MP"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText);
                    }
                }
                int spCost = moveInfo.GetProperty(MartialMoveProperty.SPCost);
                if (spCost > 0)
                {
                    container["SP"].TextMeshProUGUI.SetText("{0}", spCost);
                }
                else
                {
                    container["SP"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText);
                }
                //攻击冷却
                int cdTime = moveInfo.GetProperty(MartialMoveProperty.CDTime);
                if (cdTime > 0)
                {
                    container["MoveCoolDown"].TextMeshProUGUI.SetText("{0}", cdTime);
                }
                else
                {
                    container["MoveCoolDown"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText);
                }

                // Fills the target, area and distance texts for this move.
                moveInfo.SetCastAreaTexts(container["Target"].TextMeshProUGUI, container["Area"].TextMeshProUGUI, container["Distance"].TextMeshProUGUI);
                container["BaseDataRoot"].Active = true;
            }
            else
            {
                container["BaseDataRoot"].Active = false;
            }
        }
        else
        {
            container["CDRoot"].Active = false;
        }

        // Requires at least one description line; extra lines become TextList rows, and TextRoot
        // shows only when there is more than one line.
        container["Desc"].TextMeshProUGUI.text = texts[0];
        for (int j = 1; j < texts.Count; j++)
        {
            TransformContainer itemContainer = mContainer[TextList.InstantiateItem()];
            itemContainer.transform.SetParent(container["TextRoot"].transform);
            itemContainer.TextMeshProUGUI.text = texts[j];
        }
        container["TextRoot"].Active = texts.Count > 1;
    }
}
