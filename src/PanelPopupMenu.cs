using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A menu of buttons at a screen point. SetArgs gives the number of items and the place before it
/// opens; each PopupMenu_SetItem event fills one item with its label and action. A click closes
/// the menu and runs the action.
/// </summary>
public class PanelPopupMenu : PanelBase
{
	public ItemList MenuList;

	private static int sItemCount;

	private static Vector2 sPosition;

	private static int sWidth;

	public static void SetArgs(int itemCount, UIDirection direction, Vector2 position, RectTransform anchor, RectTransform bounds, int width)
	{
		sItemCount = itemCount;
		sPosition = position;
		sWidth = width;
	}

	public override void Init(params object[] args)
	{
		MenuList.Init();
		EventDispatcher.AddListener<int, string, UnityAction>(Events.EventType.PopupMenu_SetItem, SetItem);
	}

	public override void Show(params object[] args)
	{
		transform.position = sPosition;
		MenuList.TrimItem(0);
		for (int i = 0; i < sItemCount; i++)
		{
			var item = MenuList.InstantiateItem();
			(item as RectTransform).sizeDelta = new Vector2(sWidth, 0);
			item.gameObject.SetActive(false);
		}
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	public override void UnInit()
	{
		EventDispatcher.RemoveListener<int, string, UnityAction>(Events.EventType.PopupMenu_SetItem, SetItem);
	}

	private void SetItem(int slot, string label, UnityAction onClick)
	{
		var item = mContainer[MenuList.GetItem(slot)];
		item.Active = true;
		item["Label"].TextMeshProUGUI.text = label;
		item.SetButtonOnClick(() =>
		{
			SingletonMonoBehaviour<UIManager>.Instance.Close(this);
			onClick();
		});
	}
}
