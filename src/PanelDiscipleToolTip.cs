/*
 * Tooltip for a character, taken as a Character in args[0], with two bools in args[1] and args[2]
 * that show or hide the click hints. It shows stamina and food divided by each property's
 * ValueFactor, mood, location, dispatch status and rank. An extra section appears only when the
 * character is injured, has low mood or carries modifiers that lower mood. Refresh simply runs
 * Show again with new args.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using TMPro;

public class PanelDiscipleToolTip : PanelBase
{
    public TextMeshProUGUI StaminaText;
    public TextMeshProUGUI FoodText;
    public TextMeshProUGUI MoodText;
    public TextMeshProUGUI ChrNameText;
    public TextMeshProUGUI PosText;
    public TextMeshProUGUI StatusText;
    public TextMeshProUGUI RankText;
    public GameObject     InjuryTip;
    public GameObject     MoodTip;
    public GameObject     ClickTip1;
    public GameObject     ClickTip2;

    public ItemList MoodModifierNameList;
    private Character mChr;
    public override void Init(params object[] args)
    {
        MoodModifierNameList.Init(null);
    }

    public override void Show(params object[] args)
    {
        mChr = args[0] as Character;
        ChrNameText.text = mChr.GetName();
        var info = SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.Stamina);
        // Raw stored values are divided by the property's ValueFactor for display.
        var value = mChr.GetCurrentValue(CharacterPropertyType.Stamina) / info.ValueFactor;
        StaminaText.SetText("{0}", value);
        
        info = SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(CharacterPropertyType.Hunger);
        value = mChr.GetCurrentValue(CharacterPropertyType.Hunger) / info.ValueFactor;
        FoodText.SetText("{0}", value);
        mChr.GetStatText(CharacterPropertyType.Mood, MoodText);

        var entityData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityByChrID(mChr.ID);
        
        // Location reads as unknown when the character has no map entity, stands on the hidden
        // map, or either map or region info is missing.
        if (entityData != null && entityData.LocationID != SingletonMonoBehaviour<MapModel>.Instance.mGameData.HiddenMapID)
        {
            var mapInfo = SingletonMonoBehaviour<MapModel>.Instance.GetMapInfo(entityData.LocationID);
            var regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(entityData.LocationID, entityData.RegionID);
            
            if (regionInfo != null && mapInfo != null)
            {
                PosText.text = mapInfo.GetName() + regionInfo.GetName();
            }
            else
            {
                PosText.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.UnknownPos);
            }
        }
        else
        {
            PosText.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.UnknownPos);
        }
        
        
        var workData = SingletonMonoBehaviour<SchoolModel>.Instance.GetWorkData(mChr.ID);
        
        // Status is the name of the work data's dispatch kind, or unknown when the character has
        // no work data.
        if (workData != null)
        {
            var dispatchInfo = SingletonMonoBehaviour<CharacterModel>.Instance.GetDispatchInfo((int)workData.Dispatch);
            StatusText.text = dispatchInfo.GetName();
        }
        else
        {
            StatusText.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.Unknown);
        }

        RankText.text = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillRankName(mChr.GetRank());

        bool isInjury = false;

        // One injury with status Injury is enough to show the tip; a null map counts as uninjured.
        if (mChr.InjuryMap != null)
        {
            foreach (var pair in mChr.InjuryMap)
            {
                if (pair.Value.Status == InjuryStatus.Injury)
                {
                    isInjury = true;
                    break;
                }
            }
        }
        
        InjuryTip.SetActive(isInjury);
        // Low mood means the current value is at or below the MoodLowThreshold constant.
        MoodTip.SetActive(mChr.GetCurrentValue(CharacterPropertyType.Mood) <= SingletonMonoBehaviour<CharacterModel>.Instance.GetConstantValue("MoodLowThreshold"));

        MoodModifierNameList.Clear();
        using var _ = ListPool<string>.Block(out var ModifierIDList);
        mChr.GetAllModifierInfoIDList(ModifierIDList);
        
        // Each modifier is listed at most once, at its first property that lowers mood (negative
        // value, read with a null argument).
        foreach (var id in ModifierIDList)
        {
            var modifierInfo = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(id);
            if (modifierInfo.Properties != null)
            {
                foreach (var pro in modifierInfo.Properties)
                {
                    if (pro.property == CharacterPropertyType.Mood &&
                        pro.Value.GetFloatValue(null) < 0)

                    {
                        var container = mContainer[MoodModifierNameList.InstantiateItem()];
                        container.TextMeshProUGUI.text = modifierInfo.GetText("Name");
                        break;
                    }
                }
            }
        }

        // The extra section is shown only if at least one of the three parts has content.
        if (InjuryTip.activeSelf || MoodTip.activeSelf || MoodModifierNameList.Count > 0)
        {
            mContainer["Root/ExtraRoot"].Active = true;
        }
        else
        {
            mContainer["Root/ExtraRoot"].Active = false;
        }
        
        // These casts fail unless the caller passes bools in args[1] and args[2].
        ClickTip1.SetActive((bool)args[1]);
        ClickTip2.SetActive((bool)args[2]);
    }

    public override void Refresh(params object[] args)
    {
        Show(args);
    }

    public override void Hide()
    {
    }

    public override void UnInit()
    {
    }
}
