/*
 * Stores a serializable tree node's ID and display name, draws the name onto a
 * TreeViewTriggerComponent, and shows its warning icon when the TriggerModel trigger with this ID
 * fails validation. Only name changes raise OnChange.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UIWidgets;

[Serializable]
public class TreeViewTriggerItem : ITreeViewTriggerItem, IObservable
{
	[SerializeField]
	private string id;

	[SerializeField]
	private string name;

	public string ID
	{
		get
		{
			return this.id;
		}
		set
		{
			if (this.id != value)
			{
				this.id = value;
			}
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			if (this.name != value)
			{
				this.name = value;
				if (this.OnChange != null)
				{
					this.OnChange();
				}
			}
		}
	}

	public TreeViewTriggerItem(string itemID, string itemName)
	{
		this.id = itemID;
		this.name = itemName;
	}

	public event OnChange OnChange;

	public event OnValidate OnValidate;

	public void Display(TreeViewTriggerComponent component)
	{
		if (component.Icon.gameObject.activeSelf)
		{
			component.Icon.gameObject.SetActive(false);
		}
		component.TextAdapter.text = this.Name;
		component.name = this.Name;
	}

	public void UpdateWarning(TreeViewTriggerComponent component)
	{
		// A missing trigger hides the warning rather than flagging it.
		Trigger trigger = SingletonMonoBehaviour<TriggerModel>.Instance.GetTrigger(this.ID);
		if (trigger != null)
		{
			component.WarningIcon.gameObject.SetActive(!trigger.Validate());
		}
		else
		{
			component.WarningIcon.gameObject.SetActive(false);
		}
	}

	public void Validate()
	{
		if (this.OnValidate != null)
		{
			this.OnValidate();
		}
	}

	public string GetSortText()
	{
		// Sorting follows the ID, not the displayed name, so the visible order can differ from
		// alphabetical order by name.
		return this.ID;
	}
}
