/*
 * Shows a detail panel for the map entity the player is interacting with, and lets them act on it.
 * Show and Refresh read the entity from MapModel and fill the basic-info tab: description, and for
 * characters age, health, rank, equipment and favor. They also fill a shared list of clickable
 * interaction rows. That list is redrawn in one of three modes: the main list (quest, general and
 * special interactions), the inquiry list, or a caller-supplied custom list set through SetArgs.
 * Each row's UIInteraction is cached in UIInteractionMap, and every click goes through
 * OnInteraction(UIInteraction). Event listeners are added in Show and removed in Hide, and the
 * social tab lists contact records that update live from character events.
 */
using Custom;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelEntityDetail : PanelBase
{
    /// <summary>
    /// Holds the data for one custom list. There is a single static instance, so a later SetArgs
    /// call replaces what an earlier one supplied.
    /// </summary>
    public class UIArgs
    {
        public string Content;
        public List<object> ItemList;
        public Func<object, string> DisplayFunc;
        public Action<object> Callback;

        /// <summary>
        /// Clears ItemList in place instead of replacing it, so ItemList must already exist;
        /// SetArgs creates it before the first Reset.
        /// </summary>
        public void Reset()
        {
            Content = null;
            ItemList.Clear();
            DisplayFunc = null;
            Callback = null;
        }
    }

    public ItemList mEquipList;

    public ItemList mInteractionList;

    public TMPro.TextMeshProUGUI FavorDegreeText;

    public TMPro.TextMeshProUGUI HatredText;

    public TMPro.TextMeshProUGUI TitleText;

    public TMPro.TextMeshProUGUI RankText;

    public TMPro.TextMeshProUGUI InteractionText;

    public Transform BackBtnTrans;

    public ItemList mExperiencetemList;

    public ScrollRect InteractionScrollRect;

    public ScrollRect mExperienceScrollRect;

    /// <summary>
    /// Static info looked up by the entity's InfoID; it supplies interaction names and the inquiry
    /// list. Cleared in Hide.
    /// </summary>
    private MapEntityInfo mEntityInfo;

    /// <summary>
    /// The entity taken from MapModel.InteractingEntity when the panel is shown or refreshed.
    /// Nearly every method reads it, so they may only run between ShowInfo and Hide.
    /// </summary>
    private MapEntityData mEntityData;

    /// <summary>
    /// Maps a row transform's instance ID to its UIInteraction component. A row is registered the
    /// first time it is filled, so reused rows keep their click handler and only have their Type
    /// and IDs overwritten. The dictionary comes from a pool in Init and goes back in UnInit.
    /// </summary>
    private Dictionary<int, UIInteraction> UIInteractionMap;

    private CharacterImageItem mCharacterImageItem;

    /// <summary>
    /// True while the main list is on screen, and false after the inquiry or custom list replaces
    /// it. UpdateInteractions checks it so an update event does not overwrite a sub-list.
    /// </summary>
    private bool ShowingInteractions;

    /// <summary>
    /// Cached so every ScrollToBottom run yields the same instance.
    /// </summary>
    private WaitForEndOfFrame WaitForEndOfFrame = new WaitForEndOfFrame();

    #region SetArgs
    /// <summary>
    /// Shared by every instance of the panel. It is filled by SetArgs and read by
    /// ShowCustomInteractionList and the Custom click case.
    /// </summary>
    private static UIArgs Args;

    /// <summary>
    /// Replaces the custom list contents, then broadcasts the event. The event reaches the panel
    /// only while it is shown, since Show adds the listener and Hide removes it. AddRange copies
    /// the entries into Args.ItemList, so the caller may reuse its own list afterwards; a null
    /// itemList makes AddRange throw.
    /// </summary>
    public static void SetArgs(string content, List<object> itemList, Func<object, string> displayFunc, Action<object> callback)
    {
        if (Args == null)
        {
            Args = new UIArgs()
            {
                ItemList = new List<object>(),
            };
        }
        Args.Reset();
        Args.Content = content;
        Args.ItemList.AddRange(itemList);
        Args.DisplayFunc = displayFunc;
        Args.Callback = callback;
        EventDispatcher.Broadcast("EntityDetail.ShowCustomList");
    }
    #endregion

    public override void Init(params object[] args)
    {
        // Must happen before any list is drawn, because every Show* method registers rows in this
        // map.
        UIInteractionMap = DictionaryPool<int, UIInteraction>.Get();

        mEquipList.Init();
        mInteractionList.Init();
        mExperiencetemList.Init();

        mContainer["CloseBtn"].SetButtonOnClick(OnCloseBtn);
        mContainer["BackBtn"].SetButtonOnClick(OnBackBtn);
        mContainer["BasicInfoToggle"].SetToggleOnValueChanged(OnBasicInfoToggleValueChanged);
        mContainer["SocialToggle"].SetToggleOnValueChanged(OnSocialToggleValueChanged);
        // As in the prefab, the two tabs are one group, so one tab is on at a time.
        var tabGroup = mContainer[mContainer["BasicInfoToggle"].transform.parent].ToggleGroup;
        mContainer["BasicInfoToggle"].Toggle.group = tabGroup;
        mContainer["SocialToggle"].Toggle.group = tabGroup;
        // Passed to the character image item below. It opens the character detail panel with a
        // one-element list holding the target. During the overture it opens with ReadOnly access
        // instead of Normal.
        Action callback = () =>
        {
            using (ListPool<int>.Block(out List<int> infoRootChrList))
            {
                infoRootChrList.Add(mEntityData.TargetID);
                if (GameTempValue.IsOverture == false)
                {
                    UIManager.Instance.OpenUnique(PanelEnum.CharacterDetailWithList, infoRootChrList, mEntityData.TargetID, UIAccess.Normal);
                }
                else
                {
                    UIManager.Instance.OpenUnique(PanelEnum.CharacterDetailWithList, infoRootChrList, mEntityData.TargetID, UIAccess.ReadOnly);
                }
            }
        };
        mCharacterImageItem = CharacterImageItem.Get(transform.Find("InfoRoot/CharacterInfo"), 1f, callback);
    }

    /// <summary>
    /// Returns the pooled dictionary. After this call the map must not be used, so Show must not
    /// run again without Init.
    /// </summary>
    public override void UnInit()
    {
        DictionaryPool<int, UIInteraction>.Recycle(UIInteractionMap);
        mCharacterImageItem.Dispose();
    }

    public override void Refresh(params object[] args)
    {
        ShowInfo();
    }

    /// <summary>
    /// Undoes everything Show set up. It clears the entity references, removes each listener Show
    /// added, and stops a pending ScrollToBottom coroutine.
    /// </summary>
    public override void Hide()
    {
        mEntityInfo = null;
        mEntityData = null;
        EventDispatcher.RemoveListener("EntityDetail.UpdateInteractions", UpdateInteractions);
        EventDispatcher.RemoveListener("EntityDetail.UpdateFavor", OnUpdateFavor);
        EventDispatcher.RemoveListener("EntityDetail.UpdateHatred", OnUpdateHatred);
        EventDispatcher.RemoveListener("EntityDetail.ShowInquiryList", ShowInquiryList);
        EventDispatcher.RemoveListener("EntityDetail.ShowCustomList", ShowCustomInteractionList);
        EventDispatcher.RemoveListener<string>("EntityDetail.RefreshDesc", RefreshDesc);
        EventDispatcher.RemoveListener<int>("EntityDetail.OnInteraction", OnInteraction);
        EventDispatcher.RemoveListener<int, SocialRecord>("Character.AddContactRecord", AddExperience);
        EventDispatcher.RemoveListener<int>("Character.RemoveFirstContactRecord", RemoveFirstExperience);
        StopAllCoroutines();
    }

    /// <summary>
    /// Draws first and subscribes afterwards, so the subscribed events always find mEntityData set.
    /// </summary>
    public override void Show(params object[] args)
    {
        ShowInfo();
        EventDispatcher.AddListener("EntityDetail.UpdateInteractions", UpdateInteractions);
        EventDispatcher.AddListener("EntityDetail.UpdateFavor", OnUpdateFavor);
        EventDispatcher.AddListener("EntityDetail.UpdateHatred", OnUpdateHatred);
        EventDispatcher.AddListener("EntityDetail.ShowInquiryList", ShowInquiryList);
        EventDispatcher.AddListener("EntityDetail.ShowCustomList", ShowCustomInteractionList);
        EventDispatcher.AddListener<string>("EntityDetail.RefreshDesc", RefreshDesc);
        EventDispatcher.AddListener<int>("EntityDetail.OnInteraction", OnInteraction);
        EventDispatcher.AddListener<int, SocialRecord>("Character.AddContactRecord", AddExperience);
        EventDispatcher.AddListener<int>("Character.RemoveFirstContactRecord", RemoveFirstExperience);
    }

    public void OnCloseBtn()
    {
        UIManager.Instance.Close(this);
    }

    private void OnBackBtn()
    {
        ShowInteractions(true);
    }

    /// <summary>
    /// Redraws only when the broadcast id matches this panel's entity; events for other entities
    /// are ignored.
    /// </summary>
    private void RefreshDesc(string entityID)
    {
        if (mEntityData.ID == entityID)
        {
            ShowDesc();
        }
    }

    /// <summary>
    /// Called from both Show and Refresh. It forces the basic-info tab on and redraws the whole
    /// panel from the current interacting entity. For characters it also loads mSocialData, which
    /// the social tab reads later.
    /// </summary>
    private void ShowInfo()
    {
        mEntityData = MapModel.Instance.InteractingEntity;
        mEntityInfo = MapEntityModel.Instance.GetEntityInfo(mEntityData.InfoID);

        //默认基础信息
        mContainer["BasicInfoToggle"].Toggle.isOn = true;

        //处理人物好感度信息
        if (mEntityData.GetEntityType() == MapEntityType.Character)
        {
            // Loaded only in the character branch; for other entity types the social tab that
            // reads it is hidden.
            mSocialData = SingletonMonoBehaviour<SocialContactModel>.Instance.GetSocialData(mEntityData.TargetID);
            mContainer["SocialToggle"].Active = true;
            mContainer["FavorAndHatredRoot"].Active = true;
            UpdateFavor();
            UpdateHatred();
        }
        else
        {
            mContainer["FavorAndHatredRoot"].Active = false;
            mContainer["SocialToggle"].Active = false;
        }

        // Passing true scrolls the interaction list back to the top on every open or refresh.
        ShowInteractions(true);
        TitleText.text = mEntityData.GetFullName();
        ShowDesc();
    }

    /// <summary>
    /// Fills the basic-info tab. For characters it shows the portrait, age, health, rank, equipment
    /// and the no-clothes mask. For other entities it hides all of those and shows only an
    /// EnvironmentObj sprite, when one exists.
    /// </summary>
    private void ShowDesc()
    {
        //处理基础信息
        string desc = mEntityData.GetDesc();
        mContainer["Introduction"].TextMeshProUGUI.text = desc;

        //处理付随信息
        if (mEntityInfo.Type == MapEntityType.Character)
        {
            var chr = mEntityData.GetTarget<Character>();
            var genderInfo = chr.GetGenderInfo();
            //处理年龄与状态
            mContainer["Age"].SetActive(true);
            mContainer["Satus"].SetActive(true);
            int age = chr.GetRealAge();

            mContainer["CustomSP"].Active = false;
            mContainer["CharacterInfo"].Active = true;
            mCharacterImageItem.SetCharacterImageSet(chr, false);


            //处理内容切换
            string personText;
            // The leader is addressed with the localized "You" text; any other character gets the
            // person text from their gender info. The same prefix starts the age, health, rank,
            // equipment and no-clothes lines.
            if (chr.ID == CharacterModel.Instance.mUserData.LeaderChrID)
            {
                personText = Singleton<LocalizationManager>.Instance.GetText(ConstText.You);
            }
            else
            {
                personText = Singleton<LocalizationManager>.Instance.GetText(genderInfo.PersonID);
            }

            string ageDesc = Singleton<LocalizationManager>.Instance.GetAgeDesc(age);
            mContainer["Age"].TextMeshProUGUI.SetText(personText + ageDesc);
            mContainer["Satus"].TextMeshProUGUI.SetText(personText +  chr.GetHealthDesc());

            // Rank is shown for every gender except Animal and Robot.
            if (genderInfo.ID != (int)GenderType.Animal && genderInfo.ID != (int)GenderType.Robot)
            {
                RankText.gameObject.SetActive(true);
                string rankStr = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillRankName(chr.GetRank());
                RankText.SetText(Singleton<LocalizationManager>.Instance.Format(Singleton<LocalizationManager>.Instance.GetText(ConstText.RankDesc), personText, rankStr));
            }
            else
            {
                RankText.gameObject.SetActive(false);
            }

            //处理装备信息
            var equipmentMap = chr.EquipMap;
            // The mask appears for a human whose equipment map is missing or has no entry under
            // the Body (clothes) slot.
            if (chr.IsHuman() && (equipmentMap == null || equipmentMap.ContainsKey((int)EquipmentPosition.Body) == false))
            {
                mContainer["NoClothMask"].Active = true;
                mContainer["NoClothMask"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.NoClothText, personText);
            }
            else
            {
                mContainer["NoClothMask"].Active = false;
            }
            // mEquipList is cleared only when it is about to be refilled. When the map is empty or
            // missing, the list is hidden instead.
            if (equipmentMap != null && equipmentMap.Count > 0)
            {
                mEquipList.Clear();
                mContainer["EquipList"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.Format(Singleton<LocalizationManager>.Instance.GetText(ConstText.EntityEuqipText), personText));
                mEquipList.gameObject.SetActive(true);
                // Walks the game-data slot table rather than the character's map, so rows follow
                // that table's order. A slot gives a row only when the character has an item there
                // and its item info is found.
                foreach (var equipInfo in ItemModel.Instance.mGameData.equipmentPositionInfos)
                {
                    if (equipmentMap.TryGetValue(equipInfo.ID, out int itemID))
                    {
                        var itemData = ItemModel.Instance.GetItemDataByID(itemID);
                        if (ItemModel.Instance.TryGetItemInfo(itemData.InfoID, out var itemInfo))
                        {
                            var equipTypeInfo = ItemModel.Instance.GetEquipmentTypeInfo(itemInfo.GetEquipType());
                            var qualityInfo = ItemModel.Instance.GetQualityInfo(itemData.GetProperty(ItemProperty.Quality));
                            var container = mContainer[mEquipList.InstantiateItem()];
                            container.TextMeshProUGUI.text =
                                Singleton<LocalizationManager>.Instance.Format(equipTypeInfo.ShowFormatTextID, itemData.GetName(), qualityInfo.GetName());
                        }
                    }
                }
            }
            else
            {
                mEquipList.gameObject.SetActive(false);
            }
        }
        else
        {
            mContainer["Age"].SetActive(false);
            mContainer["Satus"].SetActive(false);
            RankText.gameObject.SetActive(false);
            mEquipList.gameObject.SetActive(false);
            mContainer["NoClothMask"].Active = false;
            mContainer["CharacterInfo"].Active = false;
            //处理Type.EnvironmentObj类型单例
            if (mEntityData.Type == (int)MapEntityType.EnvironmentObj)
            {
                var environmentObjData = mEntityData.GetTarget<EnvironmentObjData>();
                if (environmentObjData.TryGetSprite(out Sprite sp))
                {
                    mContainer["CustomSP"].Active = true;
                    mContainer["CustomSP"].Image.sprite = sp;
                }
                else
                {
                    mContainer["CustomSP"].Active = false;
                }
            }
            else
            {
                mContainer["CustomSP"].Active = false;
            }
        }
    }

    /// <summary>
    /// Event handler that refreshes the main list in place (scroll position kept), but only while
    /// the main list is the one on screen.
    /// </summary>
    private void UpdateInteractions()
    {
        if (ShowingInteractions)
        {
            ShowInteractions(false);
        }
    }

    /// <summary>
    /// Reuses the row already at that position when the list has more rows than index, and
    /// instantiates a new one otherwise. A redraw therefore overwrites old rows from the top.
    /// </summary>
    private TransformContainer GetInteractionItem(int index)
    {
        if (mInteractionList.Count > index)
        {
            return mContainer[mInteractionList.GetItem(index)];
        }
        else
        {
            return mContainer[mInteractionList.InstantiateItem()];
        }
    }

    /// <summary>
    /// Builds the main list in three passes that share one running row index: quest entries,
    /// general interactions, then special interactions. For example, two quests, three general and
    /// one special fill rows 0 to 5. The general rows are labelled [1] to [3] and the special row
    /// [4], because only the last two passes use the number counter. The back button is hidden,
    /// since this is the top-level list.
    /// </summary>
    private void ShowInteractions(bool resetPos)
    {
        // Hides the header text that only the custom list uses.
        InteractionText.gameObject.SetActive(false);

        if (resetPos)
        {//重置滚动条
            InteractionScrollRect.verticalNormalizedPosition = 1;
        }

        int index = 0;
        //处理剧情(任务文本)
        if (mEntityData.State == EntityState.Normal)
        {
            //处理切磋是否显示剧情信息 - 此为需求的临时UI处理
            bool canHandleDA = true;
            // Quest entries are skipped entirely when the target character is a competitor in
            // WulinCompetitionModel.
            if (mEntityData.GetEntityType() == MapEntityType.Character)
            {
                var targetChar = mEntityData.GetTarget<Character>();
                if (WulinCompetitionModel.Instance.IsCompetitor(targetChar))
                {
                    canHandleDA = false;
                }
            }
            //临时UI处理
            if (canHandleDA == true)
            {
                using (ListPool<KeyValuePair<string, int>>.Block(out var questInfos))
                {
                    QuestModel.Instance.GetEntityQuestList(mEntityData.ID, questInfos);

                    foreach (var questInfo in questInfos)
                    {
                        var questData = QuestModel.Instance.GetQuestInfo(questInfo.Key);
                        var stage = questData.GetStage(questInfo.Value);
                        if (stage != null)
                        {
                            //判断触发条件
                            bool show = true;
                            // A stage with a condition trigger is listed only when the condition
                            // passes. The condition is checked in a pooled context that carries
                            // the entity and the leader's ID, and the context is returned right
                            // after.
                            if (string.IsNullOrEmpty(stage.ConditionTrigger) == false)
                            {
                                var context = ContextModel.Instance.GetContext();
                                context.SetObjectArg(ContextArgType.TriggerMapEntity, mEntityData);
                                context.SetIntArg(ContextArgType.TriggerPlayer, CharacterModel.Instance.mUserData.LeaderChrID);
                                show = TriggerModel.Instance.CheckCondition(stage.ConditionTrigger, false, context);
                                ContextModel.Instance.Recycle(context);
                            }

                            if (show)
                            {
                                var container = GetInteractionItem(index++);
                                var triggerText = questData.GetStageText(questInfo.Value, "TriggerEntityText");
                                // Falls back to the quest name when the stage has no trigger text;
                                // either way, the text is then wrapped by the format text and
                                // written to Name.
                                if (string.IsNullOrEmpty(triggerText))
                                {
                                    triggerText = questData.GetName();
                                    container["Name"].TextMeshProUGUI.text = triggerText;
                                }

                                triggerText = Singleton<LocalizationManager>.Instance.FormatTextID("1836", triggerText);
                                container["Name"].TextMeshProUGUI.text = triggerText;
                                var instanceID = container.transform.GetInstanceID();
                                if (UIInteractionMap.TryGetValue(instanceID, out UIInteraction ui) == false)
                                {
                                    ui = container.GetComponent<UIInteraction>();
                                    ui.mOnPointerClick = OnInteraction;
                                    UIInteractionMap[instanceID] = ui;
                                }

                                // Quest rows store the quest ID and stage, and the Quest click
                                // case uses them to find the stage's trigger.
                                ui.Type = UIInteractionType.Quest;
                                ui.QuestID = questInfo.Key;
                                ui.QuestStage = questInfo.Value;

                                // Quest rows show icon2 and never a tips icon; general and special
                                // rows show icon1.
                                container["Tips"].Active = false;
                                container["icon1"].Active = false;
                                container["icon2"].Active = true;
                            }

                        }
                    }
                }
            }
        }
        // Set once the quest pass is done and before the general and special rows are built.
        ShowingInteractions = true;

        // One counter shared by the general and special passes, so their numbers run on without a
        // gap. Quest rows take a row index but no number.
        var number = 1;

        //处理一般交互
        using (ListPool<GeneralInteraction>.Block(out var gInteractions))
        {
            mEntityData.GetGeneralInteractions(gInteractions);
            // One pooled builder collects tooltip lines for the current row. It is cleared after
            // each row and recycled after the loop.
            var sb = Custom.Util.GetStringBuilder();
            //处理相关的文本
            foreach (var interaction in gInteractions)
            {
                var container = GetInteractionItem(index++);
                container["Name"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.Format("[{0}].{1}", number.ToString(), mEntityInfo.GetGeneralInteractionName((int)interaction.Type)));
                var instanceID = container.transform.GetInstanceID();
                if (UIInteractionMap.TryGetValue(instanceID, out var ui) == false)
                {
                    ui = container.GetComponent<UIInteraction>();
                    ui.mOnPointerClick = OnInteraction;
                    UIInteractionMap[instanceID] = ui;
                }

                ui.Type = UIInteractionType.General;
                ui.GeneralInteractionID = (int)interaction.Type;

                // The cost is scaled by 0.001 before formatting; for example, a cost of 2500 is
                // shown as 2.5.
                if (interaction.StaminaCost > 0)
                {
                    sb.AppendLine(Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.IntereactionCostStamina, interaction.StaminaCost * 0.001f));
                }

                // Unknown item IDs are skipped. The rest are joined with "、", so items X and Y
                // give "X、Y", and the line is added only when at least one name was found.
                if (interaction.RequireItems != null)
                {
                    var itemNames = Custom.Util.GetStringBuilder();
                    foreach (var itemID in interaction.RequireItems)
                    {
                        if (ItemModel.Instance.TryGetItemInfo(itemID, out var itemInfo))
                        {
                            if (itemNames.Length > 0)
                            {
                                itemNames.Append("、");
                            }
                            itemNames.Append(itemInfo.GetText("Name"));
                        }
                    }
                    if (itemNames.Length > 0)
                    {
                        sb.AppendLine(Singleton<LocalizationManager>.Instance.FormatTextID("1464", itemNames.ToString()));
                    }
                    Custom.Util.RecycleStringBuiler(itemNames);
                }

                if (string.IsNullOrEmpty(interaction.Tooltip) == false)
                {
                    sb.Append(Singleton<LocalizationManager>.Instance.GetText(interaction.Tooltip));
                }

                container["icon1"].Active = true;
                container["icon2"].Active = false;
                //如果存在额外的显示,则开启
                if (sb.Length > 0 || interaction.Type == GeneralInteractionType.Invite)
                {
                    container["Tips"].Active = true;
                    //对于拜师邀请动态描述
                    if (interaction.Type == GeneralInteractionType.Invite)
                    {
                        // For Invite, the tooltip is given a function rather than the collected
                        // lines. It builds the text from the target character's enroll prestige,
                        // so the lines in sb are not shown for this row.
                        Func<string> displayFunc = () =>
                        {
                            var chr = mEntityData.GetTarget<Character>();
                            var prestige = chr.GetEnrollPrestige();
                            return Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.InviteText, prestige.ToString());
                        };
                        container["Tips"].ToolTip.InitFixedPositionPanel(PanelEnum.ToolTip, displayFunc);
                    }
                    //对于呼朋唤友 动态刷新tips
                    else if (interaction.Type == GeneralInteractionType.Chase)
                    {
                        // For Chase, the tooltip is also a function. It combines the Chase
                        // interaction's own tooltip with the leader's visible and total pursue
                        // points on the target, and it likewise ignores sb.
                        Func<string> displayFunc = () =>
                        {
                            var chaseInteraction = SingletonMonoBehaviour<MapInteractionModel>.Instance.GetGeneralInteraction((int)GeneralInteractionType.Chase);
                            var leader = CharacterModel.Instance.GetLeader();
                            var target = mEntityData.GetTarget<Character>();
                            (int visibleCount, int allCount) = SocialContactModel.Instance.GetPursuePointsForLeader(leader, target);
                            var chaseTips = Singleton<LocalizationManager>.Instance.GetText(chaseInteraction.Tooltip);
                            return Singleton<LocalizationManager>.Instance.FormatTextID("2040", chaseTips, visibleCount.ToString(), allCount.ToString());
                        };
                        container["Tips"].ToolTip.InitFixedPositionPanel(PanelEnum.ToolTip, displayFunc);
                    }
                    else
                    {
                        container["Tips"].ToolTip.InitFixedPositionPanel(PanelEnum.ToolTip, sb.ToString());
                    }
                }
                else
                {
                    container["Tips"].Active = false;
                }
                sb.Clear();
                number++;
            }
            Custom.Util.RecycleStringBuiler(sb);
        }

        //处理特殊交互
        using (ListPool<string>.Block(out var sInteractionList))
        {
            mEntityData.GetSpecialInteractions(sInteractionList);
            var sb = Custom.Util.GetStringBuilder();

            foreach (var specialInteractionID in sInteractionList)
            {
                var container = GetInteractionItem(index++);
                // Unlike general rows, the special interaction's Name and Tooltip are used as
                // stored and not looked up through LocalizationManager.
                var interaction = MapInteractionModel.Instance.GetSpecialInteraction(specialInteractionID);
                container["Name"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.Format("[{0}].{1}", number.ToString(), interaction.Name));

                var instanceID = container.transform.GetInstanceID();
                if (UIInteractionMap.TryGetValue(instanceID, out var ui) == false)
                {
                    ui = container.GetComponent<UIInteraction>();
                    ui.mOnPointerClick = OnInteraction;
                    UIInteractionMap[instanceID] = ui;
                }

                ui.Type = UIInteractionType.Special;
                ui.SpecialInteractionID = specialInteractionID;
                if (interaction.StaminaCost > 0)
                {
                    sb.AppendLine(Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.IntereactionCostStamina, interaction.StaminaCost * 0.001f));
                }

                if (string.IsNullOrEmpty(interaction.Tooltip) == false)
                {
                    // Wraps the tooltip in a TextMeshPro indent tag after a bullet, so wrapped
                    // lines stay aligned under the first.
                    sb.Append("·<indent=1em>").Append(interaction.Tooltip).Append("</indent>");
                }

                container["icon1"].Active = true;
                container["icon2"].Active = false;

                if (sb.Length > 0)
                {
                    container["Tips"].Active = true;
                    container["Tips"].ToolTip.InitFixedPositionPanel(PanelEnum.ToolTip, sb.ToString());
                }
                else
                {
                    container["Tips"].Active = false;
                }
                sb.Clear();
                number++;
            }
            Custom.Util.RecycleStringBuiler(sb);
        }

        BackBtnTrans.gameObject.SetActive(false);
        // index now equals the number of rows written in this pass, and it is handed to TrimItem.
        mInteractionList.TrimItem(index);
    }

    //实际上这里是探索类型
    private void ShowInquiryList()
    {
        ShowingInteractions = false;
        var index = 0;
        if (mEntityInfo.InquiryList != null)
        {
            for (int i = 0; i < mEntityInfo.InquiryList.Count; i++)
            {
                var inquiryData = mEntityInfo.InquiryList[i];
                if (inquiryData.IsVisible() == false)
                {
                    continue;
                }
                var container = GetInteractionItem(index++);
                container["Name"].TextMeshProUGUI.SetText(Singleton<LocalizationManager>.Instance.Format("[{0}].{1}", index.ToString(), inquiryData.Question));
                var instanceID = container.transform.GetInstanceID();
                if (UIInteractionMap.TryGetValue(instanceID, out var ui) == false)
                {
                    ui = container.GetComponent<UIInteraction>();
                    ui.mOnPointerClick = OnInteraction;
                    UIInteractionMap[instanceID] = ui;
                }

                ui.Type = UIInteractionType.Inquiry;
                ui.Inquiry = inquiryData;
                container["Tips"].Active = false;
                container["icon1"].Active = true;
                container["icon2"].Active = false;
            }
        }

        mInteractionList.TrimItem(index);
        BackBtnTrans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces the list with the entries from Args, labelled from [1] through DisplayFunc, and
    /// shows Args.Content as a header when it is not empty. Each row keeps its item object, which
    /// the Custom click case passes back to Args.Callback.
    /// </summary>
    private void ShowCustomInteractionList()
    {
        ShowingInteractions = false;
        if (string.IsNullOrEmpty(Args.Content))
        {
            InteractionText.gameObject.SetActive(false);
        }
        else
        {
            InteractionText.text = Args.Content;
            InteractionText.gameObject.SetActive(true);
        }

        for (int i = 0; i < Args.ItemList.Count; i++)
        {
            var item = Args.ItemList[i];

            // Uses i directly as the row index and Args.ItemList.Count for trimming, since every
            // item gets a row.
            var container = GetInteractionItem(i);
            container["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.Format("[{0}].{1}", (i + 1).ToString(), Args.DisplayFunc(item));
            var instanceID = container.transform.GetInstanceID();
            if (UIInteractionMap.TryGetValue(instanceID, out var ui) == false)
            {
                ui = container.GetComponent<UIInteraction>();
                ui.mOnPointerClick = OnInteraction;
                UIInteractionMap[instanceID] = ui;
            }

            ui.Type = UIInteractionType.Custom;
            ui.CustomID = item;
            container["Tips"].Active = false;
            container["icon1"].Active = true;
            container["icon2"].Active = false;
        }

        mInteractionList.TrimItem(Args.ItemList.Count);
        BackBtnTrans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Click handler for every row. It looks up the row's UIInteraction by the same transform
    /// instance ID used when the row was registered.
    /// </summary>
    private void OnInteraction(GameObject go, PointerEventData pointerEventData)
    {
        var uiInteraction = UIInteractionMap[go.transform.GetInstanceID()];
        OnInteraction(uiInteraction);
    }

    /// <summary>
    /// Handles the OnInteraction event, where index is a 1-based label number. Quest rows come
    /// first but carry no number, so each leading quest row shifts the target by one. For example,
    /// with two quest rows, index 1 becomes 3 and selects row 2, the first general interaction. The
    /// loop stops at the first row that is not a quest.
    /// </summary>
    private void OnInteraction(int index)
    {
        for (int i = 0; i < mInteractionList.Count; i++)
        {
            var ui = UIInteractionMap[mInteractionList.GetItem(i).GetInstanceID()];
            if (ui.Type == UIInteractionType.Quest)
            {
                index++;
            }
            else
            {
                break;
            }
        }
        if (mInteractionList.Count >= index)
        {
            var ui = UIInteractionMap[mInteractionList.GetItem(index - 1).GetInstanceID()];
            OnInteraction(ui);
        }
    }

    private void OnInteraction(UIInteraction uiInteraction)
    {
        switch (uiInteraction.Type)
        {
            // A general interaction runs only when four checks pass in order: the map state is
            // Idle, a character target is not sleeping or introspecting by its work data, and the
            // leader is not sleeping. Each failure writes its own record line, and the break
            // inside the work-data checks leaves the switch at once.
            case UIInteractionType.General:
                //如果处于繁忙状态,禁止交互
                if (MapModel.Instance.CurrentState != MapPlayerState.Idle)
                {
                    RecordModel.Instance.AddRecord(RecordType.System, Singleton<LocalizationManager>.Instance.GetText(ConstText.CannotInteract));
                }
                else
                {
                    //如果处于离线状态,禁止交互
                    if (mEntityData.GetEntityType() == MapEntityType.Character)
                    {
                        var workData = SchoolModel.Instance.GetWorkData(mEntityData.TargetID);
                        if (workData != null)
                        {
                            if (workData.Dispatch == DispatchType.Sleeping)
                            {
                                string sleepText = Singleton<LocalizationManager>.Instance.GetText("1046");
                                RecordModel.Instance.AddRecord(CustomColor.Normal, sleepText);
                                break;
                            }
                            if (workData.Dispatch == DispatchType.Introspection)
                            {
                                string introspectionText = Singleton<LocalizationManager>.Instance.GetText("1510");
                                RecordModel.Instance.AddRecord(CustomColor.Normal, introspectionText);
                                break;
                            }
                        }
                    }
                    //如果处于就寝，禁止交互
                    var leader = CharacterModel.Instance.GetLeader();
                    if (leader.IsSleeping())
                    {
                        var text = Singleton<LocalizationManager>.Instance.GetText("811");
                        RecordModel.Instance.AddRecord(CustomColor.Normal, text);
                    }
                    else
                        MapInteractionModel.Instance.GeneralInteraction(uiInteraction.GeneralInteractionID);
                }
                break;
            // Special interactions check the leader's sleep before the map state, the reverse of
            // the General order. This decides which message appears when both apply.
            case UIInteractionType.Special:
                if (CharacterModel.Instance.GetLeader().IsSleeping())
                {
                    var text = Singleton<LocalizationManager>.Instance.GetText("811");
                    RecordModel.Instance.AddRecord(CustomColor.Normal, text);
                }
                else if (MapModel.Instance.CurrentState == MapPlayerState.Idle)
                {
                    var specialInteraction = MapInteractionModel.Instance.GetSpecialInteraction(uiInteraction.SpecialInteractionID);
                    specialInteraction.Execute();
                }
                else
                {
                    RecordModel.Instance.AddRecord(RecordType.System, Singleton<LocalizationManager>.Instance.GetText(ConstText.CannotInteract));
                }
                break;
            // Writes the question to the record, then any non-empty answers joined by lines and
            // formatted with the target and the leader. The inquiry trigger runs afterwards even
            // when there are no answers.
            case UIInteractionType.Inquiry:
                var inquiry = uiInteraction.Inquiry;
                var leaderChar = CharacterModel.Instance.GetLeader();
                if (inquiry.Answers != null)
                {
                    string askTip = Singleton<LocalizationManager>.Instance.FormatTextID(ConstText.AskDesc, mEntityData.GetName(), inquiry.Question);
                    RecordModel.Instance.AddRecord(CustomColor.Cyan, askTip);
                    var chr = mEntityData.GetTarget<Character>();
                    var sb = Custom.Util.GetStringBuilder();
                    foreach (var text in inquiry.Answers)
                    {
                        if (text.Length > 0)
                        {
                            sb.AppendLine(text);
                        }
                    }
                    if (sb.Length > 0)
                    {
                        string answerText = Custom.Util.MatchAndFormatCommonText(sb.ToString(), chr, leaderChar);
                        RecordModel.Instance.AddRecord(CustomColor.Teal, answerText);
                    }
                    Custom.Util.RecycleStringBuiler(sb);
                }
                var context = ContextModel.Instance.GetContext();
                context.SetObjectArg(ContextArgType.TriggerMapEntity, mEntityData);
                context.SetIntArg(ContextArgType.TriggerPlayer, leaderChar.ID);              
                TriggerModel.Instance.ExecuteIgnoreEvent(inquiry.TriggerID, false, context, false);
                ContextModel.Instance.Recycle(context);
                break;
            // When the stage has a trigger, only the trigger runs, with the entity and leader in
            // context. Otherwise the quest is moved straight to the stored stage.
            case UIInteractionType.Quest:
                var questData = QuestModel.Instance.GetQuestInfo(uiInteraction.QuestID);
                var stage = questData.GetStage(uiInteraction.QuestStage);
                if (string.IsNullOrEmpty(stage.TriggerID) == false)
                {
                    var contextTrigger = ContextModel.Instance.GetContext();
                    contextTrigger.SetObjectArg(ContextArgType.TriggerMapEntity, mEntityData);
                    contextTrigger.SetIntArg(ContextArgType.TriggerPlayer, CharacterModel.Instance.mUserData.LeaderChrID);
                    TriggerModel.Instance.ExecuteIgnoreEvent(stage.TriggerID, false, contextTrigger, false);
                    ContextModel.Instance.Recycle(contextTrigger);
                }
                else
                {
                    QuestModel.Instance.SetQuestStage(uiInteraction.QuestID, uiInteraction.QuestStage);
                }
                break;
            // Hands back the object stored on the row by ShowCustomInteractionList, using the
            // callback currently held in the static Args.
            case UIInteractionType.Custom:
                Args.Callback(uiInteraction.CustomID);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A favor change can alter which interactions are offered, so the main list is rebuilt too,
    /// keeping the scroll position.
    /// </summary>
    private void OnUpdateFavor()
    {
        UpdateFavor();
        ShowInteractions(false);
    }

    private void OnUpdateHatred()
    {
        UpdateHatred();
        ShowInteractions(false);
    }

    /// <summary>
    /// Shows the target's impression of the leader divided by 1000 as a percent; for example, 45000
    /// shows as 45%. Expects the entity to be a character, as ShowInfo ensures before calling it.
    /// </summary>
    private void UpdateFavor()
    {
        var chr = mEntityData.GetTarget<Character>();
        var socialData = SingletonMonoBehaviour<SocialContactModel>.Instance.GetSocialData(chr.ID);

        var impression = socialData.GetImpression(CharacterModel.Instance.mUserData.LeaderChrID);

        FavorDegreeText.SetText("{0}%", (float)(impression / 1000));
    }

    /// <summary>
    /// Shows the target's hatred toward the leader as a percent with no scaling, unlike favor.
    /// </summary>
    private void UpdateHatred()
    {
        var chr = mEntityData.GetTarget<Character>();
        var socialData = SingletonMonoBehaviour<SocialContactModel>.Instance.GetSocialData(chr.ID);

        var hatred = socialData.GetHatred(CharacterModel.Instance.mUserData.LeaderChrID);

        HatredText.SetText("{0}%", hatred);
    }

    /// <summary>
    /// When the back button is visible, a sub-list is on screen, so cancel returns to the main
    /// list; otherwise it closes the panel.
    /// </summary>
    public override void OnCancel()
    {
        if (BackBtnTrans.gameObject.activeSelf)
        {
            OnBackBtn();
        }
        else
        {
            OnCloseBtn();
        }
    }

    /// <summary>
    /// Switching only when a toggle turns on keeps the off event of the other toggle in the shared
    /// group from switching the content back.
    /// </summary>
    private void OnBasicInfoToggleValueChanged(bool isOn)
    {
        if (isOn)
        {
            mContainer["ContentTabGroup"].Switch("BasicInfoRoot");
        }
    }

    /// <summary>
    /// Social data of the target character, loaded in ShowInfo and read when the social tab opens.
    /// </summary>
    private ChrSocialData mSocialData;

    private void OnSocialToggleValueChanged(bool isOn)
    {
        if (isOn)
        {
            mContainer["ContentTabGroup"].Switch("ExperienceRoot");
            // The record list is rebuilt each time the tab is opened, not when the panel is shown.
            ShowExperienceList();
        }
    }
   
    /// <summary>
    /// Rebuilds the record list from mSocialData without the entity filter, since the records
    /// already belong to this target. Scrolled is reset first, so the first added row schedules one
    /// scroll to the bottom.
    /// </summary>
    private void ShowExperienceList()
    {
        Scrolled = false;
        mExperiencetemList.Clear();
        if (mSocialData != null)
        {
            foreach (var record in mSocialData.Records)
            {
                AddExperience(mEntityData.TargetID, record, false);
            }
        }
    }

    /// <summary>
    /// Event handler for a newly added contact record; it goes through the filtered overload so
    /// records of other characters are ignored.
    /// </summary>
    private void AddExperience(int chrID, SocialRecord record)
    {
        AddExperience(chrID, record, true);
    }

    private void AddExperience(int chrID, SocialRecord record, bool checkCondition)
    {
        if (checkCondition)
        {
            if (mEntityData.GetEntityType() != MapEntityType.Character)
            {
                return;
            }
            if (mEntityData.TargetID != chrID)
            {
                return;
            }
        }
        var container = mContainer[mExperiencetemList.InstantiateItem()];
        // A plain-text record with Time 0 is shown without a date. Every other record gets a short
        // date and "，" in front of its text.
        if (record.IsTextID == false)
        {
            if (record.Time == 0)
            {
                container.TextMeshProUGUI.SetText(record.Text);
            }
            else
            {
                var sb = Util.GetStringBuilder();
                sb.Append(TimeModel.Instance.ConvertToShortChineseDate(record.Time)).Append("，").Append(record.Text);
                container.TextMeshProUGUI.SetText(sb.ToString());
                Util.RecycleStringBuiler(sb);
            }
        }
        else
        {
            var sb = Util.GetStringBuilder();
            sb.Append(TimeModel.Instance.ConvertToShortChineseDate(record.Time)).Append("，").Append(Singleton<LocalizationManager>.Instance.GetText(record.Text));
            // A text-ID record has its placeholders filled from Args split on '|': piece k
            // replaces format item k. For example, Args "A|B" fills item 0 with A and item 1 with
            // B.
            if (string.IsNullOrEmpty(record.Args) == false)
            {
                var split = record.Args.Split('|');
                for (int k = 0; k < split.Length; k++)
                {
                    sb.Replace(Singleton<LocalizationManager>.Instance.GetFormatItem(k), split[k]);
                }
            }
            container.TextMeshProUGUI.SetText(sb.ToString());
            Util.RecycleStringBuiler(sb);
        }

        // Only one scroll coroutine is queued at a time, so a batch of added rows triggers a
        // single scroll. The activeSelf check matters because Unity cannot start a coroutine on an
        // inactive object.
        if (gameObject.activeSelf && Scrolled == false)
        {
            Scrolled = true;
            StartCoroutine(ScrollToBottom());
        }
    }

    /// <summary>
    /// Removes the oldest row when the current character's first contact record is dropped, with
    /// the same character filter as AddExperience.
    /// </summary>
    private void RemoveFirstExperience(int chrID)
    {
        if (mEntityData.GetEntityType() != MapEntityType.Character)
        {
            return;
        }
        if (mEntityData.TargetID != chrID)
        {
            return;
        }
        mExperiencetemList.RemoveItem(0);
    }

    /// <summary>
    /// True while a ScrollToBottom coroutine is pending; the coroutine clears it after scrolling.
    /// </summary>
    private bool Scrolled;

    /// <summary>
    /// Waits for the end of the frame so the rows added in this frame count in the content size. It
    /// then sets the position to 0, which is the bottom of a vertical ScrollRect.
    /// </summary>
    private IEnumerator ScrollToBottom()
    {
        yield return WaitForEndOfFrame;
        mExperienceScrollRect.verticalNormalizedPosition = 0;
        Scrolled = false;
    }
}
