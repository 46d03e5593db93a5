/*
 * SmallMapMark is one icon on a small-map region tile. A left click on an Exit mark reopens the
 * small map for the tile's map, and any other mark passes the click on to its tile. The ToolTip
 * override builds localized hover text from the mark's Type and its runtime data fields, then
 * opens a unique tooltip panel with that text. SmallMapUIItem owns and orders these marks by the
 * numeric value of their Type.
 */
using System.Collections.Generic;
using System.Text;
using Custom;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Values run from 1 to 10 in declaration order, and SmallMapUIItem.AddMapMark sorts by this
/// number, so reordering members changes where icons sit in a tile's row.
/// </summary>
public enum SmallMapMarkType
{
    PlayerPosition = 1, //主角
    Temporary, //临时标记
    House, //房产
    Abuilding, //建筑
    Clearing, //据点 聚落
    Harbour, //码头
    Bounty,  //悬红
    Quest, //任务
    RandomQuest, //大随机
    Exit, //官道出口
}

public class SmallMapMark : ToolTip, IPointerClickHandler
{
    public SmallMapMarkType Type;
    [System.NonSerialized]
    public int HouseId;
    [System.NonSerialized]
    public List<string> QuestIds = null;

    [System.NonSerialized]
    public List<int> RandomQuestIds = null;

    [System.NonSerialized]
    public List<BountyData> BountyDatas = null;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // AddMapMark parents marks to MapMarkRoot, so the owning tile is expected two levels
            // up.
            var mapItemUI = transform.parent.parent.GetComponent<SmallMapUIItem>();
            if (Type == SmallMapMarkType.Exit)
            {
                // Sets the small map panel to Show mode for this tile's MapID, then refreshes the
                // unique panel so it redraws with those arguments.
                PanelSmallMap.SetArgs(SmallMapMode.Show, mapItemUI.MapID, null, true);
                UIManager.Instance.RefreshUniquePanel(PanelEnum.SmallMap);
            }
            else
            {
                // Forwarding makes clicking a non-exit mark behave like clicking the region tile,
                // which broadcasts SmallMap.OnRegionClicked.
                mapItemUI.OnPointerClick(eventData);
            }
        }
    }

    public override void ShowPanel()
    {
        string text = string.Empty;
        switch (Type)
        {
            case SmallMapMarkType.PlayerPosition:
                text = Singleton<LocalizationManager>.Instance.GetText("1965");
                break;
            case SmallMapMarkType.Temporary:
                text = Singleton<LocalizationManager>.Instance.GetText("1966");
                break;
            case SmallMapMarkType.House:
                var houseData = HouseModel.Instance.GetHouseByBuildingID(HouseId);
                // A missing house record and a house with no resolvable owner both fall back to
                // text 1238 filled with the NoneText entry.
                if (houseData != null)
                {
                    var chr = CharacterModel.Instance.GetChrByID(houseData.OwnerChrID);
                    if (chr != null)
                    {
                        text = Singleton<LocalizationManager>.Instance.FormatTextID("1238", chr.GetName());
                    }
                    else
                    {
                        text = Singleton<LocalizationManager>.Instance.FormatTextID("1238", Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText));
                    }
                }
                else
                {
                    text = Singleton<LocalizationManager>.Instance.FormatTextID("1238", Singleton<LocalizationManager>.Instance.GetText(ConstText.NoneText));
                }
                break;
            case SmallMapMarkType.Abuilding:
                text = Singleton<LocalizationManager>.Instance.GetText("1969");
                break;
            case SmallMapMarkType.Clearing:
                text = Singleton<LocalizationManager>.Instance.GetText("1970");
                break;
            case SmallMapMarkType.Harbour:
                text = Singleton<LocalizationManager>.Instance.GetText("1967");
                break;
            case SmallMapMarkType.Bounty:
                // The builder is taken from Util's pool and handed back after ToString. Each entry
                // becomes a cyan title line, a description line and a blank line.
                StringBuilder bountyBuilder = Util.GetStringBuilder();
                foreach (var bountyData in BountyDatas)
                {
                    string title = Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.BountyTraceTitle, bountyData.TargetName);
                    string desc = bountyData.GetDesc();
                    // For example, title "A" and description "B" append
                    // "<color=#00ffff>A</color>\nB\n\n".
                    bountyBuilder.Append(Singleton<LocalizationManager>.Instance.Format("<color=#00ffff>{0}</color>\n{1}\n\n", title, desc));
                }
                text = bountyBuilder.ToString();
                Util.RecycleStringBuiler(bountyBuilder);
                break;
            case SmallMapMarkType.RandomQuest:
                StringBuilder randomQuestBuilder = Util.GetStringBuilder();
                foreach (var questId in RandomQuestIds)
                {
                    RandomQuestData questData = RandomQuestModel.Instance.GetQuestData(questId);
                    // The static info is looked up through the instance's InfoID, whereas the
                    // Quest case below uses the same quest ID for both data and info.
                    RandomQuestInfo questInfo = RandomQuestModel.Instance.GetQuestInfo(questData.InfoID);
                    string name = Util.MatchAndFormatRandomQuestText(questInfo.GetTraceTitle(), questData);
                    string desc = RandomQuestModel.Instance.GetTraceDesc(questData);
                    randomQuestBuilder.Append(Singleton<LocalizationManager>.Instance.Format("<color=#00ffff>{0}</color>\n{1}\n\n", name, desc));
                }
                text = randomQuestBuilder.ToString();
                Util.RecycleStringBuiler(randomQuestBuilder);
                break;
            case SmallMapMarkType.Quest:
                StringBuilder questBuilder = Util.GetStringBuilder();
                foreach (var questId in QuestIds)
                {
                    QuestData questData = QuestModel.Instance.GetQuestData(questId);
                    QuestInfo questInfo = QuestModel.Instance.GetQuestInfo(questId);
                    string name = questInfo.GetName();
                    // Shows the description of the quest's current stage, with variables
                    // substituted by Util.ReplaceVariable.
                    string desc = Util.ReplaceVariable(questInfo.GetStageText(questData.Stage, "Desc"));
                    questBuilder.Append(Singleton<LocalizationManager>.Instance.Format("<color=#00ffff>{0}</color>\n{1}\n\n", name, desc));
                }
                text = questBuilder.ToString();
                Util.RecycleStringBuiler(questBuilder);
                break;
            case SmallMapMarkType.Exit:
                // The exit tooltip names the map of the owning tile, the same MapID that a click
                // on this mark opens.
                var mapItemUI = transform.parent.parent.GetComponent<SmallMapUIItem>();
                var mapInfo = MapModel.Instance.GetMapInfo(mapItemUI.MapID);
                text = Singleton<LocalizationManager>.Instance.FormatTextID("1230", mapInfo.GetName());
                break;
        }

        var wnd = UIManager.Instance.OpenUnique(mPanelEnum, text);
        // The window's ID is stored so the ToolTip base can track the open tooltip panel.
        PanelID = wnd.PanelID;
        ShowAtFixedPosition(wnd);
    }
}
