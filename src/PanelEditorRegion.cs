/*
 * Edits one or more map regions at once through a panel of name and description fields, attribute
 * toggles and numeric property inputs. Init builds one toggle per RegionAttributes value and one
 * input per RegionProperty value, and these stay for the panel's lifetime. Show then loads the
 * first region's values into shared working state, which the toggles and inputs change. OnConfirm
 * writes that state onto every region passed in, invokes the callback and closes the panel. Hide
 * empties the region list so the next Show starts fresh.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UIWidgets;

public class PanelEditorRegion : PanelBase
{
    public TMPro.TMP_InputField NameInput;
    public TMPro.TMP_InputField DescInput;
    public ItemList AttributeList;
    public ItemList PropertyList;

    /// <summary>
    /// Filled by Show with AddRange and emptied by Hide, so it holds only the regions of the
    /// current showing.
    /// </summary>
    private List<RegionInfo> Regions;
    /// <summary>
    /// Working attribute flags, seeded from the first region and changed bit by bit by the toggles.
    /// </summary>
    private RegionAttributes Attributes;
    /// <summary>
    /// Kept in the same order as the attribute toggle items, so index i in ShowContent pairs the
    /// i-th toggle with its flag.
    /// </summary>
    private List<RegionAttributes> AttributeValues;
    /// <summary>
    /// Working property values keyed by the enum's int value, seeded from the first region and
    /// updated by the input fields.
    /// </summary>
    private Dictionary<int, int> PropertyMap;
    private System.Action<List<RegionInfo>> Callback;

    public override void Init(params object[] args)
    {
        // All three collections come from pools and are returned in UnInit.
        PropertyMap = DictionaryPool<int, int>.Get();
        AttributeValues = ListPool<RegionAttributes>.Get();
        Regions = ListPool<RegionInfo>.Get();

        InitAttributeList();
        InitPropertyList();

        mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
    }

    public override void Show(params object[] args)
    {
        // Assumes args[0] is a non-empty list, since Regions[0] is read right after.
        Regions.AddRange(args[0] as List<RegionInfo>);
        Callback = args[1] as System.Action<List<RegionInfo>>;
        Attributes = Regions[0].Attributes;
        // The map is copied entry by entry, so edits do not touch the first region's own
        // dictionary until confirm.
        PropertyMap.Clear();
        if (Regions[0].PropertyMap != null)
        {
            foreach (var kv in Regions[0].PropertyMap)
            {
                PropertyMap.Add(kv.Key, kv.Value);
            }
        }

        ShowContent();
    }

    public override void Refresh(params object[] args)
    {
    }

    public override void Hide()
    {
        Regions.Clear();
        Callback = null;
    }

    public override void UnInit()
    {
        DictionaryPool<int, int>.Recycle(PropertyMap);
        ListPool<RegionAttributes>.Recycle(AttributeValues);
        ListPool<RegionInfo>.Recycle(Regions);
    }

    private void InitAttributeList()
    {
        AttributeList.Init();
        foreach(RegionAttributes attribute in System.Enum.GetValues(typeof(RegionAttributes)))
        {
            TransformContainer container = mContainer[AttributeList.InstantiateItem()];
            container["Label"].TextMeshProUGUI.text = attribute.ToChinese();
            // Each callback sets or clears only its own flag. For example, with Attributes holding
            // A|B, switching B off leaves A.
            container.SetToggleOnValueChanged(isOn=>
            {
                if (isOn)
                    Attributes |= attribute;
                else
                    Attributes &= ~attribute;
            });
            container.ToolTip.Init(PanelEnum.ToolTip, attribute.GetCustomTooltip());
            AttributeValues.Add(attribute);
        }
    }

    private void InitPropertyList()
    {
        PropertyList.Init();
        foreach (RegionProperty property in System.Enum.GetValues(typeof(RegionProperty)))
        {
            TransformContainer container = mContainer[PropertyList.InstantiateItem()];
            container["Name"].TextMeshProUGUI.text = property.ToChinese();
            container["Name"].ToolTip.Init(PanelEnum.ToolTip, property.GetCustomTooltip());
            // Input outside the property's range, or input that is not an integer, falls back to
            // the minimum. For example, with a range of 0 to 10, entering 15 shows 0 and stores 0.
            container["InputField"].SetTMPInputFieldOnEndEdit(value=>
            {
                var (min, max) = property.GetRangeInt();
                if (int.TryParse(value, out int val) && val >= min && val <= max)
                {
                    PropertyMap[(int)property] = val;
                }
                else
                {
                    container["InputField"].TMP_InputField.text = min.ToString();
                    PropertyMap[(int)property] = min;
                }
            });
        }
    }

    private void ShowContent()
    {
        NameInput.text = Regions[0].GetName();
        DescInput.text = Regions[0].GetDesc();
        for (int i = 0; i < AttributeValues.Count; i++)
        {
            // SetIsOnWithoutNotify keeps the toggle callbacks from changing Attributes while the
            // loaded values are displayed.
            var toggle = mContainer[AttributeList.GetItem(i)].Toggle;
            toggle.SetIsOnWithoutNotify(Regions[0].CheckAttributes(AttributeValues[i]));
        }

        var properties = System.Enum.GetValues(typeof(RegionProperty));
        for (int i = 0; i < properties.Length; i++)
        {
            var item = mContainer[PropertyList.GetItem(i)];
            // A property missing from the map leaves amount at 0, so the field shows 0. This
            // relies on the list items being in enum order, as created in InitPropertyList.
            PropertyMap.TryGetValue((int)properties.GetValue(i), out int amount);
            item["InputField"].TMP_InputField.SetTextWithoutNotify(amount.ToString());
        }
    }

    public override void OnConfirm()
    {
        foreach (var region in Regions)
        {
            var languageData = region.GetLanguageData();
            // An empty name field keeps each region's existing name, while the description is
            // always overwritten, even with empty text.
            if (!string.IsNullOrEmpty(NameInput.text))
            {
                languageData.Map["Name"] = NameInput.text;
            }

            languageData.Map["Desc"] = DescInput.text;
            region.Attributes = Attributes;
            // Every region gets a copy of the same property values. An empty working map clears
            // each region's existing map instead of leaving it unchanged.
            if (PropertyMap.Count > 0)
            {
                if (region.PropertyMap == null)
                    region.PropertyMap = new Dictionary<int, int>();
                else
                    region.PropertyMap.Clear();

                foreach (var kv in PropertyMap)
                {
                    region.PropertyMap[kv.Key] = kv.Value;
                }
            }
            else
            {
                region.PropertyMap?.Clear();
            }
        }

        // Called before Close, so the callback receives the list while it still holds the edited
        // regions.
        Callback(Regions);

        SingletonMonoBehaviour<UIManager>.Instance.Close(this);
    }
}
