/*
 * Represents a category node in the trigger tree view: renaming raises OnChange, Display shows the
 * name and icon on a component, UpdateWarning flags child triggers that need fixing, and Validate
 * raises OnValidate.
 */
using UIWidgets;
using UnityEngine;

// 树式组件触发器分类
public class TreeViewTriggerCatalog : ITreeViewTriggerItem, IObservable
{
    private string name = null; // 触发器分类名称

    public string Name
    {
        get => name;

        set
        {
            // OnChange fires only on a real change, so assigning the same name again notifies no
            // listeners.
            if (name != value)
            {
                name = value;
                OnChange?.Invoke();
            }
        }
    }

    public bool IsDefault; // 是否是初始分类

    public TreeViewTriggerCatalog(string itemName, bool isDefault) {
        // Sets the field directly, so construction raises no OnChange.
        name = itemName;
        IsDefault = isDefault;
    }

    // 更改事件
    public event OnChange OnChange;

    // 验证事件
    public event OnValidate OnValidate;

    // 显示在树式组件上
    public void Display(TreeViewTriggerComponent component) {
        if (!component.Icon.gameObject.activeSelf) {
            component.Icon.gameObject.SetActive(true);
        }
        component.TextAdapter.text = Name;
        component.name = Name;
    }

    // 解析旗下的所有组件树触发器，如果存在未完成的事件，则显示感叹号
    public void UpdateWarning(TreeViewTriggerComponent component) {
        var needWarn = false;
        foreach (var node in component.Node.Nodes) {
            // Each child is cast to TreeViewTriggerItem; the scan stops at the first trigger with
            // NeedFix.
            var item = node.Item as TreeViewTriggerItem;
            var trigger = TriggerModel.Instance.GetTrigger(item.ID);
            if (trigger != null && trigger.NeedFix) {
                needWarn = true;
                break;
            }
        }
        // The warning icon is hidden when no child needs fixing, including when there are no
        // children.
        component.WarningIcon.gameObject.SetActive(needWarn);
    }

    // 验证分类信息是否完整
    public void Validate() {
        OnValidate?.Invoke();
    }

    // 树的排序方式
    public string GetSortText() {
        return Name;
    }
}
