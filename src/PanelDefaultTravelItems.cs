/*
 * Lets the player choose default travel items. The left list shows vault items whose subtype is
 * flagged optional in preparation, and the right list shows the items ItemModel holds as default
 * travel items, with their set amounts. Show expects the backpack weight and max capacity as ints
 * in args[0] and args[1]. It takes two pooled filters from ItemModel, which Hide hands back, then
 * forces the first type toggle of each list on to fill both lists. Clicking an item opens an
 * amount input whose callback writes the amount to ItemModel and redraws rows, lists and total
 * weight. Right-clicking a default item sets its amount to zero.
 */
using System;
using System.Collections.Generic;
using Custom;
using DG.Tweening;
using Events;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelDefaultTravelItems : PanelBase
{
    [SerializeField] private ItemList m_InventoryToggleList;
    [SerializeField] private ItemList m_DefaultToggleList;
    [SerializeField] private DynamicItemList m_InventoryList;
    [SerializeField] private DynamicItemList m_DefaultList;
    [SerializeField] private UIEnterExitListener m_UIEnterExitListener;
    [SerializeField] private TextMeshProUGUI m_CurrentWeightText;
    [SerializeField] private TextMeshProUGUI m_MaxCapacityText;
    [SerializeField] private ItemFilterUI      m_VaultFilterUI;
    [SerializeField] private ItemFilterUI      m_BackpackFilterUI;
    [SerializeField] private ItemSorterUI      m_VaultSorterUI;
    /// <summary>
    /// Last type chosen in each toggle list, where -1 stands for the "All" entry; kept across Show
    /// calls and copied into the new filters.
    /// </summary>
    private                  int               m_SelectedInventoryType;
    private                  int               m_SelectedDefaultType;
    /// <summary>
    /// Vault item predicate: rejects items whose info can't be found, and otherwise keeps only
    /// subtypes collected in SubTypeMap.
    /// </summary>
    private                  Func<ItemData, bool> m_ItemFilterFunc;
    /// <summary>
    /// Subtype IDs flagged isOptionalInPreparation, filled once in InitToggles from a pooled set
    /// that UnInit returns.
    /// </summary>
    private                  HashSet<int>      SubTypeMap;
    private                  ItemFilter        m_InventoryFilter;
    private                  ItemFilter        m_DefaultItemFilter;
    /// <summary>
    /// Weight of the backpack passed to Show, weight of the current default items, and the limit
    /// their sum is checked against in UpdateWeight.
    /// </summary>
    private                  int               m_MaxCapacity;
    private                  int               m_BackpackWeight;
    private                  int               m_DefaultItemsWeight;
    /// <summary>
    /// Key under which the vault sort options are stored in the inventory, shared by the sorter UI
    /// and UpdateInventoryItemInfoList.
    /// </summary>
    private const           string            m_VaultSorterKey = "vault_default";

    public override void Init(params object[] args)
    {
        // Must be taken before InitToggles, which fills it.
        SubTypeMap = HashSetPool<int>.Get();

        InitToggles();

        m_DefaultList.Init(DynamicItemList.UIDataType.Generic, UpdateDefaultItem);
        m_DefaultList.onDynamicItemInstantiate = OnDefaultItemInstantiate;

        m_InventoryList.Init(DynamicItemList.UIDataType.Generic, UpdateInventoryItem);
        m_InventoryList.onDynamicItemInstantiate = OnInventoryItemInstantiate;

        // Init filters and sorters
        m_VaultFilterUI.Init(() => { UpdateInventoryItemInfoList(false); });
        // Filter changes rebuild a list without resetting its scroll position.
        m_BackpackFilterUI.Init(() => { UpdateDefaultItemInfoList(false); });
        m_VaultSorterUI.Init(RuntimeLayer, OnVaultSortOptionsChanged);

        // Runs for each vault item while copying, so its per-item lookup sits on the list rebuild
        // path.
        m_ItemFilterFunc = (item) =>
        {
            if (!SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(item?.InfoID, out var infoData))
            {
                return false;
            }

            return SubTypeMap.Contains(infoData.SubType);
        };

        // While the pointer is over the panel, mouse button 1 is blocked for the game; leaving
        // unblocks it.
        m_UIEnterExitListener.onPointerEnter = (go, eventData) =>
        {
            GameTempValue.DisableMouse1 = true;
        };
        m_UIEnterExitListener.onPointerExit = (go, eventData) =>
        {
            GameTempValue.DisableMouse1 = false;
        };
        
        mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
    }

    public override void Show(params object[] args)
    {
        // Casts fail if the caller passes anything other than two ints in this order.
        m_BackpackWeight = (int)args[0];
        m_MaxCapacity = (int)args[1];

        // Both filters come from ItemModel's pool and must be recycled in Hide; they are fetched
        // here because the toggle handlers invoked below write into them.
        m_InventoryFilter = SingletonMonoBehaviour<ItemModel>.Instance.GetItemFilter();
        m_DefaultItemFilter = SingletonMonoBehaviour<ItemModel>.Instance.GetItemFilter();
        m_InventoryFilter.ItemType = m_SelectedInventoryType;
        m_DefaultItemFilter.ItemType = m_SelectedDefaultType;

        m_VaultFilterUI.SetData(m_InventoryFilter, RuntimeLayer);
        m_BackpackFilterUI.SetData(m_DefaultItemFilter, RuntimeLayer);
        m_VaultSorterUI.SetData(m_VaultSorterKey);

        // SetIsOnWithoutNotify followed by an explicit Invoke makes the handler run even when the
        // toggle was already on, so the lists are always rebuilt on Show. Index 0 is the "All"
        // entry because -1 is sorted first.
        mContainer[m_InventoryToggleList.GetItem(0)].Toggle.SetIsOnWithoutNotify(true);
        mContainer[m_InventoryToggleList.GetItem(0)].Toggle.onValueChanged.Invoke(true);
        mContainer[m_DefaultToggleList.GetItem(0)].Toggle.SetIsOnWithoutNotify(true);
        mContainer[m_DefaultToggleList.GetItem(0)].Toggle.onValueChanged.Invoke(true);

        m_MaxCapacityText.SetText("{0}", m_MaxCapacity);

        UpdateWeight();
    }

    public override void Refresh(params object[] args)
    {
    }

    public override void Hide()
    {
        // Returns the filters taken in Show, so Show and Hide have to stay paired.
        SingletonMonoBehaviour<ItemModel>.Instance.RecycleItemFilter(m_InventoryFilter);
        SingletonMonoBehaviour<ItemModel>.Instance.RecycleItemFilter(m_DefaultItemFilter);

        m_InventoryList.ClearList();
        m_DefaultList.ClearList();
        // The pointer's exit is not reported once the panel is gone, so the block ends here.
        GameTempValue.DisableMouse1 = false;

        // Tells listeners the default items may have changed once the panel closes.
        EventDispatcher.Broadcast(Events.EventType.TravelPrepare_UpdateDefaultItems);
    }

    public override void UnInit()
    {
        HashSetPool<int>.Recycle(SubTypeMap);
    }

    private void InitToggles()
    {
        m_DefaultToggleList.Init(null);
        m_InventoryToggleList.Init(null);
        // As in the prefab, each list's toggles are one group, so one type is chosen at a time.
        mContainer[m_DefaultToggleList.transform].ToggleGroup.allowSwitchOff = false;
        mContainer[m_InventoryToggleList.transform].ToggleGroup.allowSwitchOff = false;
        // The pooled list is returned when the using scope ends at the end of this method.
        using var _ = ListPool<int>.Block(out var TypeList);
        // -1 is the "All" entry; each filter and copy call receives it as the type.
        TypeList.Add(-1);

        // Collects every optional subtype and, once each, the parent types they belong to, so only
        // types with optional subtypes get a toggle.
        foreach (var pair in SingletonMonoBehaviour<ItemModel>.Instance.mGameData.ItemSubTypeInfoMap)
        {
            var info = pair.Value;
            if (!info.isOptionalInPreparation)
            {
                continue;
            }
            SubTypeMap.Add(info.ID);
            if (!TypeList.Contains(info.ParentType))
            {
                TypeList.Add(info.ParentType);
            }
        }

        // -1 always goes first and the rest go by SortID; e.g. parents with SortID 5 and 2 give
        // [-1, type(2), type(5)].
        TypeList.Sort((x, y) =>
        {
            if (x == -1)
            {
                return -1;
            }

            if (y == -1)
            {
                return 1;
            }

            var infoX = SingletonMonoBehaviour<ItemModel>.Instance.GetItemTypeInfo(x);
            var infoY = SingletonMonoBehaviour<ItemModel>.Instance.GetItemTypeInfo(y);
            return infoX.SortID.CompareTo(infoY.SortID);
        });

        // Both lists get one toggle per type in the same order, so index 0 is "All" in each.
        foreach (var typeID in TypeList)
        {
            var defaultContainer = mContainer[m_DefaultToggleList.InstantiateItem(-1)];
            var inventoryContainer = mContainer[m_InventoryToggleList.InstantiateItem(-1)];

            if (typeID == -1)
            {
                defaultContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.AllText);
                inventoryContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(ConstText.AllText);
            }
            else
            {
                var info = SingletonMonoBehaviour<ItemModel>.Instance.GetItemTypeInfo(typeID);
                defaultContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(info.NameID);
                inventoryContainer["Name"].TextMeshProUGUI.text = Singleton<LocalizationManager>.Instance.GetText(info.NameID);
            }

            // Each handler captures its own typeID and ignores off events, so only the newly
            // chosen toggle stores the type and rebuilds with the scroll reset.
            defaultContainer.SetToggleOnValueChanged((isOn) =>
            {
                if (isOn)
                {
                    m_SelectedDefaultType = typeID;
                    m_DefaultItemFilter.ItemType = typeID;
                    UpdateDefaultItemInfoList(true);
                }
            });

            inventoryContainer.SetToggleOnValueChanged((isOn) =>
            {
                if (isOn)
                {
                    m_SelectedInventoryType = typeID;
                    m_InventoryFilter.ItemType = typeID;
                    UpdateInventoryItemInfoList(true);
                }
            });
        }
    }

    /// <summary>
    /// Copies vault items of the selected type that pass the subtype predicate, sorts them with the
    /// stored vault options, then applies the filter UI's conditions to get the ItemInfo rows.
    /// </summary>
    private void UpdateInventoryItemInfoList(bool resetPos)
    {
        var itemDataList = ListPool<ItemData>.Get();
        var filteredItems = ListPool<ItemInfo>.Get();

        SingletonMonoBehaviour<ItemModel>.Instance.Inventory[InventoryType.Vault].CopyFilteredItemsByTypeTo(m_SelectedInventoryType, m_ItemFilterFunc, itemDataList);
        // With no matching items the sort and filter are skipped and an empty list is shown.
        if (itemDataList.Count > 0)
        {
            var options = SingletonMonoBehaviour<ItemModel>.Instance.Inventory.GetSortOptions(m_VaultSorterKey);
            ItemSorter.Sort(itemDataList, options);
            
            m_InventoryFilter.Apply(itemDataList, filteredItems);
        }
        
        m_InventoryList.SetDataList(filteredItems);
        m_InventoryList.UpdateList(resetPos);

        ListPool<ItemData>.Recycle(itemDataList);
        ListPool<ItemInfo>.Recycle(filteredItems);
    }

    /// <summary>
    /// Unlike the vault list, this one is neither sorted nor checked against SubTypeMap; it takes
    /// ItemModel's default list for the selected type and applies only the filter UI.
    /// </summary>
    private void UpdateDefaultItemInfoList(bool resetPos)
    {
        var itemInfoList = ListPool<ItemInfo>.Get();
        var filteredItems = ListPool<ItemInfo>.Get();

        SingletonMonoBehaviour<ItemModel>.Instance.GetDefaultTravelItemList(m_SelectedDefaultType, itemInfoList);
        m_DefaultItemFilter.Apply(itemInfoList, filteredItems);
        
        m_DefaultList.SetDataList(filteredItems);
        m_DefaultList.UpdateList(resetPos);

        ListPool<ItemInfo>.Recycle(itemInfoList);
        ListPool<ItemInfo>.Recycle(filteredItems);
    }

    /// <summary>
    /// Fills a vault row: name, vault amount, and a mark when the item is already a default travel
    /// item. Rows whose index has no data are left as they are.
    /// </summary>
    private void UpdateInventoryItem(Transform trans, int index)
    {
        var container = mContainer[trans];

        if (!m_InventoryList.TryGetData(index, out ItemInfo infoData))
        {
            return;
        }

        container["Name"].TextMeshProUGUI.text = infoData.GetText("Name");

        int amount = SingletonMonoBehaviour<ItemModel>.Instance.Inventory[InventoryType.Vault].GetItemAmount(infoData.ID);
        Singleton<LocalizationManager>.Instance.FormatNumberWithChineseUnit(container["Amount"].TextMeshProUGUI, amount);
        
        container["mark"].Active = SingletonMonoBehaviour<ItemModel>.Instance.IsDefaultTravelItem(infoData.ID);
    }

    /// <summary>
    /// Rows are reused by the dynamic list, so each handler looks up the row's current index and
    /// data from its transform when fired instead of capturing them at creation.
    /// </summary>
    private void OnInventoryItemInstantiate(Transform transform)
    {
        var container = mContainer[transform];

        // Returns null, and no tooltip opens, when the row no longer maps to data.
        Func<PanelBase> openToolTip = () =>
        {
            if (!m_InventoryList.TryGetItemIndex(transform, out int index))
            {
                return null;
            }

            if (!m_InventoryList.TryGetData(index, out ItemInfo infoData))
            {
                return null;
            }

            var args = ItemDetailUIArgs.Get();
            args.Info = infoData;
            args.EnableAltKey = true;
            args.Tips.Add(Singleton<LocalizationManager>.Instance.GetText("1951"));
            return SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.ItemDetail, args);
        };
        
        container["button"].ToolTip.InitFixedPositionPanel(PanelEnum.ItemDetail, openToolTip);
        
        container["button"].SetButtonOnClick(() =>
        {
            if (!m_InventoryList.TryGetItemIndex(transform, out int index))
            {
                return;
            }

            if (!m_InventoryList.TryGetData(index, out ItemInfo infoData))
            {
                return;
            }

            // After storing the new amount, redraws this row's mark, the default list (which may
            // gain or lose the item) and the total weight.
            Action<int> updateAmount = (value) =>
            {
                SingletonMonoBehaviour<ItemModel>.Instance.SetDefaultTravelItem(infoData.ID, value);
                UpdateInventoryItem(transform, index);
                UpdateDefaultItemInfoList(false);
                UpdateWeight();
            };

            // The input starts at the current default amount and is limited to 0..1000.
            var uidata = PanelInputAmount.GetArgs();
            uidata.CurValue = SingletonMonoBehaviour<ItemModel>.Instance.GetDefaultTravelItemAmount(infoData.ID);
            uidata.MinValue = 0;
            uidata.MaxValue = 1000;
            uidata.Title = Singleton<LocalizationManager>.Instance.GetText("1953");
            uidata.Content = infoData.GetText("Name");
            uidata.Callback = updateAmount;
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.InputAmount);
        });
    }

    /// <summary>
    /// Fills a default-item row with its set amount. A warning with the vault count is shown when
    /// the vault holds fewer than that amount, e.g. set 5 with 3 in the vault warns with 3.
    /// </summary>
    private void UpdateDefaultItem(Transform trans, int index)
    {
        var container = mContainer[trans];

        if (!m_DefaultList.TryGetData(index, out ItemInfo infoData))
        {
            return;
        }

        container["Name"].TextMeshProUGUI.text = infoData.GetText("Name");

        int amount = SingletonMonoBehaviour<ItemModel>.Instance.GetDefaultTravelItemAmount(infoData.ID);
        int haveAmount = SingletonMonoBehaviour<ItemModel>.Instance.Inventory[InventoryType.Vault].GetItemAmount(infoData.ID);
        Singleton<LocalizationManager>.Instance.FormatNumberWithChineseUnit(container["Amount"].TextMeshProUGUI, amount);

        if (haveAmount < amount)
        {
            container["warn"].Active = true;
            container["warn"].ToolTip.InitFixedPositionPanel(PanelEnum.ToolTip, 
                Singleton<LocalizationManager>.Instance.FormatTextID("1948", haveAmount.ToString()));
        }
        else
        {
            container["warn"].Active = false;
        }
        
        // Refreshes an open tooltip so it matches the redrawn row.
        container["button"].ToolTip.Refresh();
    }

    /// <summary>
    /// Same lookup-at-event-time pattern as the vault rows, with a right-click added to clear the
    /// item.
    /// </summary>
    private void OnDefaultItemInstantiate(Transform transform)
    {
        var container = mContainer[transform];

        Func<PanelBase> openToolTip = () =>
        {
            if (!m_DefaultList.TryGetItemIndex(transform, out int index))
            {
                return null;
            }

            if (!m_DefaultList.TryGetData(index, out ItemInfo infoData))
            {
                return null;
            }

            var args = ItemDetailUIArgs.Get();
            args.Info = infoData;
            args.EnableAltKey = true;
            args.Tips.Add(Singleton<LocalizationManager>.Instance.GetText("1954"));
            args.Tips.Add(Singleton<LocalizationManager>.Instance.GetText("1955"));
            return SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.ItemDetail, args);
        };
        
        container["button"].ToolTip.InitFixedPositionPanel(PanelEnum.ItemDetail, openToolTip);
        container["button"].SetButtonOnClick(() =>
        {
            if (!m_DefaultList.TryGetItemIndex(transform, out int index))
            {
                return;
            }

            if (!m_DefaultList.TryGetData(index, out ItemInfo infoData))
            {
                return;
            }

            // An amount of 0 drops the item from the default list and clears its vault mark, so
            // both lists are rebuilt; any other value only changes this row's text and warning.
            Action<int> updateAmount = (value) =>
            {
                SingletonMonoBehaviour<ItemModel>.Instance.SetDefaultTravelItem(infoData.ID, value);
                if (value == 0)
                {
                    UpdateInventoryItemInfoList(false);
                    UpdateDefaultItemInfoList(false);
                }
                else
                {
                    UpdateDefaultItem(transform, index);
                }
                UpdateWeight();
            };

            var uidata = PanelInputAmount.GetArgs();
            uidata.CurValue = SingletonMonoBehaviour<ItemModel>.Instance.GetDefaultTravelItemAmount(infoData.ID);
            uidata.MinValue = 0;
            uidata.MaxValue = 1000;
            uidata.Title = Singleton<LocalizationManager>.Instance.GetText("1953");
            uidata.Content = infoData.GetText("Name");
            uidata.Callback = updateAmount;
            SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.InputAmount);
        });

        // Right-click is a shortcut for setting the amount to 0, with the same rebuilds.
        container["button"].SetOnRightClick((go, eventData) =>
        {
            if (!m_DefaultList.TryGetItemIndex(transform, out int index))
            {
                return;
            }

            if (!m_DefaultList.TryGetData(index, out ItemInfo infoData))
            {
                return;
            }
            
            SingletonMonoBehaviour<ItemModel>.Instance.SetDefaultTravelItem(infoData.ID, 0);
            UpdateInventoryItemInfoList(false);
            UpdateDefaultItemInfoList(false);
            UpdateWeight();
        });
    }

    /// <summary>
    /// Total is backpack weight plus default items weight, red only when it exceeds the capacity;
    /// e.g. 80 + 30 = 110 against 100 is red, exactly 100 stays white.
    /// </summary>
    private void UpdateWeight()
    {
        m_DefaultItemsWeight = SingletonMonoBehaviour<ItemModel>.Instance.GetDefaultTravelItemsWeight();
        
        var weight = m_BackpackWeight + m_DefaultItemsWeight;
        m_CurrentWeightText.SetText("{0}", weight);
        
        if (weight > m_MaxCapacity)
        {
            m_CurrentWeightText.color = Color.red;
        }
        else
        {
            m_CurrentWeightText.color = Color.white;
        }
    }

    /// <summary>
    /// Stores the new options under the vault key first, since the rebuild reads them back from the
    /// inventory.
    /// </summary>
    private void OnVaultSortOptionsChanged(List<ItemSortOption> newOptions)
    {
        SingletonMonoBehaviour<ItemModel>.Instance.Inventory.UpdateSortOptions(m_VaultSorterKey, newOptions);
        UpdateInventoryItemInfoList(false);
    }
}
