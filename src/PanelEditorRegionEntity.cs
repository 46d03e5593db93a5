/*
 * Lists the entities placed in one map region and lets the editor add, edit or delete them. A
 * catalog tree, chosen by a type toggle and narrowed by a name filter, supplies entity templates.
 * Picking a template creates entity data stamped with the region's map and region IDs. The
 * scrollable list is a dynamic ItemList whose rows are built on demand by InitEntityItem from the
 * EntityIDList snapshot. Each change through add, delete or the edit panel's callback ends in
 * ShowEntityList, which re-sorts the region's IDs and resets the row count. Hide clears the panel
 * and invokes the callback passed to Show, so that callback must not be null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UIWidgets;
using UnityEngine.EventSystems;


public class PanelEditorRegionEntity : PanelBase
{
    #region Init
    public TreeViewEntity CatalogTree;
    public TreeViewEntityData TreeViewEntityData;
    public TMP_InputField FilterNameInput;
    public ItemList EntityList;
    public ItemList CatalogToggleItemList;
    private System.Action Callback;
    /// <summary>
    /// Int value of the MapEntityType whose catalog is loaded in the tree.
    /// </summary>
    private int CatalogType;
    private string MapID;
    private RegionInfo Region;
    /// <summary>
    /// Sorted copy of Region.EntityIDList that list rows read by index.
    /// </summary>
    private List<string> EntityIDList;
    #endregion

    #region Basic Function
    public override void Init(params object[] args)
    {
        EntityIDList = ListPool<string>.Get();

        // InitEntityItem is passed as the row builder and called for each row that becomes
        // visible.
        EntityList.Init(InitEntityItem);

        CatalogToggleItemList.Init();
        // Creates one toggle for each type from Character up to, but not including, None, so
        // toggle index i matches type value i.
        for (var type = MapEntityType.Character; type < MapEntityType.None; ++type)
        {
            // Copied to a local so that each lambda captures its own type value rather than the
            // loop variable.
            int index = (int)type;
            var container = mContainer[CatalogToggleItemList.InstantiateItem()];
            container["Label"].TextMeshProUGUI.text = type.ToChinese();
            container.SetToggleOnValueChanged(isOn=>
            {
                if (isOn)
                {
                    // Only the toggle being switched on reloads. The tree is cleared and refilled
                    // for the new type, and the name filter is reset.
                    CatalogType = index;
                    FilterNameInput.text = string.Empty;
                    TreeViewEntityData.Clear();
                    TreeViewEntityData.UpdateData(0, CatalogType);
                }
            });
        }

        CatalogTree.NodeSelected.AddListener(OnTreeViewSelected);
        FilterNameInput.onEndEdit.AddListener(value=>
        {
            // A cancelled edit clears GameTempValue.CanCancel.
            if (FilterNameInput.wasCanceled)
                GameTempValue.CanCancel = false;

            if (string.IsNullOrEmpty(value))
                ResetNameFilter();
            else
                FilterByName();
        });

        mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
    }

    public override void Show(params object[] args)
    {
        // Show expects args to be the map ID, the region and a callback, in that order.
        CatalogType = 0;
        MapID = args[0] as string;
        Region = args[1] as RegionInfo;
        Callback = args[2] as System.Action;

        for (int i = 0; i < CatalogToggleItemList.Count; i++)
        {
            // Toggles are reset without notify, then the first one is switched on and its handler
            // invoked by hand. SetIsOnWithoutNotify alone would not load the tree, for example
            // when the first toggle was already on.
            mContainer[CatalogToggleItemList.GetItem(i)].Toggle.SetIsOnWithoutNotify(false);
        }

        mContainer[CatalogToggleItemList.GetItem(0)].Toggle.SetIsOnWithoutNotify(true);
        mContainer[CatalogToggleItemList.GetItem(0)].Toggle.onValueChanged.Invoke(true);

        ShowEntityList();
    }

    public override void Refresh(params object[] args)
    {
    }

    public override void Hide()
    {
        // Setting the count to zero empties the rows before the tree data is dropped.
        EntityList.SetDynamicTotalCount(0);
        TreeViewEntityData.Clear();
        Callback();
    }

    public override void UnInit()
    {
        ListPool<string>.Recycle(EntityIDList);
    }
    #endregion

    #region TreeView
    private void OnTreeViewSelected(TreeNode<ITreeViewEntityItem> node)
    {
        // Only TreeViewEntityItem nodes create entities, so selecting any other node does nothing.
        if (node.Item is TreeViewEntityItem item)
        {
            // Holding left Ctrl asks for an amount from 1 to maxAmount, defaulting to 1. The cap
            // is 100, unless the template is an item whose MaxStack is above 1. For example, an
            // item stacking to 999 allows 1 to 999.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                System.Action<int> action = amount => CreateEntityData(item.ID, amount);
                var maxAmount = 100;

                var entityInfo = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(item.ID);
                if (entityInfo.Type == MapEntityType.Item
                && SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(entityInfo.TargetID, out var itemInfo)
                && itemInfo.MaxStack > 1)
                {
                    maxAmount = itemInfo.MaxStack;
                }

                PanelEditorInteger.Open(1, 1, maxAmount, "数量", action);
            }
            else
            {
                CreateEntityData(item.ID, 1);
            }

            // Selection is cleared after every pick, so the tree never keeps a selected template.
            CatalogTree.DeselectAll();
        }
    }
    #endregion

    #region ByName
    private void ResetNameFilter()
    {
        // Visibility changes are batched between BeginUpdate and EndUpdate, with CollectionChanged
        // raised once for the whole pass.
        CatalogTree.Nodes.BeginUpdate();
        foreach (var node in CatalogTree.Nodes)
        {
            foreach (var child in node.Nodes)
            {
                child.SetVisibleWithoutNotify(true);
            }
            node.SetVisibleWithoutNotify(true);
        }
        CatalogTree.Nodes.CollectionChanged();
        CatalogTree.Nodes.EndUpdate();
    }

    private void FilterByName()
    {
        TreeNode<ITreeViewEntityItem> target = null;
        CatalogTree.Nodes.BeginUpdate();
        // Only two levels are handled: a top node stays visible when any of its direct children
        // match, and deeper nodes are not checked.
        foreach (var node in CatalogTree.Nodes)
        {
            bool visible = false;
            foreach (var child in node.Nodes)
            {
                var item = child.Item as TreeViewEntityItem;

                // Matching is a case-sensitive substring test against the template name.
                child.SetVisibleWithoutNotify(item.Name.Contains(FilterNameInput.text));
                if (child.IsVisible)
                {
                    visible = true;
                    // Keeps the first match in tree order, which the view then scrolls to.
                    if (target == null)
                        target = child;
                }
            }
            node.SetVisibleWithoutNotify(visible);
        }
        CatalogTree.Nodes.CollectionChanged();
        CatalogTree.Nodes.EndUpdate();

        if (target != null)
            CatalogTree.ScrollToAnimated(target);
    }
    #endregion

    #region Entity List
    private bool CanEditMapEntity(string entityID)
    {
        var originData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData(entityID);
        // Entities may be edited when no mod is active (CurModID 0) or when the entity belongs to
        // the active mod. Otherwise a prompt is shown and false is returned.
        if (Custom.Distribution.ModManager.CurModID == 0 || originData.ModID == Custom.Distribution.ModManager.CurModID)
        {
            return true;
        }
        else
        {
            var promptData = new PromptData()
            {
                Content = "系统实体无法修改。",
                YesText = Singleton<LocalizationManager>.Instance.GetText(ConstText.Confirm),
                Buttons = PromptButton.Yes,
            };
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Prompt, promptData);

            return false;
        }
    }

    private void OnEditEntityBtn(string entityID)
    {
        var originData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData(entityID);
        var entityInfo = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityInfo(originData.InfoID);
        // An entity whose template is missing cannot be edited and only produces a prompt.
        if (entityInfo == null)
        {
            var promptData = new PromptData()
            {
                Buttons = PromptButton.Yes,
                YesText = Singleton<LocalizationManager>.Instance.GetText(ConstText.Confirm),
                Content = "实体关联的实体模板不存在，请删除该实体",
            };
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Prompt, promptData);
        }
        else
        {
            System.Action callback = () =>
            {
                // The list is rebuilt after the edit panel reports back, since the edit may change
                // names or sort order.
                ShowEntityList();
            };

            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EditMapEntityData, entityID, callback, Custom.Distribution.ModManager.CurModID);
        }
    }

    private void OnDeleteEntityBtn(string entityID)
    {
        var originData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData(entityID);
        // The region is looked up from the entity's own location and region IDs and captured
        // before the prompt, so the confirm callback removes the ID from that region.
        var oldRegionInfo = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(originData.LocationID, originData.RegionID);
        System.Action<bool> callback = confirm =>
        {
            if (confirm)
            {
                SingletonMonoBehaviour<MapEntityModel>.Instance.RemoveEntityByEditor(entityID);
                oldRegionInfo.EntityIDList.Remove(entityID);
                ShowEntityList();
            }
        };

        var desc = Singleton<LocalizationManager>.Instance.Format("删除后将无法恢复，是否确实要删除{0}？", entityID);
        var promptData = new PromptData()
        {
            Content = desc,
            Callback = callback,
            Buttons = PromptButton.Yes | PromptButton.No,
        };

        SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Prompt, promptData);
    }

    private void CreateEntityData(string infoID, int amount)
    {
        // The pooled list is returned when the using block ends, so entity data must not be kept
        // from it afterwards.
        using (ListPool<MapEntityData>.Block(out var entityDataList))
        {
            SingletonMonoBehaviour<MapEntityModel>.Instance.CreateEntityDataByEditor(infoID, amount, Custom.Distribution.ModManager.CurModID, entityDataList);
            foreach (var entityData in entityDataList)
            {
                // Each created entity is stamped with the active mod and this map and region, used
                // as both its current and its origin location, and then recorded in the region.
                entityData.ModID = Custom.Distribution.ModManager.CurModID;
                entityData.LocationID = MapID;
                entityData.RegionID = Region.ID;
                entityData.OriginLocationID = MapID;
                entityData.OriginRegionID = Region.ID;
                Region.AddEntityID(entityData.ID);
            }
        }
        ShowEntityList();
    }

    private void ShowEntityList()
    {
        EntityIDList.Clear();
        // Sorts the region's own list in place, then copies it so rows index a stable snapshot.
        Region.EntityIDList.Sort(SingletonMonoBehaviour<MapEntityModel>.Instance.SortEditorEntityList);
        EntityIDList.AddRange(Region.EntityIDList);
        // Resetting the total count makes the dynamic list rebuild its rows through
        // InitEntityItem.
        EntityList.SetDynamicTotalCount(EntityIDList.Count);
    }

    private void InitEntityItem(Transform trans, int index)
    {
        var entityID = EntityIDList[index];
        var container = mContainer[trans];
        var entityData = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData(entityID);
        container["Name"].TextMeshProUGUI.text = entityData.GetEditorName();
        container["EntityID"].TextMeshProUGUI.text = entityID;
        // Button handlers are rebound each time a row is built, so a reused row acts on its
        // current entity ID. Both buttons check edit permission first.
        container["EditBtn"].SetButtonOnClick(()=>
        {
            if (CanEditMapEntity(entityID))
                OnEditEntityBtn(entityID);
        });
        container["DeleteBtn"].SetButtonOnClick(()=>
        {
            if (CanEditMapEntity(entityID))
                OnDeleteEntityBtn(entityID);
        });
    }
    #endregion
}
