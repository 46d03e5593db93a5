/*
 * Runs a grid-based map editor panel: a loaded map's regions are laid out on a square grid of
 * pooled cell widgets, and their connections are drawn as pooled line widgets. Edits that add,
 * remove or move regions change the map data first, then call UpdateSize, which clears every
 * cell's binding, and UpdateMap, which binds regions back to cells by coordinate and redraws
 * lines. Click handlers are attached once per pooled widget and find their current cell or line
 * through UIIDMap and UILineMap at click time. Mode and EditingKey carry a pending popup action or
 * line selection until the follow-up click, Delete key or cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using SavingData;
using Custom;
public class PanelEditorMapOverview : PanelBase
{
    public ItemList RegionList;
    public ItemList LineList;
    public EditorPanel EditorPanel;

    /// <summary>
    /// Pending edit state. None is idle; Connect, Disconnect and Move wait for a click on a flagged
    /// cell; DeleteLine waits for the Delete key after a line was clicked.
    /// </summary>
    enum EditMode : int
    {
        None,
        Connect,
        Disconnect,
        Move,
        DeleteLine
    };
    /// <summary>
    /// Per-cell view state keyed by grid coordinate. RegionID is null for an empty cell; Optional
    /// marks a valid target of the pending Connect, Disconnect or Move; Selected marks Ctrl-click
    /// multi-selection used by the Edit and Delete buttons. Both flags light the same Flag object.
    /// </summary>
    class UIRegion
    {
        public TransformContainer Container;
        public string RegionID;
        public bool Optional;
        public bool Selected;
    };
    /// <summary>
    /// Value equality for grid coordinates, so UIRegionMap lookups match any Vector2Int with the
    /// same x and y.
    /// </summary>
    class KeyComparer : IEqualityComparer<Vector2Int>
    {
        public bool Equals(Vector2Int x, Vector2Int y)
        {
            return x == y;
        }

        public int GetHashCode(Vector2Int obj)
        {
            return obj.GetHashCode();
        }
    };
    /// <summary>
    /// Read by the toolbar buttons, the cell and line click handlers, Update and OnCancel to decide
    /// what an input does.
    /// </summary>
    private EditMode Mode;
    /// <summary>
    /// Coordinate of the cell whose popup action started Connect, Disconnect or Move; the follow-up
    /// click reads it back as the source region.
    /// </summary>
    private Vector2Int EditingKey;
    /// <summary>
    /// Always odd and at least 11 once UpdateSize has run, so the grid is symmetric around
    /// coordinate (0, 0).
    /// </summary>
    private int ColumnCount; // 地图区块列数
    private int RowCount;    // 地图区块行数
    /// <summary>
    /// Line widget currently marked for deletion; null when no line is selected.
    /// </summary>
    private Transform m_selectedLine;

    private MapInfo CurMapInfo;
    
    private float RegionWidth;    // 单个区块宽度
    private float RegionHeight;   // 单个区块高度
    /// <summary>
    /// Fixed at 20 in Init; it is also the gap between neighbouring cells in GetLocalPosition and
    /// UpdateSize.
    /// </summary>
    private float LineLength;     // 直线连接线的长度
    /// <summary>
    /// LineLength times the square root of 2, about 28.28 for the default 20.
    /// </summary>
    private float SlantLength;    // 斜线连接线的长度
    /// <summary>
    /// Grid cells by coordinate. Entries are created on demand by UpdateSize and reused across
    /// rebuilds, with their Container reassigned each time.
    /// </summary>
    private Dictionary<Vector2Int, UIRegion> UIRegionMap;
    /// <summary>
    /// Maps a cell widget's transform instance ID to the coordinate it currently shows; rewritten
    /// on every UpdateSize, so handlers attached once still resolve to the right cell.
    /// </summary>
    private Dictionary<int, Vector2Int> UIIDMap;
    /// <summary>
    /// Maps a line widget's instance ID to the pair of region IDs it joins, first the region whose
    /// exit drew it; read by the Delete key handling in Update.
    /// </summary>
    private Dictionary<int, KeyValuePair<string, string>> UILineMap;
    /// <summary>
    /// Every RegionAttributes value, cached once so the tooltip can test each attribute in turn.
    /// </summary>
    private List<RegionAttributes> mRegionAttributesList; // 地图点属性列表

    #region 生命周期

    /// <summary>
    /// Creates the four toolbar buttons, takes the ID maps and attribute list from their pools
    /// (returned in UnInit), and measures the region template so the layout uses the real cell
    /// size. For example, a 100×60 template with LineLength 20 gives a cell pitch of 120
    /// horizontally and 80 vertically.
    /// </summary>
    public override void Init(params object[] args)
    {
        EditorPanel.Init(OnCancel);
        EditorPanel.CreateButton("读取", OnLoadBtn);
        EditorPanel.CreateButton("保存", OnSaveBtn);
        EditorPanel.CreateButton("编辑", OnEditBtn);
        EditorPanel.CreateButton("删除", OnDeleteBtn);

        UIRegionMap = new Dictionary<Vector2Int, UIRegion>(new KeyComparer());
        UIIDMap = DictionaryPool<int, Vector2Int>.Get();
        UILineMap = DictionaryPool<int, KeyValuePair<string,string>>.Get();
        mRegionAttributesList = ListPool<RegionAttributes>.Get();
        
        RegionList.Init(null);
        LineList.Init(null);

        // Spacing follows the template's size at the time Init runs; later changes to the template
        // are not picked up.
        RectTransform rt = RegionList.m_template as RectTransform;
        RegionWidth = rt.rect.width;
        RegionHeight = rt.rect.height;
        LineLength = 20;
        SlantLength = LineLength * Mathf.Sqrt(2);

        var attrList = Enum.GetValues(typeof(RegionAttributes));
        foreach (RegionAttributes v in attrList) {
            mRegionAttributesList.Add(v);
        }
    }
    /// <summary>
    /// Each open starts idle and empty: no pending mode, no selected line, no map, and the content
    /// area hidden until a map is loaded.
    /// </summary>
    public override void Show(params object[] args)
    {
        Mode = EditMode.None;
        m_selectedLine = null;
        CurMapInfo = null;
        mContainer["Content"].Active = false;
    }
    public override void Refresh(params object[] args)
    {
    }
    public override void Hide()
    {
    }
    /// <summary>
    /// Returns the pooled collections taken in Init.
    /// </summary>
    public override void UnInit()
    {
        DictionaryPool<int, Vector2Int>.Recycle(UIIDMap);
        DictionaryPool<int, KeyValuePair<string, string>>.Recycle(UILineMap);
        ListPool<RegionAttributes>.Recycle(mRegionAttributesList);
    }
    #endregion

    /// <summary>
    /// 读取地图
    /// </summary>
    private void OnLoadBtn()
    {
        // Loading is ignored while an edit mode is pending, as with the other toolbar actions.
        if (Mode != EditMode.None) {
            return;
        }

        // Runs once the map picker confirms, using only the first chosen ID: loads map and
        // entities, then rebuilds the grid before showing the content.
        Action<List<string>> onConfirm = (locationIDs) => {
            // 读取地图
            SingletonMonoBehaviour<MapModel>.Instance.LoadMapByEditor(locationIDs[0]);
            // 读取实体
            SingletonMonoBehaviour<MapEntityModel>.Instance.LoadEntitiesByEditor(locationIDs[0]);
            CurMapInfo = SingletonMonoBehaviour<MapModel>.Instance.GetMapInfo(locationIDs[0]);
            
            // Stops scroll inertia and puts MapRoot back at the origin, so a newly loaded map
            // opens from the same view.
            mContainer["Content/Scroll View"].ScrollRect.StopMovement();
            mContainer["MapRoot"].rectTransform.anchoredPosition = Vector2.zero;
            UpdateSize();
            UpdateMap();
            mContainer["Content"].Active = true;
        };
        // Passes the current map ID to the picker, or null when no map is loaded yet.
        SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.SelectMap, CurMapInfo?.ID, onConfirm, 1, Custom.Distribution.ModManager.CurModID);
    }
    /// <summary>
    /// 保存地图
    /// </summary>
    private void OnSaveBtn()
    {
        if (Mode != EditMode.None) {
            return;
        }
        if (CurMapInfo == null) {
            return;
        }
        //地图标记点要位移到中间（最新）
        SingletonMonoBehaviour<MapModel>.Instance.SetRegionPos(CurMapInfo.ID);
        // Rebuilds so the recentred coordinates are shown and the grid is resized before anything
        // is written.
        UpdateSize();
        UpdateMap();
        // 保存地图
        SingletonMonoBehaviour<MapModel>.Instance.SaveMapByEditor(CurMapInfo.ID, true);
        // 保存Json
        SingletonMonoBehaviour<MapModel>.Instance.SaveByEditor(CurMapInfo.ModID);
        // 保存实体
        foreach (var v in SingletonMonoBehaviour<MapEntityModel>.Instance.OriginEntityDict) {
            if (v.Value.LocationID.Equals(CurMapInfo.ID)) {
                SingletonMonoBehaviour<MapEntityModel>.Instance.SaveEntityDataByEditor(v.Value);
            }
        }

    }
    /// <summary>
    /// 编辑
    /// </summary>
    private void OnEditBtn()
    {
        if (Mode != EditMode.None) {
            return;
        }
        if (CurMapInfo == null) {
            return;
        }
        // Gathers the info of every Ctrl-selected cell into a pooled list; with no selection
        // nothing opens.
        using (ListPool<RegionInfo>.Block(out var regions)) {
            foreach (var v in UIRegionMap) {
                if (v.Value.Selected) {
                    RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, v.Value.RegionID);
                    regions.Add(regionInfo);
                }
            }

            if (regions.Count > 0) {
                // On confirm, each edited region's cell is found from its coordinates and redrawn
                // in place, with no grid rebuild.
                Action<List<RegionInfo>> onConfirm = (regions) => {
                    foreach (var v in regions) {
                        UIRegion uIRegion = UIRegionMap[v.GetCoord()];
                        SetRegionInfo(uIRegion);
                    }
                };
                SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EditorRegion, regions, onConfirm);
            }
        }

    }

    /// <summary>
    /// Deletes every Ctrl-selected region that holds no entities, stopping once fewer than two
    /// regions remain. For each one it removes neighbours' exits pointing back to it, drops its
    /// data and language entry, and empties its cell. Example: with three empty regions all
    /// selected, two are removed and the loop stops with one left. Regions holding entities are
    /// skipped without the prompt that DeleteRegion shows.
    /// </summary>
    private void OnDeleteBtn()
    {
        if (Mode != EditMode.None) {
            return;
        }
        if (CurMapInfo == null) {
            return;
        }
        bool update = false;
        foreach (var v in UIRegionMap) {
            // Rechecked on each pass because every removal shrinks the count.
            if (CurMapInfo.RegionDataDict.Count < 2) {
                break;
            }
            UIRegion uIRegion = v.Value;
            if (!uIRegion.Selected) {
                continue;
            }
            RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
            if (regionInfo.EntityIDList.Count > 0) {
                continue;
            }
            update = true;
            foreach (ExitInfo exitInfo in regionInfo.ExitInfoList) {
                // The neighbour is looked up with the exit's own LocationID, so back-references
                // held by regions of another map are removed as well.
                RegionInfo other = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(exitInfo.LocationID, exitInfo.RegionID);
                // Walks backwards so RemoveAt does not shift entries still to be checked.
                for (int i = other.ExitInfoList.Count - 1; i >= 0; --i) {
                    var otherExit = other.ExitInfoList[i];
                    if (otherExit.RegionID.Equals(uIRegion.RegionID)) {
                        other.ExitInfoList.RemoveAt(i);
                    }
                }
            }
            CurMapInfo.RegionDataDict.Remove(uIRegion.RegionID);
            CurMapInfo.GetLanguageData().ChildMap.Remove(uIRegion.RegionID);
            // Clearing the ID marks the cell as free for the rest of the loop and for the rebuild.
            uIRegion.RegionID = null;
        }
        // If the map centre or start region was deleted, each falls back to the first remaining
        // key in dictionary enumeration order before the grid is rebuilt.
        if (update) {
            if (!CurMapInfo.RegionDataDict.ContainsKey(CurMapInfo.MapCenterID)) {
                foreach (var v in CurMapInfo.RegionDataDict) {
                    CurMapInfo.MapCenterID = v.Key;
                    break;
                }
            }
            if (!CurMapInfo.RegionDataDict.ContainsKey(CurMapInfo.StartRegionID)) {
                foreach (var v in CurMapInfo.RegionDataDict) {
                    CurMapInfo.StartRegionID = v.Key;
                    break;
                }
            }
            UpdateSize();
            UpdateMap();
        }
    }

    /// <summary>
    /// Places cell (x, y) relative to the grid centre; with a 100×60 cell and LineLength 20, cell
    /// (2, -1) sits at (240, -80).
    /// </summary>
    private Vector2 GetLocalPosition(int x, int y)
    {
        return new Vector2(x * (RegionWidth + LineLength), y * (RegionHeight + LineLength));
    }

    /// <summary>
    /// Reuses the pooled widget at this index or creates a new one; UpdateSize trims any surplus
    /// afterwards.
    /// </summary>
    private TransformContainer GetRegionItem(int index)
    {
        if (RegionList.Count > index) {
            return mContainer[RegionList.GetItem(index)];
        }
        return mContainer[RegionList.InstantiateItem()];
    }
    /// <summary>
    /// Same pooling as GetRegionItem, except that a newly created line also gets its click handler,
    /// attached once for the widget's lifetime.
    /// </summary>
    private TransformContainer GetLineItem(int index)
    {
        if (LineList.Count > index) {
            return mContainer[LineList.GetItem(index)];
        } else {
            var container = mContainer[LineList.InstantiateItem()];
            container.SetButtonOnClick(delegate () {
                // Ignored while another mode waits for a cell; a new line takes the mark from the
                // old one.
                if (Mode != EditMode.None && Mode != EditMode.DeleteLine) {
                    return;
                }
                // Unmarks the previously selected line so only one line carries the mark.
                if (m_selectedLine) {
                    mContainer[m_selectedLine]["mark"].Active = false;
                }
                // Selecting a line arms the Delete key handling in Update.
                Mode = EditMode.DeleteLine;
                m_selectedLine = container.transform;
                container["mark"].Active = true;
            });
            return container;
        }
    }

    /// <summary>
    /// 移动地图
    /// </summary>
    private void MoveMap(int direction)
    {
        // Shifts every region by one direction vector, sliding the whole map across the grid, then
        // rebuilds; the index picks a DirectionArray entry chosen by an arrow key in Update.
        Direction v = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[direction];
        foreach (var region in CurMapInfo.RegionDataDict) {
            region.Value.CoordX += v.x;
            region.Value.CoordY += v.y;
        }
        UpdateSize();
        UpdateMap();
    }

    /// <summary>
    /// 更新编辑面板容量大小
    /// </summary>
    private void UpdateSize()
    {
        // Finds the largest absolute X and Y among the region coordinates.
        int width = 0;
        int height = 0;
        foreach (var region in CurMapInfo.RegionDataDict) {
            int x = Mathf.Abs(region.Value.CoordX);
            int y = Mathf.Abs(region.Value.CoordY);
            if (x > width) {
                width = x;
            }
            if (y > height) {
                height = y;
            }
        }
        // The grid reaches one spare cell beyond the farthest region on each side, with a floor of
        // 11. Example: max |x| 3 and max |y| 7 give 11 columns (max of 9 and 11) and 17 rows, so x
        // runs from -5 to 5 and y from -8 to 8, 187 cells in all.
        ColumnCount = Mathf.Max((width + 1) * 2 + 1, 11);
        RowCount = Mathf.Max((height + 1) * 2 + 1, 11);
        // Content size is cells plus gaps plus a 20-unit margin; 11 columns of width 100 give 1100
        // + 200 + 20 = 1320.
        float w = ColumnCount * (RegionWidth) + (ColumnCount - 1) * LineLength + 20;
        float h = RowCount * (RegionHeight) + (RowCount - 1) * LineLength + 20;
        mContainer["MapRoot"].rectTransform.sizeDelta = new Vector2(w, h);

        // Half-extents; the odd counts make the loops run from -mx to mx and -my to my inclusive.
        int mx = ColumnCount / 2;
        int my = RowCount / 2;
        int index = 0;
        for (int x = -mx; x <= mx; ++x) {
            for (int y = -my; y <= my; ++y) {
                Vector2Int key = new Vector2Int(x, y);
                var container = GetRegionItem(index++);
                if (!UIRegionMap.TryGetValue(key, out var v)) {
                    v = new UIRegion();
                    UIRegionMap[key] = v;
                }
                // Every cell is reset to empty here, so UpdateMap must run afterwards to bind
                // regions back to their cells.
                v.RegionID = null;
                v.Container = container;
                v.Optional = false;
                v.Selected = false;
                container.transform.localPosition = GetLocalPosition(x, y);
                SetRegionInfo(v);
                int instanceID = container.transform.GetInstanceID();
                // Handlers are attached only the first time a pooled widget is seen. They resolve
                // the cell through UIIDMap at click time because the same widget may show a
                // different coordinate after a later rebuild.
                if (!UIIDMap.ContainsKey(instanceID)) {
                    container.SetButtonOnClick(delegate () {
                        var v = UIRegionMap[UIIDMap[instanceID]];
                        // Click routing: an empty cell creates a region when idle or is a Move
                        // target; a flagged region completes the pending Connect, Disconnect or
                        // Move; an unflagged region when idle opens the popup menu, or toggles
                        // selection while Left Control is held. Other combinations do nothing.
                        if (v.RegionID == null) {
                            if (Mode == EditMode.None) {// 创建区域
                                NewRegionAction(instanceID);
                            } else if (Mode == EditMode.Move) {// 移动
                                MoveRegion(instanceID);
                            }
                        } else {
                            if (v.Optional) {
                                if (Mode == EditMode.Connect) {// 连接
                                    ConnectRegion(instanceID);
                                } else if (Mode == EditMode.Disconnect) {// 断开
                                    DisconnectRegion(instanceID);
                                } else if (Mode == EditMode.Move) {
                                    MoveRegion(instanceID);
                                }
                            } else {
                                if (Mode == EditMode.None) {
                                    if (!Input.GetKey(KeyCode.LeftControl)) {
                                        // 打开菜单
                                        ClearSelected();
                                        // Anchors the popup at the cell's top-right corner, index
                                        // 2 of GetWorldCorners, converted to screen space with no
                                        // camera.
                                        container.rectTransform.GetWorldCorners(GlobalManager.Corners);
                                        Vector2 pos = RectTransformUtility.WorldToScreenPoint(null, GlobalManager.Corners[2]);
                                        // The first argument matches the six items broadcast below
                                        // into slots 0 to 5.
                                        PanelPopupMenu.SetArgs(6, UIDirection.TopLeft, pos, container.rectTransform, mContainer["Content"].rectTransform, 115);
                                        SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.PopupMenu);
                                        // Each item's callback captures the widget's instance ID
                                        // rather than a coordinate, so it acts on whatever cell
                                        // the widget shows when chosen.
                                        UnityAction onClick = delegate () {
                                            EditRegionAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 0, "编辑", onClick);
                                        onClick = delegate () {
                                            MoveRegionAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 1, "移动", onClick);
                                        onClick = delegate () {
                                            ConnectRegionAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 2, "连接", onClick);
                                        onClick = delegate () {
                                            DisconnectRegionAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 3, "断开", onClick);
                                        onClick = delegate () {
                                            EditRegionEntityAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 4, "实体", onClick);
                                        onClick = delegate () {
                                            DeleteRegionAction(instanceID);
                                        };
                                        EventDispatcher.Broadcast(Events.EventType.PopupMenu_SetItem, 5, "删除", onClick);
                                        
                                        
                                    }
                                    else {
                                        // Left Control toggles multi-selection instead of opening
                                        // the menu; opening the menu on any cell clears the
                                        // selection.
                                        v.Selected = !v.Selected;
                                        UpdateRegionFlag(v);
                                    }
                                }
                            }
                        }
                    });

                    // Builds the tooltip text on each hover from the region's description, its set
                    // attributes and its entity names; returns null when no region info is found
                    // for the cell.
                    Func<PanelBase> onHover = () => {
                        UIRegion uIRegion = UIRegionMap[UIIDMap[instanceID]];
                        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
                        if (regionInfo == null) {
                            return null;
                        }
                        var builder = Util.GetStringBuilder();
                        builder.AppendLine(regionInfo.GetDesc());
                        // 区块属性
                        if (regionInfo.Attributes != RegionAttributes.None) {
                            foreach (RegionAttributes type in mRegionAttributesList) {
                                if (regionInfo.CheckAttributes(type)) {
                                    builder.AppendLine(Singleton<LocalizationManager>.Instance.Format("<color=#00ff00>·{0}</color>", type.ToChinese()));
                                }
                            }
                        }
                        // 区块实体
                        if (regionInfo.EntityIDList.Count > 0) {
                            foreach (string v in regionInfo.EntityIDList) {
                                MapEntityData entityData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData(v);
                                builder.AppendFormat("·{0}\n", entityData.GetEditorName());
                            }
                        }

                        // The builder is recycled only after ToString has copied its text.
                        var panel = SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.ToolTip, builder.ToString());
                        Util.RecycleStringBuiler(builder);
                        return panel;
                    };
                    container.ToolTip.Init(PanelEnum.ToolTip, onHover);
                }
                // Rebinding happens on every rebuild, including widgets whose handlers were
                // attached earlier.
                UIIDMap[instanceID] = key;

            }
        }
        // Drops pooled cell widgets beyond those used in this pass.
        RegionList.TrimItem(index);
    }

    #region 节点操作
    /// <summary>
    /// 显示节点信息
    /// </summary>
    private void SetRegionInfo(UIRegion uIRegion)
    {
        // Switches the cell between empty and filled views. With no matching info it turns on
        // EmptyRoot and hides the normal view, flag and undiscovered marker. A filled cell shows
        // name and ID, the Flag when Optional or Selected, the Undiscovered marker for NeedExplore
        // regions, and an entity count only when above zero.
        TransformContainer container = uIRegion.Container;
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        if (regionInfo == null) {
            container["EmptyRoot"].Active = true;
            container["NormalRoot"].Active = false;
            container["Flag"].Active = false;
            container["Undiscovered"].Active = false;
        } else {
            container["EmptyRoot"].Active = false;
            container["NormalRoot"].Active = true;
            container["Name"].TextMeshProUGUI.text = regionInfo.GetName();
            container["ID"].TextMeshProUGUI.text = regionInfo.ID;
            container["Flag"].Active = uIRegion.Optional || uIRegion.Selected;
            container["Undiscovered"].Active = regionInfo.CheckAttributes(RegionAttributes.NeedExplore);
            if (regionInfo.EntityIDList.Count > 0) {
                container["AmountRoot"].Active = true;
                container["Amount"].TextMeshProUGUI.SetText("{0}", regionInfo.EntityIDList.Count);
            } else {
                container["AmountRoot"].Active = false;
            }
        }
       
    }
    // 更新节点背景色
    private void UpdateRegionFlag(UIRegion uIRegion)
    {
        // Refreshes only the Flag and leaves the rest of the cell as drawn.
        TransformContainer container = uIRegion.Container;
        container["Flag"].Active = uIRegion.Optional || uIRegion.Selected;
    }
    /// <summary>
    /// Unselects every Ctrl-selected cell and refreshes its Flag.
    /// </summary>
    private void ClearSelected()
    {
        foreach (var v in UIRegionMap) {
            if (v.Value.Selected) {
                v.Value.Selected = false;
                UpdateRegionFlag(v.Value);
            }
        }
    }
    /// <summary>
    /// Opens the template picker. On confirm a region is created from the chosen template at the
    /// cell's coordinate, read from UIIDMap at that moment, and the grid is rebuilt because a
    /// region on the edge makes it grow.
    /// </summary>
    private void NewRegionAction(int instanceID)
    {
        Action<string> onConfirm = (templateID) => {
            var v = UIIDMap[instanceID];
            RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.CreateRegionInfo(CurMapInfo.ID, null, templateID);
            regionInfo.CoordX = v.x;
            regionInfo.CoordY = v.y;
            UpdateSize();
            UpdateMap();
        };
        SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.CreateRegion, onConfirm);
    }
    /// <summary>
    /// Opens the region editor for this single region through a pooled list and redraws only this
    /// cell on confirm.
    /// </summary>
    private void EditRegionAction(int instanceID)
    {
        UIRegion uIRegion = UIRegionMap[UIIDMap[instanceID]];
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        using (ListPool<RegionInfo>.Block(out var regions)) {
            regions.Add(regionInfo);
            Action<List<RegionInfo>> onConfirm = (regions) => {
                SetRegionInfo(uIRegion);
            };
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EditorRegion, regions, onConfirm);
        }
    }
    /// <summary>
    /// Removes one region and returns whether it did. It refuses when the map has fewer than two
    /// regions, and shows a prompt and refuses when the region holds entities. A map centre or
    /// start region equal to this one first moves to the first other key, then neighbours' exits
    /// back to it are removed. The caller rebuilds the grid.
    /// </summary>
    private bool DeleteRegion(int instanceID)
    {
        if (CurMapInfo.RegionDataDict.Count < 2) {
            return false;
        }
        UIRegion uIRegion = UIRegionMap[UIIDMap[instanceID]];
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        if (regionInfo.EntityIDList.Count > 0) {
            // 区域存在实体
            string content = "区域存在实体，无法删除。";
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Prompt,
                new PromptData() {
                    Content = content,
                    YesText = Singleton<LocalizationManager>.Instance.GetText(ConstText.Confirm),
                    Buttons = PromptButton.Yes,
                });
            return false;
        }
        if (CurMapInfo.MapCenterID.Equals(uIRegion.RegionID)) {
            foreach (var v in CurMapInfo.RegionDataDict) {
                if (v.Key.Equals(uIRegion.RegionID)) {
                    continue;
                }
                CurMapInfo.MapCenterID = v.Key;
                break;
            }
        }
        if (CurMapInfo.StartRegionID.Equals(uIRegion.RegionID)) {
            foreach (var v in CurMapInfo.RegionDataDict) {
                if (v.Key.Equals(uIRegion.RegionID)) {
                    continue;
                }
                CurMapInfo.StartRegionID = v.Key;
                break;
            }
        }
        // Neighbours are found through each exit's LocationID; their exits back to this region are
        // removed in reverse order so indices stay valid.
        foreach (ExitInfo exitInfo in regionInfo.ExitInfoList) {
            RegionInfo other = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(exitInfo.LocationID, exitInfo.RegionID);
            for (int i = other.ExitInfoList.Count - 1; i >= 0; --i) {
                var otherExit = other.ExitInfoList[i];
                if (otherExit.RegionID.Equals(uIRegion.RegionID)) {
                    other.ExitInfoList.RemoveAt(i);
                }
            }
        }
        CurMapInfo.RegionDataDict.Remove(uIRegion.RegionID);
        CurMapInfo.GetLanguageData().ChildMap.Remove(uIRegion.RegionID);
        // Empties the cell so the rebuild shows it as free.
        uIRegion.RegionID = null;
        return true;
    }
    
    // 编辑实体
    private void EditRegionEntityAction(int instanceID)
    {
        // Opens the entity editor for this region; confirm refreshes cells and lines through
        // UpdateMap without resizing the grid.
        UIRegion uIRegion = UIRegionMap[UIIDMap[instanceID]];
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        Action onConfirm = () => {
            UpdateMap();
        };
        SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EditorRegionEntity, CurMapInfo.ID, regionInfo, onConfirm);
    }
    // 删除节点
    private void DeleteRegionAction(int instanceID)
    {
        // Rebuilds only when a region was actually removed.
        if (DeleteRegion(instanceID)) {
            UpdateSize();
            UpdateMap();
        }
    }
    /// <summary>
    /// Linear search for the DirectionArray index whose offset equals v; a vector that matches no
    /// entry gives 0.
    /// </summary>
    private int GetDirection(Vector2Int v)
    {
        var array = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray;
        int length = array.Length;
        for (int i = 0; i < length; ++i) {
            Direction direction = array[i];
            if (direction.x == v.x && direction.y == v.y) {
                return i;
            }
        }
        return 0;
    }
    // 连接节点（3级菜单）
    private void ConnectRegionAction(int instanceID)
    {
        // Flags each existing neighbouring region in the eight direction slots toward which this
        // region has no exit yet. Connect mode starts only if at least one is found; otherwise the
        // mode stays None. The source coordinate stays in EditingKey for ConnectRegion.
        EditingKey = UIIDMap[instanceID];
        UIRegion uIRegion = UIRegionMap[EditingKey];
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        using (HashSetPool<int>.Block(out var hashSet)) {
            foreach (ExitInfo exitInfo in regionInfo.ExitInfoList) {
                // Directions already used by any exit, including exits to other maps, are
                // excluded.
                hashSet.Add(exitInfo.Direction);
            }
            for (int i = 0; i < 8; ++i) {
                if (hashSet.Contains(i)) { // 已连接过
                    continue;
                }
                Direction v = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[i];
                Vector2Int key = new Vector2Int(regionInfo.CoordX + v.x, regionInfo.CoordY + v.y);
                // Coordinates off the grid are skipped by TryGetValue.
                if (UIRegionMap.TryGetValue(key, out uIRegion)) {
                    if (uIRegion.RegionID != null) { // 目标地点存在
                        Mode = EditMode.Connect;
                        uIRegion.Optional = true;
                        uIRegion.Container["Flag"].Active = true;
                    }
                }
            }
        }

    }
    // 连接节点
    private void ConnectRegion(int instanceID)
    {
        // Completes Connect by adding a pair of exits, source to target and target back to source,
        // each with the direction of its own offset. Example: source (0, 0) and target (1, 1) get
        // the directions for (1, 1) and (-1, -1). Flags are then cleared and only the lines are
        // redrawn.
        Mode = EditMode.None;
        UIRegion targetRegion = UIRegionMap[UIIDMap[instanceID]];  // 目标节点
        UIRegion uIRegion = UIRegionMap[EditingKey];    // 当前编辑节点
        RegionInfo curRegionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, targetRegion.RegionID);
        Vector2Int v = new Vector2Int(regionInfo.CoordX - curRegionInfo.CoordX, regionInfo.CoordY - curRegionInfo.CoordY);
        curRegionInfo.ExitInfoList.Add(new ExitInfo() {
            Direction = GetDirection(v),
            LocationID = CurMapInfo.ID,
            RegionID = regionInfo.ID,
        });
        v = new Vector2Int(curRegionInfo.CoordX - regionInfo.CoordX, curRegionInfo.CoordY - regionInfo.CoordY);
        regionInfo.ExitInfoList.Add(new ExitInfo() {
            Direction = GetDirection(v),
            LocationID = CurMapInfo.ID,
            RegionID = curRegionInfo.ID,
        });
        // Cells stay bound to their regions, so clearing Optional and calling UpdateLines is
        // enough, with no full rebuild.
        foreach (var region in UIRegionMap) {
            if (region.Value.Optional) {
                region.Value.Optional = false;
                UpdateRegionFlag(region.Value);
            }
        }
        UpdateLines();  // 更新线信息
    }
    // 断开连接（3级菜单）
    private void DisconnectRegionAction(int instanceID)
    {
        // Mirror of ConnectRegionAction: flags neighbours in directions that already have an exit
        // from this region, and starts Disconnect mode only if one is found.
        EditingKey = UIIDMap[instanceID];
        UIRegion uIRegion = UIRegionMap[EditingKey];
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        using (HashSetPool<int>.Block(out var hashSet)) {
            foreach (ExitInfo exitInfo in regionInfo.ExitInfoList) {
                hashSet.Add(exitInfo.Direction);
            }
            for (int i = 0; i < 8; ++i) {
                if (!hashSet.Contains(i)) { // 未连接
                    continue;
                }
                Direction v = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[i];
                Vector2Int key = new Vector2Int(regionInfo.CoordX + v.x, regionInfo.CoordY + v.y);
                if (UIRegionMap.TryGetValue(key, out uIRegion)) {
                    if (uIRegion.RegionID != null) { // 目标地点存在
                        Mode = EditMode.Disconnect;
                        uIRegion.Optional = true;
                        uIRegion.Container["Flag"].Active = true;
                    }
                }
            }
        }

    }
    // 断开连接
    private void DisconnectRegion(int instanceID)
    {
        // Removes every exit from source to target, and from target to source, whose direction,
        // location and region ID all match, scanning backwards so removals skip no entry.
        Mode = EditMode.None;
        UIRegion targetRegion = UIRegionMap[UIIDMap[instanceID]];  // 目标节点
        UIRegion uIRegion = UIRegionMap[EditingKey];    // 当前编辑节点
        RegionInfo curRegionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, targetRegion.RegionID);
        Vector2Int v = new Vector2Int(regionInfo.CoordX - curRegionInfo.CoordX, regionInfo.CoordY - curRegionInfo.CoordY);
        var direction = GetDirection(v);
        for (int i = curRegionInfo.ExitInfoList.Count - 1; i >= 0; --i) {
            var exitInfo = curRegionInfo.ExitInfoList[i];
            if (exitInfo.Direction == direction && exitInfo.LocationID == CurMapInfo.ID && exitInfo.RegionID == regionInfo.ID) {
                curRegionInfo.ExitInfoList.RemoveAt(i);
            }
        }

        v = new Vector2Int(curRegionInfo.CoordX - regionInfo.CoordX, curRegionInfo.CoordY - regionInfo.CoordY);
        direction = GetDirection(v);
        for (int i = regionInfo.ExitInfoList.Count - 1; i >= 0; --i) {
            var exitInfo = regionInfo.ExitInfoList[i];
            if (exitInfo.Direction == direction && exitInfo.LocationID == CurMapInfo.ID && exitInfo.RegionID == curRegionInfo.ID) {
                regionInfo.ExitInfoList.RemoveAt(i);
            }
        }
        
        foreach (var region in UIRegionMap) {
            if (region.Value.Optional) {
                region.Value.Optional = false;
                UpdateRegionFlag(region.Value);
            }
        }
        UpdateLines();  // 更新线信息
    }
    // 移动节点（3级菜单）
    private void MoveRegionAction(int instanceID)
    {
        // Starts Move and lights the source cell's Flag, then walks the exit graph breadth-first
        // within this map and marks every reachable region Optional, so the whole connected group
        // moves together and may land on its own old cells.
        Mode = EditMode.Move;
        EditingKey = UIIDMap[instanceID];   // 当前编辑节点
        UIRegion uIRegion = UIRegionMap[EditingKey];
        uIRegion.Container["Flag"].Active = true;
        // 计算连通的节点
        using (QueuePool<Vector2Int>.Block(out var queue))
        using (HashSetPool<string>.Block(out var hashSet)) {
            RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, uIRegion.RegionID);
            queue.Enqueue(regionInfo.GetCoord());
            while (queue.Count > 0) {
                Vector2Int coord = queue.Dequeue();
                UIRegion another = UIRegionMap[coord];
                another.Optional = true;
                RegionInfo anotherInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, another.RegionID);
                foreach (ExitInfo exitInfo in anotherInfo.ExitInfoList) {
                    // Exits to other maps and regions already processed are skipped; a region is
                    // recorded only after its exits have been queued.
                    if (exitInfo.LocationID != CurMapInfo.ID || hashSet.Contains(exitInfo.RegionID)) {
                        continue;
                    }
                    RegionInfo neighbourInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(exitInfo.LocationID, exitInfo.RegionID);
                    queue.Enqueue(neighbourInfo.GetCoord());
                }
                hashSet.Add(anotherInfo.ID);
            }
        }
    }
    // 移动节点
    private void MoveRegion(int instanceID)
    {
        // Clicking the source cell itself does nothing.
        Vector2Int v = UIIDMap[instanceID];
        if (v == EditingKey) {
            return;
        }
        UIRegion uIRegion = UIRegionMap[EditingKey];
        // 计算区域是否可以布局下所有连通区域
        bool enable = true;
        using (QueuePool<Vector2Int>.Block(out var coordQueue))
        using (QueuePool<string>.Block(out var regionQueue))
        using (HashSetPool<string>.Block(out var hashSet))
        using (ListPool<RegionInfo>.Block(out var regions))
        using (ListPool<Vector2Int>.Block(out var coords)) {
            // The two queues advance in step, pairing each region ID with the cell chosen for it.
            regionQueue.Enqueue(uIRegion.RegionID);
            coordQueue.Enqueue(v);
            while (regionQueue.Count > 0) {
                Vector2Int coord = coordQueue.Dequeue();
                // Group cells are Optional, so the group may overlap its own old positions but not
                // another region.
                if (!UIRegionMap.TryGetValue(coord, out var anotherRegion) || (anotherRegion.RegionID != null && !anotherRegion.Optional)) {
                    enable = false;
                    break;
                }

                RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, regionQueue.Dequeue());
                foreach (ExitInfo exitInfo in regionInfo.ExitInfoList) {
                    if (exitInfo.LocationID != CurMapInfo.ID || hashSet.Contains(exitInfo.RegionID)) {
                        continue;
                    }
                    Direction direction = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[exitInfo.Direction];
                    Vector2Int key = coord + new Vector2Int(direction.x, direction.y);
                    regionQueue.Enqueue(exitInfo.RegionID);
                    coordQueue.Enqueue(key);
                }
                regions.Add(regionInfo);
                coords.Add(coord);
                hashSet.Add(regionInfo.ID);
            }
            // Coordinates are written only after the whole layout fits, so a failed attempt leaves
            // the map data untouched.
            if (enable) {
                Mode = EditMode.None;
                for (int i = 0; i < regions.Count; ++i) {
                    RegionInfo regionInfo = regions[i];
                    Vector2Int coord = coords[i];
                    regionInfo.CoordX = coord.x;
                    regionInfo.CoordY = coord.y;
                }
                UpdateSize();
                UpdateMap();
            }
        }
    }
    #endregion

    // 更新地图
    private void UpdateMap()
    {
        // Full redraw after UpdateSize: binds each region to the cell at its coordinate, resets
        // its Optional and Selected flags, refreshes the cell and draws its lines. UILineMap is
        // cleared first so it holds only lines drawn in this pass.
        UILineMap.Clear();
        using (HashSetPool<string>.Block(out var hashSet)) {
            int index = 0;
            foreach (var v in CurMapInfo.RegionDataDict) {
                // Indexing throws for a coordinate outside the grid, so UpdateSize must have run
                // for the current coordinates.
                UIRegion uIRegion = UIRegionMap[v.Value.GetCoord()];
                uIRegion.RegionID = v.Key;
                uIRegion.Optional = false;
                uIRegion.Selected = false;
                TransformContainer container = uIRegion.Container;
                Vector3 localPos = container.transform.localPosition;
                SetRegionInfo(uIRegion);
                // 绘制区块连接线
                for (int i = 0; i < 8; ++i) {
                    var exitInfo = v.Value.GetExitInfo(i);
                    if (exitInfo == null || exitInfo.LocationID != CurMapInfo.ID) {
                        continue;
                    }
                    // A connection is drawn once: if the far region was already processed, its
                    // line is not drawn again from this side.
                    if (hashSet.Contains(exitInfo.RegionID)) {
                        continue;
                    }
                    Direction direction = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[exitInfo.Direction];
                    var lineContainer = GetLineItem(index++);
                    RectTransform rt = lineContainer.rectTransform;
                    int instanceID = lineContainer.transform.GetInstanceID();
                    UILineMap[instanceID] = new KeyValuePair<string, string>(v.Key, exitInfo.RegionID);
                    // A line sits halfway toward the neighbouring cell; with a 100-wide cell and
                    // direction (1, 0) it is 60 units right of this cell's position.
                    rt.anchoredPosition = new Vector2(localPos.x + direction.x * (RegionWidth + LineLength) * 0.5f,
                        localPos.y + direction.y * (RegionHeight + LineLength) * 0.5f);
                    // Rotates the upward-pointing line toward the direction; (1, 0) gives -90
                    // degrees and (1, 1) gives -45.
                    rt.localEulerAngles = new Vector3(0, 0, Vector2.SignedAngle(Vector2.up, new Vector2(direction.x, direction.y)));
                    // Straight lines span the LineLength gap and diagonal ones the longer
                    // SlantLength; the width is kept from the widget.
                    if (direction.IsStraight()) {
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, LineLength);
                    }
                    else { // 斜线
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, SlantLength);
                    }
                }
                hashSet.Add(v.Key);
            }
            // Drops line widgets left over from a previous pass.
            LineList.TrimItem(index);
        }
    }

    // 更新连接线
    private void UpdateLines()
    {
        // Same line drawing as UpdateMap but without rebinding cells or resetting flags, for edits
        // that change only exits. UILineMap entries are overwritten per reused widget rather than
        // cleared.
        using (HashSetPool<string>.Block(out var hashSet)) {
            int index = 0;
            foreach (var v in CurMapInfo.RegionDataDict) {
                UIRegion uIRegion = UIRegionMap[v.Value.GetCoord()];
                TransformContainer container = uIRegion.Container;
                Vector3 localPos = container.transform.localPosition;
                // 绘制区块连接线
                for (int i = 0; i < 8; ++i) {
                    var exitInfo = v.Value.GetExitInfo(i);
                    if (exitInfo == null || exitInfo.LocationID != CurMapInfo.ID) {
                        continue;
                    }
                    if (hashSet.Contains(exitInfo.RegionID)) {
                        continue;
                    }
                    Direction direction = SingletonMonoBehaviour<MapModel>.Instance.mGameData.DirectionArray[exitInfo.Direction];
                    var lineContainer = GetLineItem(index++);
                    RectTransform rt = lineContainer.rectTransform;
                    int instanceID = lineContainer.transform.GetInstanceID();
                    UILineMap[instanceID] = new KeyValuePair<string, string>(v.Key, exitInfo.RegionID);
                    rt.anchoredPosition = new Vector2(localPos.x + direction.x * (RegionWidth + LineLength) * 0.5f,
                        localPos.y + direction.y * (RegionHeight + LineLength) * 0.5f);
                    rt.localEulerAngles = new Vector3(0, 0, Vector2.SignedAngle(Vector2.up, new Vector2(direction.x, direction.y)));
                    if (direction.IsStraight()) {
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, LineLength);
                    }
                    else { // 斜线
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, SlantLength);
                    }
                }
                hashSet.Add(v.Key);
            }
            LineList.TrimItem(index);
        }
    }

    /// <summary>
    /// Polls keys each frame while the panel is open and not covered by another panel. When idle,
    /// an arrow key shifts the whole map through MoveMap with a DirectionArray index; in DeleteLine
    /// mode, Delete removes the selected line's connection.
    /// </summary>
    private void Update()
    {
        if (!isOpen) {
            return;
        }
        if (Mode == EditMode.None) {
            if (Input.anyKeyDown && !SingletonMonoBehaviour<UIManager>.Instance.IsCovered(this, out _)) {
                // 上下左右键移动地图
                if (Input.GetKeyDown(KeyCode.UpArrow)) {
                    MoveMap(1);
                } else if (Input.GetKeyDown(KeyCode.DownArrow)) {
                    MoveMap(6);
                } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
                    MoveMap(3);
                } else if (Input.GetKeyDown(KeyCode.RightArrow)) {
                    MoveMap(4);
                }
            }
        } else if (Mode == EditMode.DeleteLine) {
            // 按下Delete键删除选择的线
            if (Input.GetKeyDown(KeyCode.Delete) && !SingletonMonoBehaviour<UIManager>.Instance.IsCovered(this, out _)) {
                if (m_selectedLine) {
                    // The mode ends and the mark is cleared before the lookup, so a line with no
                    // UILineMap entry is simply deselected.
                    Mode = EditMode.None;
                    // 找到线的起点和终点
                    int instanceID = m_selectedLine.GetInstanceID();
                    mContainer[m_selectedLine]["mark"].Active = false;
                    m_selectedLine = null;
                    // Removes both directed exits between the two regions the line joins, each
                    // matched by direction, location and ID, then redraws the lines.
                    if (UILineMap.TryGetValue(instanceID, out var lineRegions)) {
                        RegionInfo regionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, lineRegions.Key);
                        RegionInfo other = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(CurMapInfo.ID, lineRegions.Value);
                        Vector2Int v = new Vector2Int(other.CoordX - regionInfo.CoordX, other.CoordY - regionInfo.CoordY);
                        var direction = GetDirection(v);
                        for (int i = regionInfo.ExitInfoList.Count - 1; i >= 0; --i) {
                            var exitInfo = regionInfo.ExitInfoList[i];
                            if (exitInfo.Direction == direction && exitInfo.LocationID == CurMapInfo.ID && exitInfo.RegionID == other.ID) {
                                regionInfo.ExitInfoList.RemoveAt(i);
                            }
                        }

                        v = new Vector2Int(regionInfo.CoordX - other.CoordX, regionInfo.CoordY - other.CoordY);
                        direction = GetDirection(v);
                        for (int i = other.ExitInfoList.Count - 1; i >= 0; --i) {
                            var exitInfo = other.ExitInfoList[i];
                            if (exitInfo.Direction == direction && exitInfo.LocationID == CurMapInfo.ID && exitInfo.RegionID == regionInfo.ID) {
                                other.ExitInfoList.RemoveAt(i);
                            }
                        }
                        UpdateLines();  // 更新线信息
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cancel first backs out of any pending mode, clearing the line mark and resetting all cell
    /// flags through UpdateMap. When idle with a map loaded it asks whether to save, saves only on
    /// confirm, and closes the panel after either answer; with no map it closes at once.
    /// </summary>
    public override void OnCancel()
    {
        if (Mode != EditMode.None) {
            Mode = EditMode.None;
            if (m_selectedLine) {
                mContainer[m_selectedLine]["mark"].Active = false;
                m_selectedLine = null;
            }
            UpdateMap();
        }
        else {
            if (CurMapInfo != null) {
                Action<bool> onClose = (confirm) => {
                    if (confirm) {
                        OnSaveBtn();
                    }
                    base.OnCancel();
                };
                SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Prompt, new PromptData() {
                    Content = "关闭前是否保存当前地图？",
                    Callback = onClose,
                    Buttons = PromptButton.All,
                });
            } else {
                base.OnCancel();
            }
        }
        
    }
}
