// Stand-in for the UIWidgets asset (namespace UIWidgets): the tree node, observable list, change
// notification and text adapter that the game's tree views use. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace UIWidgets
{
	public delegate void OnChange();

	public interface IObservable
	{
		event OnChange OnChange;
	}

	/// <summary>A list that tells its listeners when it changed, once per BeginUpdate/EndUpdate block.</summary>
	public class ObservableList<T> : List<T>
	{
		int mUpdating;
		bool mChanged;
		public event OnChange OnChange;
		public void BeginUpdate() { mUpdating++; }
		public void EndUpdate() { if (--mUpdating == 0 && mChanged) { mChanged = false; OnChange?.Invoke(); } }
		public void CollectionChanged() { if (mUpdating > 0) mChanged = true; else OnChange?.Invoke(); }
	}

	public class TreeNode<TItem>
	{
		public TItem Item;
		public ObservableList<TreeNode<TItem>> Nodes;
		public bool IsExpanded;
		public bool IsVisible = true;
		public void SetVisibleWithoutNotify(bool visible) { IsVisible = visible; }
		public TreeNode(TItem item, ObservableList<TreeNode<TItem>> nodes = null, bool isExpanded = false)
		{
			Item = item;
			Nodes = nodes ?? new ObservableList<TreeNode<TItem>>();
			IsExpanded = isExpanded;
		}
	}

	/// <summary>Holds the text of a label.</summary>
	public class TextAdapter : MonoBehaviour
	{
		public string text = "";
	}
}
